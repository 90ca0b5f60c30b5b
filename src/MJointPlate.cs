/*
 * Holds the settings for one joint: four flags for the stiffener and connecting-plate groups, and
 * four observable collections holding those plates. It also holds a type index, two mirror flags,
 * a dimension flag and a list of drawing entities. Operating and Drawing lay out the plate of the
 * current type from each group that is on. The constructor creates none of the collections or the
 * Entities list, so each stays null until a caller assigns it. Entities is left out of XML
 * serialization, while the collections and flags are written.
 */
namespace obsaNex
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.GraphicsInterface;
    using Autodesk.AutoCAD.EditorInput;

    using Commons;
    using static Commons.MMath;

    using static eDraw.MDraw;
    using static eDraw.MCell;
    using static eSteel.CSteel;
    using static Part.MDimStyle;

    using static eCommon.CFabrication;

    using MCnt_obsaNex = MConnectData;

    /// <summary>
    /// 连接集合类
    /// </summary>
    public class MJointPlate : BaseModel
    {
        #region 属性 Property

        /// <summary>
        /// Each on/off flag is stored independently of its collection, so setting IsStiffener1
        /// neither creates nor clears Stiffeners1.
        /// </summary>
        bool _IsStiffener1;
        /// <summary>
        /// 加劲板1
        /// </summary>
        public bool IsStiffener1
        {
            get { return _IsStiffener1; }
            set { _IsStiffener1 = value; }
        }

        bool _IsStiffener2;
        /// <summary>
        /// 加劲板2
        /// </summary>
        public bool IsStiffener2
        {
            get { return _IsStiffener2; }
            set { _IsStiffener2 = value; }
        }

        bool _IsConnectingPlate1;
        /// <summary>
        /// 连接板1
        /// </summary>
        public bool IsConnectingPlate1
        {
            get { return _IsConnectingPlate1; }
            set { _IsConnectingPlate1 = value; }
        }

        bool _IsConnectingPlate2;
        /// <summary>
        /// 连接板2
        /// </summary>
        public bool IsConnectingPlate2
        {
            get { return _IsConnectingPlate2; }
            set { _IsConnectingPlate2 = value; }
        }

        /// <summary>
        /// ObservableCollection raises CollectionChanged when items are added or removed, which WPF
        /// bindings follow. The setter swaps the whole collection, and a binding to the previous
        /// instance keeps watching that instance.
        /// </summary>
        ObservableCollection<Stiffener1> _Stiffeners1;
        /// <summary>
        /// 加劲板1
        /// </summary>
        public ObservableCollection<Stiffener1> Stiffeners1 { get => _Stiffeners1; set => _Stiffeners1 = value; }

        ObservableCollection<Stiffener2> _Stiffeners2;
        /// <summary>
        /// 加劲板2
        /// </summary>
        public ObservableCollection<Stiffener2> Stiffeners2 { get => _Stiffeners2; set => _Stiffeners2 = value; }

        ObservableCollection<ConnectingPlate1> _ConnectingPlates1;
        /// <summary>
        /// 连接板1
        /// </summary>
        public ObservableCollection<ConnectingPlate1> ConnectingPlates1 { get => _ConnectingPlates1; set => _ConnectingPlates1 = value; }

        ObservableCollection<ConnectingPlate2> _ConnectingPlates2;
        /// <summary>
        /// 连接板2
        /// </summary>
        public ObservableCollection<ConnectingPlate2> ConnectingPlates2 { get => _ConnectingPlates2; set => _ConnectingPlates2 = value; }
        /// <summary>
        /// Any int is accepted without a range check, so a consumer that uses it to select a type
        /// must handle out-of-range values itself.
        /// </summary>
        int _Index;
        /// <summary>
        /// 当前类型
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// The mirror flags are independent, and both may be true at once, meaning a flip on both
        /// axes.
        /// </summary>
        bool _IsYMirror;
        /// <summary>
        /// 纵向翻转
        /// </summary>
        public bool IsYMirror
        {
            get { return _IsYMirror; }
            set { _IsYMirror = value; }
        }

        bool _IsXMirror;
        /// <summary>
        /// 横向翻转
        /// </summary>
        public bool IsXMirror
        {
            get { return _IsXMirror; }
            set { _IsXMirror = value; }
        }


        /// <summary>
        /// The value is stored as given, and no member in this class reads it.
        /// </summary>
        bool _HasDim;
        /// <summary>
        /// 隐藏标注
        /// </summary>
        public bool HasDim
        {
            get { return _HasDim; }
            set { _HasDim = value; }
        }

        /// <summary>
        /// 图元
        /// </summary>
        [XmlIgnore]
        public List<Entity> Entities;

        #endregion

        #region 方法 Method

        /// <summary>
        /// 操作
        /// </summary>
        public void Operating()
        {
            ToModelSpace(Build(1.0));
        }

        /// <summary>
        /// 建模
        /// </summary>
        /// <param name="dpiX">DPI X</param>
        /// <param name="dpiY">DPI Y</param>
        public void Drawing(double dpiX, double dpiY)
        {
            Entities = Build(dpiX / 25.4);
        }

        /// <summary>
        /// The plate of the current type (Index) from each group that is switched on, left to
        /// right 100 apart past their dimensions (100 × DwgScale out, text 15 × DwgScale ×
        /// DimScale), mirrored as flagged, at s units per millimetre. A group that is off, empty
        /// or has no plate at Index adds nothing.
        /// </summary>
        List<Entity> Build(double s)
        {
            var entities = new List<Entity>();
            double x = 0;
            void Add(bool on, System.Collections.IList plates, Func<object, double> width, Func<object, List<Entity>> draw)
            {
                if (!on || plates == null || Index < 0 || Index >= plates.Count) return;
                var part = draw(plates[Index]);
                part.ForEach(e => e.TransformBy(Matrix3d.Displacement(new Vector3d(x, 0, 0))));
                entities.AddRange(part);
                x += width(plates[Index]) + 100 + (HasDim ? (100 + 15 * DimScale) * DwgScale : 0);
            }
            Add(IsStiffener1, Stiffeners1, p => ((Stiffener1)p).X1, p => ((Stiffener1)p).GetPolyline(HasDim, eStr_X, DimScale, DwgScale));
            Add(IsStiffener2, Stiffeners2, p => ((Stiffener2)p).X1, p => ((Stiffener2)p).GetPolyline(HasDim, eStr_X, DimScale, DwgScale));
            Add(IsConnectingPlate1, ConnectingPlates1, p => ((ConnectingPlate1)p).X1, p => ((ConnectingPlate1)p).GetPolyline(HasDim, eStr_X, DimScale, DwgScale));
            Add(IsConnectingPlate2, ConnectingPlates2, p => ((ConnectingPlate2)p).X1, p => ((ConnectingPlate2)p).GetPolyline(HasDim, eStr_X, DimScale, DwgScale));
            var m = Matrix3d.Scaling(s, Point3d.Origin);
            if (IsYMirror) m = m * Matrix3d.Mirroring(new Line3d(Point3d.Origin, new Point3d(0, 1, 0)));
            if (IsXMirror) m = m * Matrix3d.Mirroring(new Line3d(Point3d.Origin, new Point3d(1, 0, 0)));
            entities.ForEach(e => e.TransformBy(m));
            return entities;
        }

        #endregion

        #region 构造 Constructor

        /// <summary>
        /// 构造
        /// </summary>
        public MJointPlate()
        {
            // Every instance, including one created by XmlSerializer through this parameterless
            // constructor, starts with this base flag set to true.
            XmlIgnore = true;

        }

        #endregion

    }
}
