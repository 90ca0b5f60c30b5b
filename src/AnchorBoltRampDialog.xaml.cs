/*
 * Dialog the AnchorBolt panel opens on its model (the DataContext) to set the drawing and dimension
 * scales before drawing; OK closes it.
 */
using System.Windows;

namespace obsaNex
{
    public partial class AnchorBoltRampDialog : Window
    {
        public AnchorBoltRampDialog()
        {
            InitializeComponent();
        }
    }
}
