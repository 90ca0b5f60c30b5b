/*
 * Code-behind for a reference window whose XAML puts a title text block in an auto-height row
 * above an image that fills the remaining height. It declares click handlers named for close and
 * exit buttons and overrides left-button-down on the window, while IComponentConnector lets the
 * generated part connect the named XAML elements, such as DTitle and Img, to this class.
 */
using System ;
using System.Windows ;
using System.Windows.Input ;
using Exception = System.Exception ;
using System.Windows.Controls ;
using System.Windows.Markup ;
using System.Runtime.CompilerServices ;

namespace obsaNex
{
    /// <summary>
    ///     Interaction logic for Diagrams.xaml
    /// </summary>
    public partial class Diagrams : Window, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
public Diagrams() { InitializeComponent(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DragMove();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
