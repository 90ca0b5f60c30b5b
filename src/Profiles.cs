using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using ExcelDataReader;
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
			return null;
        }
		/// <summary>
		/// Static, so a list of sections is requested from the type itself without first creating
		/// an instance.
		/// </summary>
		public static List<HSection> ImportData()
		{
			return null;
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
			return null;
		}
		public static List<TSection> ImportData()
		{
			return null;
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
			return null;
		}
		public static List<ISection> ImportData()
		{
			return null;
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
			return null;
		}
		public static List<CSection> ImportData()
		{
			return null;
		}
	}
}
