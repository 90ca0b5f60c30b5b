/*
 * STAND-IN for WPF's PresentationCore, for running the plug-in's model code where WPF cannot run.
 * It holds only the types and members the plug-in reaches at run time, keeping values in plain
 * fields; it renders nothing.
 */
using System.Windows.Media;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PresentationFramework")]

namespace System.Windows
{
    public class Visual : DependencyObject { }

    public class UIElement : Visual
    {
        internal double Left = double.NaN, Top = double.NaN;
        public double Opacity { get; set; } = 1;
        public bool Focus() => true;
        protected virtual void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e) { }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : EventArgs { }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color DarkSlateGray => Color.FromArgb(255, 47, 79, 79);
    }

    public abstract class Brush : DependencyObject { }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public static class Brushes
    {
        public static SolidColorBrush Black => new SolidColorBrush(Colors.Black);
    }

    public sealed class PointCollection : System.Collections.Generic.List<Point>
    {
        public PointCollection(System.Collections.Generic.IEnumerable<Point> points) : base(points) { }
    }

    public abstract class ImageSource : DependencyObject { }
}
