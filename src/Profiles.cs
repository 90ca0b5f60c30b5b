using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using ExcelDataReader;
using System;
using System.IO;
using PropertyChanged;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace obsaNex
{
	[AddINotifyPropertyChangedInterface]
	public class HSection
    {
		public double Height { get; set; }
		public double Width { get; set; }
		public double WebThickness { get; set; }
		public double FlangeThickness { get; set; }
		public double RootRadius { get; set; }
		public string Name { get; set; }
		public Polyline GetPolyline()
        {
			return ProfileOutline.H(Height, Width, Width, WebThickness, FlangeThickness, FlangeThickness, RootRadius, 0);
        }
		/// <summary>
		/// Static, so a list of sections is requested from the type itself without first creating
		/// an instance.
		/// </summary>
		public static List<HSection> ImportData()
		{
			return ProfileOutline.ReadTable<HSection>(Properties.Resources.ResourceBytesH);
		}
	}
	[AddINotifyPropertyChangedInterface]
	public class TSection
	{
		public double Height { get; set; }
		public double Width { get; set; }
		public double WebThickness { get; set; }
		public double FlangeThickness { get; set; }
		public double RootRadius { get; set; }
		public string Name { get; set; }
		public Polyline GetPolyline()
		{
			return ProfileOutline.T(Height, Width, WebThickness, FlangeThickness, RootRadius);
		}
		public static List<TSection> ImportData()
		{
			return ProfileOutline.ReadTable<TSection>(Properties.Resources.ResourceBytesT);
		}
	}
	[AddINotifyPropertyChangedInterface]
	public class ISection
	{
		public double Height { get; set; }
		public double Width { get; set; }
		public double WebThickness { get; set; }
		public double FlangeThickness { get; set; }
		public double RootRadius { get; set; }
		/// <summary>
		/// A second fillet radius kept alongside RootRadius, which the H and T shapes do not have.
		/// </summary>
		public double RootRadiusSecondary { get; set; }
		public string Name { get; set; }
		public Polyline GetPolyline()
		{
			return ProfileOutline.H(Height, Width, Width, WebThickness, FlangeThickness, FlangeThickness, RootRadius, RootRadiusSecondary);
		}
		public static List<ISection> ImportData()
		{
			return ProfileOutline.ReadTable<ISection>(Properties.Resources.ResourceBytesI);
		}
	}
	[AddINotifyPropertyChangedInterface]
	public class CSection
	{
		public double Height { get; set; }
		public double Width { get; set; }
		public double WebThickness { get; set; }
		public double FlangeThickness { get; set; }
		public double RootRadius { get; set; }
		public double RootRadiusSecondary { get; set; }
		public string Name { get; set; }
		public Polyline GetPolyline()
		{
			return ProfileOutline.C(Height, Width, WebThickness, FlangeThickness, RootRadius, RootRadiusSecondary);
		}
		public static List<CSection> ImportData()
		{
			return ProfileOutline.ReadTable<CSection>(Properties.Resources.ResourceBytesC);
		}
	}

	/// <summary>
	/// Outlines of rolled and welded profiles as closed polylines, origin at the bottom of the
	/// section's axis of symmetry, and the reader of the profile tables.
	/// </summary>
	internal static class ProfileOutline
	{
		/// <summary>
		/// A closed polyline through the corners given as x, y, r triples; a corner with r above
		/// zero is rounded to that radius.
		/// </summary>
		public static Polyline Corners(params double[] xyr)
		{
			int n = xyr.Length / 3;
			var pl = new Polyline(n) { Closed = true };
			for (int i = 0; i < n; i++)
			{
				var p = new Point2d(xyr[3 * i], xyr[3 * i + 1]);
				var r = xyr[3 * i + 2];
				if (r <= 0) { pl.AddVertexAt(pl.NumberOfVertices, p, 0, 0, 0); continue; }
				int k = (i + n - 1) % n, m = (i + 1) % n;
				var din = new Point2d(xyr[3 * k], xyr[3 * k + 1]).GetVectorTo(p).GetNormal();
				var dout = p.GetVectorTo(new Point2d(xyr[3 * m], xyr[3 * m + 1])).GetNormal();
				var turn = Math.Atan2(din.X * dout.Y - din.Y * dout.X, din.X * dout.X + din.Y * dout.Y);
				var t = r * Math.Tan(Math.Abs(turn) / 2);
				pl.AddVertexAt(pl.NumberOfVertices, p.Add(din * -t), Math.Tan(turn / 4), 0, 0);
				pl.AddVertexAt(pl.NumberOfVertices, p.Add(dout * t), 0, 0, 0);
			}
			return pl;
		}

		/// <summary>
		/// H or I shape with its own top and bottom flanges; r at the web, r2 at the flange toes.
		/// </summary>
		public static Polyline H(double h, double bTop, double bBottom, double tw, double tfTop, double tfBottom, double r, double r2)
		{
			return Corners(-bBottom / 2, 0, 0, bBottom / 2, 0, 0, bBottom / 2, tfBottom, r2, tw / 2, tfBottom, r, tw / 2, h - tfTop, r, bTop / 2, h - tfTop, r2,
				bTop / 2, h, 0, -bTop / 2, h, 0, -bTop / 2, h - tfTop, r2, -tw / 2, h - tfTop, r, -tw / 2, tfBottom, r, -bBottom / 2, tfBottom, r2);
		}

		public static Polyline T(double h, double b, double tw, double tf, double r)
		{
			return Corners(-tw / 2, 0, 0, tw / 2, 0, 0, tw / 2, h - tf, r, b / 2, h - tf, 0, b / 2, h, 0, -b / 2, h, 0, -b / 2, h - tf, 0, -tw / 2, h - tf, r);
		}

		/// <summary>
		/// Channel with its web on the left.
		/// </summary>
		public static Polyline C(double h, double b, double tw, double tf, double r, double r2)
		{
			return Corners(0, 0, 0, b, 0, 0, b, tf, r2, tw, tf, r, tw, h - tf, r, b, h - tf, r2, b, h, 0, 0, h, 0);
		}

		/// <summary>
		/// Angle with legs h (up) and b (right) of thickness t.
		/// </summary>
		public static Polyline L(double h, double b, double t, double r)
		{
			return Corners(0, 0, 0, b, 0, 0, b, t, 0, t, t, r, t, h, 0, 0, h, 0);
		}

		/// <summary>
		/// Outer and inner outline of a rectangular hollow section.
		/// </summary>
		public static List<Polyline> Box(double h, double b, double tw, double tf)
		{
			return new List<Polyline> { Corners(-b / 2, 0, 0, b / 2, 0, 0, b / 2, h, 0, -b / 2, h, 0), Corners(-b / 2 + tw, tf, 0, b / 2 - tw, tf, 0, b / 2 - tw, h - tf, 0, -b / 2 + tw, h - tf, 0) };
		}

		/// <summary>
		/// Reads a profile table, one section a row after a header row of property names, into
		/// the section class.
		/// </summary>
		public static List<T> ReadTable<T>(byte[] table) where T : new()
		{
			var list = new List<T>();
			using (var reader = ExcelReaderFactory.CreateCsvReader(new MemoryStream(table)))
			{
				reader.Read();
				var names = new string[reader.FieldCount];
				for (int i = 0; i < names.Length; i++) names[i] = reader.GetString(i);
				while (reader.Read())
				{
					var item = new T();
					for (int i = 0; i < names.Length; i++)
					{
						var property = typeof(T).GetProperty(names[i]);
						var text = reader.GetString(i);
						property.SetValue(item, property.PropertyType == typeof(string) ? (object)text : double.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
					}
					list.Add(item);
				}
			}
			return list;
		}
	}
}
