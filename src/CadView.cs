/*
 * The shared preview that the component panels show: a canvas of the preview's size and the list
 * of what is drawn on it, WPF canvases and CAD entities alike, each at its own position and zoom.
 * Also the small entity and sequence helpers the model and panel files call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace obsaNex
{
    public static class GViewOption
    {
        public static ObservableCollection<CadElement> Entities = new ObservableCollection<CadElement>();
        public static Canvas Canvas = new Canvas { Width = 600, Height = 400 };

        /// <summary>
        /// The canvas follows Entities: cleared with it, and each item added is put on it.
        /// </summary>
        static GViewOption()
        {
            Entities.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset) Canvas.Children.Clear();
                foreach (CadElement item in e.NewItems ?? new CadElement[0]) Canvas.Children.Add(item.ToElement());
            };
        }

        /// <summary>
        /// Moves the canvas into the host of the panel being shown.
        /// </summary>
        public static void ShowIn(ContentControl host)
        {
            if (Canvas.Parent is ContentControl previous) { previous.Content = null; }
            host.Content = Canvas;
        }
    }

    /// <summary>
    /// One item of the preview, placed at Position (pixels) and shown at Zoom.
    /// </summary>
    public abstract class CadElement
    {
        public Point3d Position { get; set; }
        public double Zoom { get; set; } = 1;
        public abstract UIElement ToElement();
    }

    public class CadCanvas : CadElement
    {
        public Canvas Canvas;
        public CadCanvas(Canvas canvas) { Canvas = canvas; }

        public override UIElement ToElement()
        {
            Canvas.SetLeft(Canvas, Position.X);
            Canvas.SetTop(Canvas, Position.Y);
            return Canvas;
        }
    }

    /// <summary>
    /// A CAD entity on the preview, drawing units times Zoom from Position, y upward: polylines,
    /// lines and circles as shapes, texts and dimensions as their text.
    /// </summary>
    public class CadPolyline : CadElement
    {
        public Entity Entity;
        public CadPolyline(Entity entity) { Entity = entity; }

        Point ToCanvas(Point3d p) => new Point(Position.X + p.X * Zoom, -(Position.Y + p.Y * Zoom));

        public override UIElement ToElement()
        {
            UIElement element;
            Point at = new Point();
            switch (Entity)
            {
                case Polyline pl:
                    var points = Enumerable.Range(0, pl.NumberOfVertices).Concat(pl.Closed ? new[] { 0 } : new int[0]).Select(i => ToCanvas(pl.GetPoint3dAt(i)));
                    element = new System.Windows.Shapes.Polyline { Points = new PointCollection(points), Stroke = Brushes.Black };
                    break;
                case Line l:
                    Point p1 = ToCanvas(l.StartPoint), p2 = ToCanvas(l.EndPoint);
                    element = new System.Windows.Shapes.Line { X1 = p1.X, Y1 = p1.Y, X2 = p2.X, Y2 = p2.Y, Stroke = Brushes.Black };
                    break;
                case Circle c:
                    at = ToCanvas(c.Center + new Vector3d(-c.Radius, c.Radius, 0));
                    element = new System.Windows.Shapes.Ellipse { Width = 2 * c.Radius * Zoom, Height = 2 * c.Radius * Zoom, Stroke = Brushes.Black };
                    break;
                case DBText t:
                    at = ToCanvas(t.Position);
                    element = new TextBlock { Text = t.TextString };
                    break;
                case Dimension d:
                    at = ToCanvas(d.DimLinePoint);
                    element = new TextBlock { Text = d.DimensionText == "" ? d.Measurement.ToString("0.#") : d.DimensionText };
                    break;
                default:
                    element = new TextBlock();
                    break;
            }
            Canvas.SetLeft(element, at.X);
            Canvas.SetTop(element, at.Y);
            return element;
        }
    }

    public static class EntityExtensions
    {
        /// <summary>
        /// Half transparent when true, opaque when false.
        /// </summary>
        public static Entity Transparent(this Entity entity, bool transparent)
        {
            entity.Transparency = new Autodesk.AutoCAD.Colors.Transparency(transparent ? (byte)127 : (byte)255);
            return entity;
        }

        public static Entity ColorIndex(this Entity entity, int colorIndex)
        {
            entity.ColorIndex = colorIndex;
            return entity;
        }

        /// <summary>
        /// Turns the entity by angle (radians) about basePoint in the XY plane; direction 1 is
        /// counterclockwise and -1 clockwise.
        /// </summary>
        public static Entity Rotate(this Entity entity, int direction, double angle, Point3d basePoint)
        {
            entity.TransformBy(Matrix3d.Rotation(direction * angle, Vector3d.ZAxis, basePoint));
            return entity;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
