/*
 * Code-behind for the about window, whose XAML stacks a hardware serial number box, a licence code
 * box and a register button in three auto-height rows. It declares click handlers for exit and
 * register buttons and overrides left-button-down on the window, while IComponentConnector lets
 * the generated part connect the named XAML elements to this class.
 */
using System ;
using System.Windows ;
using System.Windows.Input ;
using Exception = System.Exception ;
using System.Runtime.CompilerServices ;
using System.Windows.Controls ;
using System.Windows.Markup ;

namespace obsaNex
{
    /// <summary>
    ///     Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DragMove();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
public About()
        {
            InitializeComponent();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void RegisterButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
