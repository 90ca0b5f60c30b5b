/*
 * STAND-IN for the CAD host's drawing entities (Autodesk.AutoCAD.DatabaseServices), written for
 * running the plug-in off the host: polylines, lines, circles, texts and dimensions that keep real
 * coordinates, transform by matrices and measure themselves. Only the members the plug-in calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct Extents3d
    {
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
    }

    public abstract class Entity : DBObject
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public int ColorIndex { get => Color.ColorIndex; set => Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); }
        public ObjectId LayerId { get; set; }
        public string Layer => (LayerId.Target as LayerTableRecord)?.Name;
        public Transparency Transparency { get; set; } = new Transparency(255);
        public abstract void TransformBy(Matrix3d transform);
        internal abstract IEnumerable<Point3d> Points { get; }

        public virtual Extents3d GeometricExtents
        {
            get
            {
                var p = Points.ToList();
                // The host throws its own runtime exception with status eInvalidExtents for an
                // entity that has no extents. This stub throws InvalidOperationException instead,
                // so a catch written for the host's exception type will not see it.
                if (p.Count == 0) throw new InvalidOperationException("eInvalidExtents");
                return new Extents3d(new Point3d(p.Min(q => q.X), p.Min(q => q.Y), p.Min(q => q.Z)),
                                     new Point3d(p.Max(q => q.X), p.Max(q => q.Y), p.Max(q => q.Z)));
            }
        }
    }

    public abstract class Curve : Entity { }

    /// <summary>Lightweight polyline: 2D vertices at an elevation, in the plane of Normal.</summary>
    public class Polyline : Curve
    {
        class Vertex { public Point2d P; public double Bulge, StartWidth, EndWidth; }
        readonly List<Vertex> vertices = new List<Vertex>();

        public Polyline() { }
        public Polyline(int vertices) { }

        public int NumberOfVertices => vertices.Count;
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        /// <summary>Setting it gives every segment that width; reading it gives -1 when they differ.</summary>
        public double ConstantWidth
        {
            get
            {
                var w = vertices.SelectMany(v => new[] { v.StartWidth, v.EndWidth }).Distinct().ToList();
                return w.Count == 1 ? w[0] : w.Count == 0 ? 0 : -1;
            }
            set { foreach (var v in vertices) v.StartWidth = v.EndWidth = value; }
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            if (index < 0 || index > vertices.Count) throw new ArgumentOutOfRangeException(nameof(index));
            vertices.Insert(index, new Vertex { P = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public Point2d GetPoint2dAt(int index) => At(index).P;
        public Point3d GetPoint3dAt(int index) => new Point3d(At(index).P.X, At(index).P.Y, Elevation);
        public double GetBulgeAt(int index) => At(index).Bulge;

        Vertex At(int index)
        {
            if (index < 0 || index >= vertices.Count) throw new ArgumentOutOfRangeException(nameof(index), "eInvalidIndex");
            return vertices[index];
        }

        int SegmentCount => Closed ? vertices.Count : Math.Max(0, vertices.Count - 1);

        /// <summary>Length along the segments, arcs included.</summary>
        public double Length
        {
            get
            {
                double sum = 0;
                for (int i = 0; i < SegmentCount; i++)
                {
                    var a = vertices[i]; var b = vertices[(i + 1) % vertices.Count];
                    double chord = a.P.GetDistanceTo(b.P), theta = 4 * Math.Atan(a.Bulge);
                    sum += a.Bulge == 0 ? chord : Math.Abs(theta) * chord / (2 * Math.Sin(Math.Abs(theta) / 2));
                }
                return sum;
            }
        }

        /// <summary>Enclosed area of the outline taken as closed, arc segments included.</summary>
        public double Area
        {
            get
            {
                double sum = 0;
                for (int i = 0; i < vertices.Count; i++)
                {
                    var a = vertices[i]; var b = vertices[(i + 1) % vertices.Count];
                    sum += (a.P.X * b.P.Y - b.P.X * a.P.Y) / 2;
                    if (a.Bulge != 0 && (Closed || i < vertices.Count - 1))
                    {
                        double chord = a.P.GetDistanceTo(b.P), theta = 4 * Math.Atan(a.Bulge);
                        double r = chord / (2 * Math.Sin(theta / 2));
                        sum += r * r * (theta - Math.Sin(theta)) / 2;
                    }
                }
                return Math.Abs(sum);
            }
        }

        /// <summary>
        /// The host keeps a polyline's vertices in the coordinate system of its Normal. This stub
        /// transforms them as world x, y at Elevation and ignores Normal, so a transform that tilts
        /// the plane gives different vertices here.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            foreach (var v in vertices)
            {
                var p = new Point3d(v.P.X, v.P.Y, Elevation).TransformBy(m);
                v.P = new Point2d(p.X, p.Y);
                if (m.Determinant < 0) v.Bulge = -v.Bulge;
                v.StartWidth *= m.ScaleFactor; v.EndWidth *= m.ScaleFactor;
            }
            Elevation = new Point3d(0, 0, Elevation).TransformBy(m).Z;
            Normal = Normal.TransformBy(m).GetNormal();
        }

        /// <summary>
        /// These extents come from the vertices alone. The host's extents also take in the bulge of
        /// arc segments.
        /// </summary>
        internal override IEnumerable<Point3d> Points => vertices.Select(v => new Point3d(v.P.X, v.P.Y, Elevation));
    }

    public class Line : Curve
    {
        public Line() { }
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public double Length => StartPoint.DistanceTo(EndPoint);
        public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
        internal override IEnumerable<Point3d> Points => new[] { StartPoint, EndPoint };
    }

    public class Circle : Curve
    {
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Radius { get; set; }
        /// <summary>
        /// The host refuses a non-uniform scale on a circle. This stub never throws and scales the
        /// radius by the length of the transformed X axis alone.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            Center = Center.TransformBy(m); Radius *= m.ScaleFactor; Normal = Normal.TransformBy(m).GetNormal();
        }
        /// <summary>
        /// This stub gives a square in X and Y whatever the Normal is. The host gives the true box
        /// of a tilted circle.
        /// </summary>
        internal override IEnumerable<Point3d> Points => new[]
        {
            Center.Add(new Vector3d(-Radius, -Radius, 0)), Center.Add(new Vector3d(Radius, Radius, 0))
        };
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public override void TransformBy(Matrix3d m)
        {
            var x = Vector3d.XAxis.TransformBy(m);
            Position = Position.TransformBy(m); Height *= m.ScaleFactor; Rotation += Math.Atan2(x.Y, x.X);
        }
        /// <summary>
        /// The extents of a text in this stub shrink to its insertion point. The host's extents
        /// cover the whole text.
        /// </summary>
        internal override IEnumerable<Point3d> Points => new[] { Position };
    }

    public abstract class Dimension : Entity
    {
        public double Dimscale { get; set; } = 1;
        public double Dimtxt { get; set; } = 2.5;
        public Color Dimclrt { get; set; } = Color.FromColorIndex(ColorMethod.ByBlock, 0);
        public ObjectId DimensionStyle { get; set; }
        /// <summary>Empty means the measured value is shown.</summary>
        public string DimensionText { get; set; } = "";
        public Point3d XLine1Point { get; set; }
        public Point3d XLine2Point { get; set; }
        public Point3d DimLinePoint { get; set; }
        public abstract double Measurement { get; }

        public override void TransformBy(Matrix3d m)
        {
            XLine1Point = XLine1Point.TransformBy(m); XLine2Point = XLine2Point.TransformBy(m);
            DimLinePoint = DimLinePoint.TransformBy(m);
        }
        /// <summary>
        /// These extents hold only the three defining points. The host's extents also cover the
        /// dimension text and arrows.
        /// </summary>
        internal override IEnumerable<Point3d> Points => new[] { XLine1Point, XLine2Point, DimLinePoint };
    }

    public class RotatedDimension : Dimension
    {
        public RotatedDimension() { }
        public RotatedDimension(double rotation, Point3d xLine1, Point3d xLine2, Point3d dimLine, string text, ObjectId style)
        {
            Rotation = rotation; XLine1Point = xLine1; XLine2Point = xLine2; DimLinePoint = dimLine;
            DimensionText = text; DimensionStyle = style;
        }
        /// <summary>Direction of the dimension line, in radians from the X axis.</summary>
        public double Rotation { get; set; }
        public override double Measurement
        {
            get
            {
                var d = XLine1Point.GetVectorTo(XLine2Point);
                return Math.Abs(d.X * Math.Cos(Rotation) + d.Y * Math.Sin(Rotation));
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var dir = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            base.TransformBy(m);
            Rotation = Math.Atan2(dir.Y, dir.X);
        }
    }

    public class AlignedDimension : Dimension
    {
        public AlignedDimension() { }
        public AlignedDimension(Point3d xLine1, Point3d xLine2, Point3d dimLine, string text, ObjectId style)
        {
            XLine1Point = xLine1; XLine2Point = xLine2; DimLinePoint = dimLine; DimensionText = text; DimensionStyle = style;
        }
        public override double Measurement => XLine1Point.DistanceTo(XLine2Point);
    }
}
