/*
 * Handles the tool window's own behaviour. Escape or the close button shuts it, the left mouse
 * button drags it, and About opens a modal dialog. Model is static, so one MainModel instance
 * outlives every window that ES creates and replaces.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace obsaNex
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Initialised once per process and shared by every MainWindow instance, so values in it
        /// survive closing and reopening the window.
        /// </summary>
        public static MainModel Model = new MainModel();

        private About About;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainWindow()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The About reference is checked for null because it stays unset until the About
                // button has been used.
                if (About != null) { About.Close(); }
                Close();
            }
        }

        /// <summary>
        /// DragMove needs the left button to be down, which is always true inside this override.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Begin dragging the window
            this.DragMove();
        }

        /// <summary>
        /// This hides rather than overrides Window.Close. Clearing MainStart.MainWindow therefore
        /// happens only when the call goes through a MainWindow reference, as it does in ES and in
        /// the handlers here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Close()
        {
            MainStart.MainWindow = null;
            base.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void About_Click(object sender, RoutedEventArgs e)
        {
            if (About != null) { About.Close(); }
            // ShowDialog blocks this handler until the dialog is dismissed, and Owner keeps the
            // dialog above this window.
            About = new About();
            About.Owner = this;
            About.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Redraws the preview of the panel on the selected tab.
            if (Model.TabItemSelect == 0) { Model.MAnchorBolt.PreviewsModel(); } else { Model.MBoltGroup.PreviewsModel(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is TabControl tabs) { Model.TabItemSelect = tabs.SelectedIndex; }
        }
    }
}
