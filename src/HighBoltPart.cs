/*
 * The high-strength bolt assembly of an MHighBolt as a drawn part: head, shank, washer and nut in
 * side view, from the bolt's diameter, shank length and the length left past the nut. Proportions
 * follow large hexagon high-strength bolts: head 0.65d high, 1.7d across flats, washer 0.2d thick
 * and 2d wide, nut 0.9d high. The shank inside the washer and nut goes on the hidden-line layer.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace obsaNex
{
    public class HighBoltUI
    {
        public HighBoltPart PART;
        public HighBoltUI(MHighBolt bolt) { PART = new HighBoltPart(bolt); }
    }

    public class HighBoltPart
    {
        readonly MHighBolt Bolt;
        public List<Entity> Entity = new List<Entity>();
        public HighBoltView TopView = new HighBoltView();
        public HighBoltView SideView = new HighBoltView();

        public HighBoltPart(MHighBolt bolt) { Bolt = bolt; }

        /// <summary>
        /// Builds the part at dpi / 25.4 units per millimetre (25.4 gives millimetres); the top
        /// view turns it by the bolt's Angle (degrees) about the first corner of the head.
        /// </summary>
        public HighBoltPart GetEntities(string hiddenLayer, double dpiX, double dpiY)
        {
            double d = Bolt.Diameter, l = Bolt.InitialLength;
            double k = 0.65 * d, s = 1.7 * d, h = 0.2 * d, m = 0.9 * d;
            double nutEnd = l - Bolt.Len, nutStart = nutEnd - m, washerStart = nutStart - h;
            var head = Box(-k, k, s);
            Entity = new List<Entity> { head, Box(0, l, d), Box(washerStart, h, 2 * d), Box(nutStart, m, s) };
            var hidden = Common.GetLayer(hiddenLayer, System.Drawing.Color.Gray).Id;
            foreach (var y in new[] { -d / 2, d / 2 })
                Entity.Add(new Line(new Point3d(washerStart, y, 0), new Point3d(nutEnd, y, 0)) { LayerId = hidden });
            // Placed at the bolt's Distance from the column centre, then scaled.
            var scale = Matrix3d.Scaling(dpiX / 25.4, Point3d.Origin) * Matrix3d.Displacement(new Vector3d(Bolt.Distance, 0, 0));
            Entity.ForEach(e => e.TransformBy(scale));
            TopView = new HighBoltView { Source = head, Value = Bolt.Angle * System.Math.PI / 180 };
            return this;
        }

        static Polyline Box(double x, double length, double height)
        {
            var pl = new Polyline(4) { Closed = true };
            pl.AddVertexAt(0, new Point2d(x, -height / 2), 0, 0, 0);
            pl.AddVertexAt(1, new Point2d(x + length, -height / 2), 0, 0, 0);
            pl.AddVertexAt(2, new Point2d(x + length, height / 2), 0, 0, 0);
            pl.AddVertexAt(3, new Point2d(x, height / 2), 0, 0, 0);
            return pl;
        }
    }

    public class HighBoltView
    {
        public Entity Source;
        public double Value;

        /// <summary>
        /// Grip points of a polyline: every step-th vertex.
        /// </summary>
        public IEnumerable<Point3d> GetGRIPS(Entity source, int step)
        {
            var pl = source as Polyline;
            if (pl == null) return Enumerable.Empty<Point3d>();
            return Enumerable.Range(0, pl.NumberOfVertices).Where(i => i % step == 0).Select(i => pl.GetPoint3dAt(i));
        }
    }
}
