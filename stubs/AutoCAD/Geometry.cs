/*
 * STAND-IN for the CAD host's geometry library (Autodesk.AutoCAD.Geometry), written for running the
 * plug-in off the host. Only the members the plug-in calls, with real vector and matrix maths.
 */
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Vector2d
    {
        public double X { get; }
        public double Y { get; }
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double Length => Math.Sqrt(X * X + Y * Y);
        public Vector2d GetNormal() => Length == 0 ? this : DivideBy(Length);
        public Vector2d DivideBy(double d) => new Vector2d(X / d, Y / d);
        public Vector2d RotateBy(double angle) =>
            new Vector2d(X * Math.Cos(angle) - Y * Math.Sin(angle), X * Math.Sin(angle) + Y * Math.Cos(angle));
        public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
        public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Vector2d operator *(Vector2d a, double s) => new Vector2d(a.X * s, a.Y * s);
        public static Vector2d operator *(double s, Vector2d a) => a * s;
        public override string ToString() => $"({X},{Y})";
    }

    public struct Point2d
    {
        public double X { get; }
        public double Y { get; }
        public Point2d(double x, double y) { X = x; Y = y; }
        public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
        public double GetDistanceTo(Point2d p) => GetVectorTo(p).Length;
        public Point2d Add(Vector2d v) => new Point2d(X + v.X, Y + v.Y);
        public static Point2d operator +(Point2d p, Vector2d v) => p.Add(v);
        public override string ToString() => $"({X},{Y})";
    }

    public struct Vector3d : IEquatable<Vector3d>
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public Vector3d GetNormal() => Length == 0 ? this : this * (1 / Length);
        public Vector3d TransformBy(Matrix3d m) => m.Apply(this);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator *(Vector3d a, double s) => new Vector3d(a.X * s, a.Y * s, a.Z * s);
        public static bool operator ==(Vector3d a, Vector3d b) => a.Equals(b);
        public static bool operator !=(Vector3d a, Vector3d b) => !a.Equals(b);
        public bool Equals(Vector3d o) => Math.Abs(X - o.X) < 1e-10 && Math.Abs(Y - o.Y) < 1e-10 && Math.Abs(Z - o.Z) < 1e-10;
        public override bool Equals(object o) => o is Vector3d v && Equals(v);
        /// <summary>
        /// Every vector gets the same hash here, unlike the host. Lookups stay correct, but every
        /// vector lands in one bucket of a hash set or dictionary.
        /// </summary>
        public override int GetHashCode() => 0;
        public override string ToString() => $"({X},{Y},{Z})";
    }

    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Point3d Add(Vector3d v) => new Point3d(X + v.X, Y + v.Y, Z + v.Z);
        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public double DistanceTo(Point3d p) => GetVectorTo(p).Length;
        public static Point3d operator +(Point3d p, Vector3d v) => p.Add(v);
        public override string ToString() => $"({X},{Y},{Z})";
    }

    /// <summary>A straight line through two points, used as a mirror axis.</summary>
    public class Line3d
    {
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
        public Line3d(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
    }

    /// <summary>Affine 4x4 transform, row-major, acting on column vectors.</summary>
    public struct Matrix3d
    {
        readonly double[] m;
        Matrix3d(double[] values) { m = values; }
        double[] M => m ?? new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        public double this[int row, int col] => M[row * 4 + col];
        public static Matrix3d Identity => new Matrix3d(null);

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });

        public static Matrix3d Scaling(double s, Point3d center) =>
            Displacement(Point3d.Origin.GetVectorTo(center)) *
            new Matrix3d(new double[] { s, 0, 0, 0, 0, s, 0, 0, 0, 0, s, 0, 0, 0, 0, 1 }) *
            Displacement(center.GetVectorTo(Point3d.Origin));

        /// <summary>Rodrigues rotation by angle (radians, counterclockwise) about axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var a = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix3d(new double[]
            {
                t * a.X * a.X + c, t * a.X * a.Y - s * a.Z, t * a.X * a.Z + s * a.Y, 0,
                t * a.X * a.Y + s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z - s * a.X, 0,
                t * a.X * a.Z - s * a.Y, t * a.Y * a.Z + s * a.X, t * a.Z * a.Z + c, 0,
                0, 0, 0, 1
            });
            return Displacement(Point3d.Origin.GetVectorTo(center)) * r * Displacement(center.GetVectorTo(Point3d.Origin));
        }

        /// <summary>Reflection in the vertical plane that holds the given line (a mirror in plan).</summary>
        public static Matrix3d Mirroring(Line3d line)
        {
            // The host's Mirroring(Line3d) reflects through the line itself, which flips Z and
            // entity normals. This stub reflects in the vertical plane holding the line instead,
            // so Z and normals are kept and Determinant comes out negative.
            var d = line.StartPoint.GetVectorTo(line.EndPoint);
            var n = new Vector3d(-d.Y, d.X, 0).GetNormal();
            var r = new Matrix3d(new double[]
            {
                1 - 2 * n.X * n.X, -2 * n.X * n.Y, 0, 0,
                -2 * n.X * n.Y, 1 - 2 * n.Y * n.Y, 0, 0,
                0, 0, 1, 0,
                0, 0, 0, 1
            });
            var p = line.StartPoint;
            return Displacement(Point3d.Origin.GetVectorTo(p)) * r * Displacement(p.GetVectorTo(Point3d.Origin));
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i, k] * b[k, j];
            return new Matrix3d(r);
        }

        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);

        internal Vector3d Apply(Vector3d v) => new Vector3d(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);

        /// <summary>Determinant of the linear part: negative for a mirror.</summary>
        internal double Determinant =>
            this[0, 0] * (this[1, 1] * this[2, 2] - this[1, 2] * this[2, 1])
            - this[0, 1] * (this[1, 0] * this[2, 2] - this[1, 2] * this[2, 0])
            + this[0, 2] * (this[1, 0] * this[2, 1] - this[1, 1] * this[2, 0]);

        /// <summary>Uniform scale factor of the linear part.</summary>
        internal double ScaleFactor => Apply(Vector3d.XAxis).Length;
    }
}
