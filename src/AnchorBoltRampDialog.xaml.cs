/*
 * Dialog the AnchorBolt panel opens on its model (the DataContext) to set the drawing and dimension
 * scales before drawing; OK closes it for the panel to draw, Cancel without.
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

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
