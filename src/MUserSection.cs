/*
 * Holds the state of one user-defined steel cross-section: a boolean flag and an observable list
 * for each profile kind, the drawing entities built from it, and naming, index and layout values.
 * XmlSerializer writes and reads back the public read/write properties. The three entity lists are
 * marked so they never reach the saved XML. Other code calls Operating and Drawing on the model,
 * passing the latter the screen resolution on each axis.
 */
using Autodesk.AutoCAD.Geometry;
using eSteel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace obsaNex
{
	public class MUserSection : BaseModel
	{
		/// <summary>
		/// Each Is flag shares its prefix with one section collection below. No code here ties a
		/// flag to its collection or stops several flags being true at once.
		/// </summary>
		public bool IsH1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsH12
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsH21
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsTube
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsBox
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsPipe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsCao
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsJC
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsJZ
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool IsJZS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Entities belong to the drawing database and are left out of serialization, so after
		/// loading from XML these fields are null until rebuilt. With no initializer they also
		/// start null on a new instance.
		/// </summary>
		[XmlIgnore]
		public List<Autodesk.AutoCAD.DatabaseServices.Entity> EntitiesTable;
		[XmlIgnore]
		public List<Autodesk.AutoCAD.DatabaseServices.Entity> EntitiesSection;
		[XmlIgnore]
		public List<Autodesk.AutoCAD.DatabaseServices.Entity> Entities;

		/// <summary>
		/// These collections have no initializer, so they are null on a new instance until
		/// assigned. ObservableCollection raises change notifications that WPF bindings follow as
		/// items are added or removed.
		/// </summary>
		public ObservableCollection<H1Section> H1Sections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<H12Section> H12Sections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<H21Section> H21Sections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<TubeSection> TubeSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<BoxSection> BoxSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<PipeSection> PipeSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<CaoSection> CaoSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<JCSection> JCSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<JZSection> JZSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public ObservableCollection<JZSSection> JZSSections
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Defaults to 0 when never set and is saved with the other public properties.
		/// </summary>
		public int Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public RegionData SectionData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Defaults to 0.0 unless set, with no range check here.
		/// </summary>
		public double TabRowHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Operating()
		{
			Build();
			ToModelSpace(Entities);
		}

		/// <summary>
		/// Takes the section at Index from each collection whose flag is set and lays them side by
		/// side: their outlines go to EntitiesSection, a name / area / weight row for each to
		/// EntitiesTable under them, and both to Entities. The first one gives Name and SectionData.
		/// </summary>
		private void Build()
		{
			EntitiesSection = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
			EntitiesTable = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
			SectionData = null;
			double x = 0;
			void Pick<T>(bool flag, IList<T> sections, Func<T, List<Autodesk.AutoCAD.DatabaseServices.Polyline>> outline, Func<T, string> name)
			{
				if (!flag || sections == null || Index < 0 || Index >= sections.Count) return;
				var lines = outline(sections[Index]);
				var data = RegionData.From(lines);
				if (SectionData == null) { SectionData = data; Name = name(sections[Index]); }
				var extents = lines[0].GeometricExtents;
				var move = Matrix3d.Displacement(new Vector3d(x - extents.MinPoint.X, -extents.MinPoint.Y, 0));
				lines.ForEach(l => l.TransformBy(move));
				EntitiesSection.AddRange(lines);
				var row = new Autodesk.AutoCAD.DatabaseServices.DBText { Height = 10, Position = new Point3d(x, -20 - 15 * EntitiesTable.Count, 0) };
				row.TextString = $"{name(sections[Index])}  A={data.Area:0.#} mm²  {data.Weight:0.##} kg/m";
				EntitiesTable.Add(row);
				x += extents.MaxPoint.X - extents.MinPoint.X + 50;
			}
			Pick(IsH1, H1Sections, s => new List<Autodesk.AutoCAD.DatabaseServices.Polyline> { s.GetPolyline() }, s => s.Name);
			Pick(IsH12, H12Sections, s => new List<Autodesk.AutoCAD.DatabaseServices.Polyline> { s.GetPolyline() }, s => s.Name);
			Pick(IsH21, H21Sections, s => new List<Autodesk.AutoCAD.DatabaseServices.Polyline> { s.GetPolyline() }, s => s.Name);
			Pick(IsTube, TubeSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsBox, BoxSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsPipe, PipeSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsCao, CaoSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsJC, JCSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsJZ, JZSections, s => s.GetPolyline(), s => s.Name);
			Pick(IsJZS, JZSSections, s => s.GetPolyline(), s => s.Name);
			Entities = new List<Autodesk.AutoCAD.DatabaseServices.Entity>(EntitiesSection);
			Entities.AddRange(EntitiesTable);
		}

		/// <summary>
		/// Resolution is passed per axis, so horizontal and vertical values may differ, such as 96
		/// by 96 on a standard display.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Drawing(double dpiX, double dpiY)
		{
			Build();
			// One screen millimetre to each 4 mm of section.
			var scale = Matrix3d.Scaling(dpiX / 25.4 / 4, Point3d.Origin);
			Entities.ForEach(e => e.TransformBy(scale));
			Drawing(Entities);
		}
	}
}
