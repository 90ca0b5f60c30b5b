/*
 * The user-section kinds MUserSection keeps besides its H and tube sections: box, pipe, channel
 * (槽), lipped channel (卷边C), lipped Z (卷边Z) and Z with sloped lips (斜卷边Z), each giving its
 * outline, and the area data of a drawn section. Lengths are millimetres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PropertyChanged;
using obsaNex;

namespace eSteel
{
    public static class CSteel { }

    [AddINotifyPropertyChangedInterface]
    public class BoxSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double WebThickness { get; set; }
        public double FlangeThickness { get; set; }
        public List<Polyline> GetPolyline() => ProfileOutline.Box(Height, Width, WebThickness, FlangeThickness);
    }

    [AddINotifyPropertyChangedInterface]
    public class PipeSection
    {
        public string Name { get; set; }
        public double Diameter { get; set; }
        public double Thickness { get; set; }

        /// <summary>
        /// Outer and inner circle about (0, D/2), each as two half-circle arcs.
        /// </summary>
        public List<Polyline> GetPolyline() => new List<Polyline> { Ring(Diameter / 2, Diameter / 2), Ring(Diameter / 2, Diameter / 2 - Thickness) };

        static Polyline Ring(double centreY, double r)
        {
            var pl = new Polyline(2) { Closed = true };
            pl.AddVertexAt(0, new Point2d(-r, centreY), 1, 0, 0);
            pl.AddVertexAt(1, new Point2d(r, centreY), 1, 0, 0);
            return pl;
        }
    }

    [AddINotifyPropertyChangedInterface]
    public class CaoSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double WebThickness { get; set; }
        public double FlangeThickness { get; set; }
        public List<Polyline> GetPolyline() => new List<Polyline> { ProfileOutline.C(Height, Width, WebThickness, FlangeThickness, 0, 0) };
    }

    /// <summary>
    /// Cold-formed lipped channel, web on the left, lips turned in.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class JCSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double Lip { get; set; }
        public double Thickness { get; set; }
        public List<Polyline> GetPolyline()
        {
            double h = Height, b = Width, a = Lip, t = Thickness;
            return new List<Polyline> { ProfileOutline.Corners(b, h - a, 0, b, h, 0, 0, h, 0, 0, 0, 0, b, 0, 0, b, a, 0,
                b - t, a, 0, b - t, t, 0, t, t, 0, t, h - t, 0, b - t, h - t, 0, b - t, h - a, 0) };
        }
    }

    /// <summary>
    /// Cold-formed lipped Z: top flange to the right, bottom flange to the left.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class JZSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double Lip { get; set; }
        public double Thickness { get; set; }
        public List<Polyline> GetPolyline() => new List<Polyline> { Z(Height, Width, Lip, Thickness, 90) };

        /// <summary>
        /// Lips at angle (degrees) to the flanges; 90 turns them square. Each lip's inner face runs
        /// t inside its outer face, so the inner corner sits t (1 + cos) / sin in from the flange
        /// end and the inner tip t / sin in from the outer tip.
        /// </summary>
        internal static Polyline Z(double h, double b, double a, double t, double angle)
        {
            double sin = Math.Sin(angle * Math.PI / 180), cos = Math.Cos(angle * Math.PI / 180), dx = a * cos, dy = a * sin;
            double corner = t * (1 + cos) / sin, tip = t / sin;
            return ProfileOutline.Corners(b - dx, h - dy, 0, b, h, 0, 0, h, 0, 0, t, 0, t - b + corner, t, 0, t - b + dx + tip, dy, 0,
                t - b + dx, dy, 0, t - b, 0, 0, t, 0, 0, t, h - t, 0, b - corner, h - t, 0, b - dx - tip, h - dy, 0);
        }
    }

    [AddINotifyPropertyChangedInterface]
    public class JZSSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double Lip { get; set; }
        public double Thickness { get; set; }
        public double Angle { get; set; } = 50;
        public List<Polyline> GetPolyline() => new List<Polyline> { JZSection.Z(Height, Width, Lip, Thickness, Angle) };
    }

    /// <summary>
    /// Area (mm²) and mass per metre (kg/m, steel 7850 kg/m³) of a section: first outline less
    /// the ones inside it.
    /// </summary>
    public class RegionData
    {
        public double Area { get; set; }
        public double Weight { get; set; }

        public static RegionData From(List<Polyline> outlines)
        {
            var area = outlines.Count == 0 ? 0 : outlines[0].Area - outlines.Skip(1).Sum(p => p.Area);
            return new RegionData { Area = area, Weight = area * 7.85e-3 };
        }
    }
}
