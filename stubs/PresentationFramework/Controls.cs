/*
 * STAND-IN for WPF's PresentationFramework, for running the plug-in's model code where WPF cannot
 * run. Only the types the plug-in's classes derive from or call at run time: element sizes, a
 * canvas with its children and positions, shapes and text blocks; windows exist as types but show
 * nothing.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        double width = double.NaN, height = double.NaN;

        /// <summary>As in WPF, a negative size is refused; NaN stands for automatic.</summary>
        public double Width { get => width; set => width = Size(value); }
        public double Height { get => height; set => height = Size(value); }

        static double Size(double value) => value < 0 ? throw new ArgumentException(value + " is not a valid size.") : value;
        public object DataContext { get; set; }
    }

    public class Window : ContentControl
    {
        public WindowState WindowState { get; set; }
    }

    public enum WindowState { Normal = 0, Minimized = 1, Maximized = 2 }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }
    public class ContentControl : Control { }
    public class UserControl : ContentControl { }

    public class UIElementCollection
    {
        readonly List<UIElement> items = new List<UIElement>();
        public int Count => items.Count;
        public UIElement this[int index] => items[index];
        public int Add(UIElement element) { items.Add(element); return items.Count - 1; }
        public void Clear() => items.Clear();
    }

    public abstract class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length) => element.Left = length;
        public static double GetLeft(UIElement element) => element.Left;
        public static void SetTop(UIElement element, double length) => element.Top = length;
        public static double GetTop(UIElement element) => element.Top;
    }

    /// <summary>The main window's layout root; only its type is reached here.</summary>
    public class Grid : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
    }

    public sealed class Polyline : Shape
    {
        public PointCollection Points { get; set; }
    }

    public sealed class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public sealed class Ellipse : Shape { }

    public sealed class Rectangle : Shape
    {
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
    }
}
