/*
 * STAND-IN for the CAD host's colour types (Autodesk.AutoCAD.Colors), written for running the
 * plug-in off the host. Colours compare by value: method, index and RGB.
 */
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195, None = 200 }

    public sealed class Color : IEquatable<Color>
    {
        public ColorMethod ColorMethod { get; private set; }
        public short ColorIndex { get; private set; }
        public byte Red { get; private set; }
        public byte Green { get; private set; }
        public byte Blue { get; private set; }

        /// <summary>Index 256 means ByLayer and 0 ByBlock, as in the colour index table.</summary>
        public static Color FromColorIndex(ColorMethod method, short index)
        {
            if (index < 0 || index > 256) throw new ArgumentOutOfRangeException(nameof(index));
            var m = index == 256 ? ColorMethod.ByLayer : index == 0 ? ColorMethod.ByBlock : method;
            return new Color { ColorMethod = m, ColorIndex = index };
        }

        public static Color FromRgb(byte red, byte green, byte blue) =>
            new Color { ColorMethod = ColorMethod.ByColor, ColorIndex = -1, Red = red, Green = green, Blue = blue };

        public bool Equals(Color o) => !(o is null) && o.ColorMethod == ColorMethod && o.ColorIndex == ColorIndex
                                       && o.Red == Red && o.Green == Green && o.Blue == Blue;
        public override bool Equals(object o) => Equals(o as Color);
        public override int GetHashCode() => ((int)ColorMethod << 16) ^ ColorIndex ^ (Red << 8) ^ Green ^ Blue;
        public static bool operator ==(Color a, Color b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override string ToString() => ColorMethod == ColorMethod.ByColor ? $"{Red},{Green},{Blue}" : ColorIndex.ToString();
    }

    /// <summary>Alpha 255 is opaque and 0 fully transparent.</summary>
    public struct Transparency
    {
        public byte Alpha { get; }
        public Transparency(byte alpha) { Alpha = alpha; }
    }
}
