/*
 * Builds an anchor-bolt base detail twice over, as a screen preview and as AutoCAD polylines.
 * Drawing converts Distance and Diameter from millimetres into screen pixels and lays out a WPF
 * canvas: a plate with a border, two rows of five bolt blocks, a solid side bar and three rounded
 * openings. It then emits AutoCAD polylines for an outline and the five bolts. Both outputs go
 * into the shared GViewOption.Entities list, which Drawing clears first, so each call replaces the
 * previous preview. The canvas and every polyline get the same 20 mm by 15 mm offset so that they
 * line up.
 */
using System.Collections.Generic;
using obsaNex.Profiles;
using PropertyChanged;
using System;
using System.Xml.Serialization;
using System.Windows.Documents;
using System.Windows.Media;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Shapes;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace obsaNex
{
    /// <summary>
    /// Fody adds change notification to each property; of them, Drawing reads only Distance and
    /// Diameter, both in millimetres.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class MAnchorBolt : BaseModel
    {
        /// <summary>
        /// Kept out of XML serialization; Drawing writes to GViewOption.Entities, not to this list.
        /// </summary>
        [XmlIgnore]
        public List<Entity> Entities;

        public int Diameter { get; set; }
        public bool IsFrontView { get; set; }
        public bool IsTopView { get; set; }

        public double Angle { get; set; }
        public double Distance { get; set; }
        public double BaseLength { get; set; }
        public double Len { get; set; }
        /// <summary>
        /// Draws the bolt into model space: with IsFrontView its elevation, a shank of the bolt's
        /// diameter from BaseLength below the base to Len above it with a 4d hook at the foot, at
        /// the bolt's x; with IsTopView, below the elevation, its plan, the bolt circle at Distance
        /// from the column centre, turned by Angle (degrees).
        /// </summary>
        public void Operating()
        {
            var d = (double)Diameter;
            var a = Angle * Math.PI / 180.0;
            Entities = new List<Entity>();
            if (IsFrontView)
            {
                var pl = new Polyline(6);
                pl.AddVertexAt(0, new Point2d(-d / 2, Len), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(-d / 2, -BaseLength), 0, 0, 0);
                pl.AddVertexAt(2, new Point2d(4 * d, -BaseLength), 0, 0, 0);
                pl.AddVertexAt(3, new Point2d(4 * d, -BaseLength + d), 0, 0, 0);
                pl.AddVertexAt(4, new Point2d(d / 2, -BaseLength + d), 0, 0, 0);
                pl.AddVertexAt(5, new Point2d(d / 2, Len), 0, 0, 0);
                pl.Closed = true;
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(Distance * Math.Cos(a), 0, 0)));
                Entities.Add(pl);
            }
            if (IsTopView)
            {
                // The plan's column centre, low enough that the circle stays 1.5d below the foot.
                var planCentre = -BaseLength - Distance - 2 * d;
                Entities.Add(new Circle(new Point3d(Distance * Math.Cos(a), planCentre + Distance * Math.Sin(a), 0), Vector3d.ZAxis, d / 2));
            }
            ToModelSpace(Entities);
        }
        public MAnchorBolt()
        {
            Entities = new List<Entity>();
        }

        public void PreviewsModel() => Drawing(96.0, 96.0);

        /// <summary>
        /// Erases what Operating drew, as the welding-hole model does with its entities.
        /// </summary>
        public void WeldingHole() => new MWeldingHole { Entities = Entities }.WeldingHole();
        /// <summary>
        /// dpiX and dpiY are screen dots per inch; dividing them by 25.4 gives pixels per
        /// millimetre, the scale used for every model length here.
        /// </summary>
        public void Drawing(double dpiX, double dpiY)
        {
            var cv = new Canvas { Width = GViewOption.Canvas.Width, Height = GViewOption.Canvas.Height };

            var w = cv.Width; var h = cv.Height;
            cv.Children.Clear();

            // sl is pixels per millimetre: at 96 dpi it is about 3.78, so a Distance of 20 mm
            // becomes roughly 75.6 pixels.
            var sl = dpiX / 25.4;
            var dis = Distance * sl;
            // Plate size grows with the square of the scaled distance. dis 75.6 gives (5715 - 2344
            // + 240) / 9 ≈ 401, then width ≈ 669 and height ≈ 267, keeping a 5:2 ratio.
            var index = (dis * dis - 31 * dis + 240) / 9;
            var width = index * 5.0 / 3.0;
            var height = index * 2 / 3.0;
            // Insets are a sixth of each side, about 111 and 45 in the example. anchorInnerwidth
            // is half of innery, so the two bolt rows sit mirrored in the border band of width
            // innery; delt2 is the horizontal step between bolt columns.
            var innerx = width / 6;
            var innery = height / 6;
            var anchorInnerwidth = innery / 2;
            var delt2 = (width - 2 * anchorInnerwidth) / 4;
            // rect1 is the translucent plate, centred on the canvas midpoint. rect2 is inset by
            // innerx and innery on every side and painted white, leaving a border.
            var rect1 = new Rectangle() { Width = width, Height = height, RadiusX = width / 18, RadiusY = height / 18, Fill = new SolidColorBrush(Colors.Black), Opacity = 0.3 };
            Canvas.SetLeft(rect1, w / 2 - width / 2);
            Canvas.SetTop(rect1, h / 2 - height / 2);
            var rect2 = new Rectangle() { Width = width - innerx * 2, Height = height - innery * 2, RadiusX = width / 18, Fill = new SolidColorBrush(Colors.White), Opacity = 1 };
            Canvas.SetLeft(rect2, w / 2 - width / 2 + innerx);
            Canvas.SetTop(rect2, h / 2 - height / 2 + innery);
            // Children draw in insertion order, so rect2 covers the middle of rect1 and later
            // shapes sit on top of both.
            cv.Children.Add(rect1);
            cv.Children.Add(rect2);
            // Each pass adds one block near the top edge and one near the bottom edge at the same
            // x, stepping right by delt2, which gives two rows of five.
            for (int i = 0; i < 5; i++)
            {
                var anchorrect = new Rectangle() { Width = innerx - anchorInnerwidth, Height = innery - anchorInnerwidth, RadiusX = anchorInnerwidth / 8, RadiusY = anchorInnerwidth / 8, Fill = new SolidColorBrush(Colors.DarkSlateGray), Opacity = 0.9 };
                anchorrect.Fill = new SolidColorBrush(Colors.DarkSlateGray);
                Canvas.SetLeft(anchorrect, w / 2 - width / 2 + anchorInnerwidth - anchorInnerwidth + i * delt2);
                Canvas.SetTop(anchorrect, h / 2 - height / 2 + anchorInnerwidth / 2);
                cv.Children.Add(anchorrect);
                var anchorrect1 = new Rectangle() { Width = innerx - anchorInnerwidth, Height = innery - anchorInnerwidth, RadiusX = anchorInnerwidth / 8, RadiusY = anchorInnerwidth / 8, Fill = new SolidColorBrush(Colors.DarkSlateGray), Opacity = 0.9};
                Canvas.SetLeft(anchorrect1, w / 2 - width / 2 + anchorInnerwidth - anchorInnerwidth + i * delt2);
                Canvas.SetTop(anchorrect1, h / 2 + height / 2 - anchorInnerwidth / 2 - innery / 2);
                cv.Children.Add(anchorrect1);
            }
            // A full-height solid bar innerx wide, its left edge two insets in from the plate's
            // right edge.
            var bigRect = new Rectangle() { Width = innerx, Height = height, RadiusX = innerx / 8, RadiusY = innery / 8, Fill = new SolidColorBrush(Colors.Black), Opacity = 1.0 };
            Canvas.SetLeft(bigRect, w / 2 + width / 2 - innerx * 2);
            Canvas.SetTop(bigRect, h / 2 - height / 2);
            cv.Children.Add(bigRect);
            // dial is the bolt diameter in pixels. With Diameter 24 at 96 dpi, dial ≈ 90.7 and
            // delt3 = (669 - 272) / 4 ≈ 99.
            var dial = Diameter * sl;
            var delt3 = (width - dial * 3) / 4;
            for (int i = 0; i < 3; i++)
            {
                // A corner radius of half the width rounds each opening's ends; each opening spans
                // the middle third of the plate height.
                var anchorrect2 = new Rectangle() { Width = dial, Height = height / 3, RadiusX = dial / 2, RadiusY = dial / 2, Fill = new SolidColorBrush(Colors.White), Opacity = 0.6 };
                // Opening i starts delt3 + i * (delt3 + dial) from the plate's left edge, so four
                // equal gaps of delt3 surround the three openings: about 99, 289 and 479 here.
                Canvas.SetLeft(anchorrect2, w / 2 - width / 2 + anchorInnerwidth - anchorInnerwidth + i * (delt3 + dial) + delt3);
                Canvas.SetTop(anchorrect2, h / 2 - height / 6);
                cv.Children.Add(anchorrect2);
            }
            // These are 20 mm and 15 mm in pixels, about 75.6 and 56.7 at 96 dpi.
            Canvas.SetLeft(cv, dpiX * 20 / 25.4);
            Canvas.SetTop(cv, dpiY * 15 / 25.4);
            // Clearing the shared entity list and its canvas first makes each call replace the
            // previous preview. The canvas offset is then zeroed, and the placement is carried by
            // Position on the next line instead.
            GViewOption.Entities.Clear(); GViewOption.Canvas.Children.Clear(); Canvas.SetLeft(cv, 0); Canvas.SetTop(cv, 0);
            GViewOption.Entities.Add(new CadCanvas(cv) { Position = new Point3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0) });
            // a converts degrees to radians; every polyline below is rotated by a * 90, a quarter
            // turn counterclockwise about the origin.
            var a = Math.PI / 180.0;
            Polyline pl = null;
            if (true)
            {
                pl = new Polyline(6);
                // Colour index 256 is ByLayer, so the polyline takes its layer's colour.
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                // Vertex 4 returns to vertex 0 and vertex 5 repeats vertex 3, so the last two
                // segments run along the same edge there and back.
                pl.AddVertexAt(0, new Point2d(0, innerx + anchorInnerwidth - anchorInnerwidth), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innerx - anchorInnerwidth), 0, 0, 0);
                pl.AddVertexAt(2, new Point2d(innery - anchorInnerwidth, innerx - anchorInnerwidth), 0, 0, 0);
                pl.AddVertexAt(3, new Point2d(innery - anchorInnerwidth, innerx + anchorInnerwidth - anchorInnerwidth), 0, 0, 0);
                pl.AddVertexAt(4, new Point2d(0, innerx + anchorInnerwidth - anchorInnerwidth), 0, 0, 0);
                pl.AddVertexAt(5, new Point2d(innery - anchorInnerwidth, innerx + anchorInnerwidth - anchorInnerwidth), 0, 0, 0);
                // Stroke width is 1.5 mm in pixels, using the mean of both dpi values: about 5.7
                // at 96 dpi.
                pl.ConstantWidth = (dpiX + dpiY) / 2 * 1.5 / 25.4;
                // The transforms apply in order: rotate about the origin, move to the plate corner
                // relative to the canvas centre, then add the canvas's 20 mm by 15 mm offset. The
                // vertical term is negated because WPF y grows downward while AutoCAD y grows
                // upward.
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2, -h / 2 + height / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if (true)
            {
                // ConstantWidth equals the distance between the two vertices, so this two-point
                // polyline draws a square filled bar, one bolt in CAD form. The four blocks after
                // it repeat the bar at steps of delt2, matching the five canvas columns.
                pl = new Polyline(2);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, anchorInnerwidth / 8), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery - anchorInnerwidth - anchorInnerwidth / 8), 0, 0, 0);
                pl.ConstantWidth = innery - anchorInnerwidth - anchorInnerwidth / 8 - anchorInnerwidth / 8;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                // In x this simplifies to the plate's left edge plus anchorInnerwidth / 2. In y it
                // is the negated plate top minus (innery + anchorInnerwidth) / 2.
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2 + innerx - anchorInnerwidth / 2 - (innerx - anchorInnerwidth), -h / 2 + height / 2 - innery + (innery - anchorInnerwidth) / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if (true)
            {
                pl = new Polyline(2);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, anchorInnerwidth / 8), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery - anchorInnerwidth - anchorInnerwidth / 8), 0, 0, 0);
                pl.ConstantWidth = innery - anchorInnerwidth - anchorInnerwidth / 8 - anchorInnerwidth / 8;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                // The same bar, shifted one column (delt2) to the right.
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2 + innerx - anchorInnerwidth / 2 - (innerx - anchorInnerwidth) + delt2, -h / 2 + height / 2 - innery + (innery - anchorInnerwidth) / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if (true)
            {
                pl = new Polyline(2);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, anchorInnerwidth / 8), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery - anchorInnerwidth - anchorInnerwidth / 8), 0, 0, 0);
                pl.ConstantWidth = innery - anchorInnerwidth - anchorInnerwidth / 8 - anchorInnerwidth / 8;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2 + innerx - anchorInnerwidth / 2 - (innerx - anchorInnerwidth) + 2 * delt2, -h / 2 + height / 2 - innery + (innery - anchorInnerwidth) / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if(true)
            { 
                pl = new Polyline(2);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, anchorInnerwidth / 8), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery - anchorInnerwidth - anchorInnerwidth / 8), 0, 0, 0);
                pl.ConstantWidth = innery - anchorInnerwidth - anchorInnerwidth / 8 - anchorInnerwidth / 8;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2 + innerx - anchorInnerwidth / 2 - (innerx - anchorInnerwidth) + 3 * delt2, -h / 2 + height / 2 - innery + (innery - anchorInnerwidth) / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if (true)
            {
                pl = new Polyline(2);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, anchorInnerwidth / 8), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery - anchorInnerwidth - anchorInnerwidth / 8), 0, 0, 0);
                pl.ConstantWidth = innery - anchorInnerwidth - anchorInnerwidth / 8 - anchorInnerwidth / 8;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                // The fifth and last column, at 4 * delt2, matches the canvas block added at i =
                // 4.
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2 + innerx - anchorInnerwidth / 2 - (innerx - anchorInnerwidth) + 4 * delt2, -h / 2 + height / 2 - innery + (innery - anchorInnerwidth) / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
            if (true)
            {
                // An outline path built from width - innerx and the two insets. As in the first
                // path, vertices 4 and 5 repeat vertices 0 and 3, so the final segments retrace
                // one edge.
                pl = new Polyline(6);
                pl.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                pl.AddVertexAt(0, new Point2d(0, innerx), 0, 0, 0);
                pl.AddVertexAt(1, new Point2d(0, innery), 0, 0, 0);
                pl.AddVertexAt(2, new Point2d(width - innerx, innery), 0, 0, 0);
                pl.AddVertexAt(3, new Point2d(width - innerx, innerx), 0, 0, 0);
                pl.AddVertexAt(4, new Point2d(0, innerx), 0, 0, 0);
                pl.AddVertexAt(5, new Point2d(width - innerx, innerx), 0, 0, 0);
                pl.ConstantWidth = (dpiX + dpiY) / 2 * 1.5 / 25.4;
                pl.TransformBy(Matrix3d.Rotation(a * 90, Vector3d.ZAxis, new Point3d(0, 0, 0)));
                // Same placement as the first path, so both outlines share the plate corner as
                // their reference.
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(w / 2 - width / 2, -h / 2 + height / 2, 0)));
                pl.TransformBy(Matrix3d.Displacement(new Vector3d(dpiX * 20 / 25.4, dpiY * 15 / 25.4, 0)));
                AddEntity(pl);
            }
        }

        /// <summary>
        /// Wraps each AutoCAD entity in a CadPolyline so that it joins the canvas preview in
        /// GViewOption.Entities.
        /// </summary>
        private void AddEntity(Autodesk.AutoCAD.DatabaseServices.Entity entity) => GViewOption.Entities.Add(new CadPolyline(entity));
    }
}
