/*
 * Holds the inputs and results for one steel connection bolt group as public read/write
 * properties, which lets XmlSerializer save and reload the group. The Entities list of CAD drawing
 * objects carries XmlIgnore, so it is never written to XML and must be rebuilt after loading.
 * Rectangular layouts use the row, column and edge-distance values, and circular layouts use the
 * radius, count and edge values.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace obsaNex
{
    public class MBoltGroup : BaseModel
    {
        //运算模块
        #region Cmp

        [XmlIgnore]
        public List<Entity> Entities;

        public string Bolt_M { get; set; }                          // 螺栓等级
        public int Diameter { get; set; }                           // 螺栓直径
        public double InitialDistance { get; set; }                 // 螺栓孔径
        public double EffectiveArea { get; set; }                   // 螺栓有效面积
        public double MomentZ { get; set; }
        public double NormalX { get; set; }
        public double ShearY { get; set; }
        public double MomentX { get; set; }
        public double NormalZ { get; set; }
        public double Load { get; set; }                            // 预应力
        public double FrictionCoefficient { get; set; }             // 摩擦力
        public double AxialForce { get; set; }                      // 承载力
        public double ShearForceBolt { get; set; }
        public double TensileForceBolt { get; set; }
        public double ShearForce { get; set; }
        public double TensileForce { get; set; }
        // 矩阵排布参数
        public bool IsCoordAxisShow { get; set; } = true;           // 是否绘制坐标轴
        /// <summary>
        /// Starts true, as IsPolarArray does, and setting one of the two flags never changes the
        /// other.
        /// </summary>
        public bool IsRectangleArray { get; set; } = true;          // 矩阵螺栓（true）
        public bool IsPolarArray { get; set; } = true;              // 环形螺栓（true）
        // 矩阵螺栓相关
        public uint NumRows { get; set; }                           // 螺栓列数量
        public double DisRow { get; set; }                          // 螺栓列距
        /// <summary>
        /// Kept as free text, and nothing here parses it or checks DisRow against it.
        /// </summary>
        public string DisRowRange { get; set; }                     // 螺栓列距范围
        public double DisRowEdgeU { get; set; }                     // 螺栓列上边缘距
        public double DisRowEdgeD { get; set; }                     // 螺栓列下边缘距
        public uint NumColumns { get; set; }                        // 螺栓行数量
        public double DisColumn { get; set; }                       // 螺栓行距
        public string DisColumnRange { get; set; }                  // 螺栓行距范围
        public double DisColumnEdgeL { get; set; }                  // 螺栓行左边距
        public double DisColumnEdgeR { get; set; }                  // 螺栓行右边距
                                                                    // 环形螺栓相关
        public double ArrayRadius { get; set; }                     // 环形螺栓族圆心半径
        public uint ArrayNum { get; set; }                          // 环形螺栓族数量
        /// <summary>
        /// Nullable, unlike the other distances, so null can mark a value that is not set instead
        /// of it defaulting to zero.
        /// </summary>
        public double? ArrayEdgeIn { get; set; }                    // 环形螺栓族内边距
        /// <summary>
        /// Measured from the circle centre to the centre of the outermost bolt, not to a plate
        /// edge.
        /// </summary>
        public double ArrayEdgeOut { get; set; }                    // 圆心到最外侧螺栓中心距离
        public double Beta { get; set; } = 0;                       // 环形螺栓方位角
                                                                    // 显示
        public string BoltShow { get; set; }                        // 螺栓族是否显示
        /// <summary>
        /// Computes the bolt forces and capacities, then draws the group into model space.
        /// </summary>
        public void Operating()
        {
            Compute();
            Build();
            written = AllEntities();
            ToModelSpace(written);
        }
        // The preview is in millimetres, as the panel's tables and dimensions are; MultiView zooms it.
        public void Drawing(double dpiX, double dpiY) { Build(); Drawing(AllEntities()); }       // 绘制
        public void WordOut() { Compute(); WriteWord("BoltGroup.docx"); }
        #endregion

        //绘图模块
        #region Draw

        [XmlIgnore]
        public List<Dimension> UpDim = new List<Dimension>();
        [XmlIgnore]
        public List<Dimension> LeftDim = new List<Dimension>();
        [XmlIgnore]
        public List<Dimension> RightDim = new List<Dimension>();
        [XmlIgnore]
        public Dictionary<string, double> LeftDic = new Dictionary<string, double>();
        [XmlIgnore]
        public Dictionary<string, double> UpDic = new Dictionary<string, double>();
        public Point2d UpBasePoint { get; set; }
        public Point2d LeftBasePoint { get; set; }
        public double LeftL { get; set; }                           // 板高
        public double LeftW { get; set; }                           // 板宽
        public bool IsFloorDis { get; set; }                        // 标注楼板距离
        public double? FloorDis { get; set; }
        public bool IsBeamFlangeUp { get; set; }                    // 标注梁翼缘
        public double BeamFlangeUp { get; set; }
        public double BeamFlangeDown { get; set; }

        /// <summary>
        /// What the last Operating wrote into the drawing, for discard to erase.
        /// </summary>
        List<Entity> written = new List<Entity>();

        public MBoltGroup()
        {
            Entities = new List<Entity>();
        }

        /// <summary>
        /// Bolt count of both layouts, the forces on the most loaded bolt (kN; 0 with no bolts) and
        /// the friction capacities of one bolt: 0.9 μ P in shear, 0.8 P in tension. MomentZ turns
        /// the group about its centre, adding MomentZ · r / Σr² across each bolt's radius r.
        /// </summary>
        void Compute()
        {
            var bolts = Centres();
            AxialForce = 0.9 * FrictionCoefficient * Load;
            ShearForce = AxialForce;
            TensileForce = 0.8 * Load;
            ShearForceBolt = TensileForceBolt = 0;
            if (bolts.Count == 0) return;
            var sumY2 = bolts.Sum(p => p.Y * p.Y);
            var yMax = bolts.Max(p => Math.Abs(p.Y));
            var sumR2 = bolts.Sum(p => p.X * p.X + p.Y * p.Y);
            var torsion = sumR2 == 0 ? 0 : MomentZ * 1000 / sumR2;
            ShearForceBolt = bolts.Max(p => Math.Sqrt(Math.Pow(NormalX / bolts.Count - torsion * p.Y, 2) + Math.Pow(ShearY / bolts.Count + torsion * p.X, 2)));
            TensileForceBolt = NormalZ / bolts.Count + (sumY2 == 0 ? 0 : MomentX * 1000 * yMax / sumY2);
        }

        /// <summary>
        /// Bolt centres about the plate centre: the rectangular rows and columns, then the ring.
        /// </summary>
        List<Point2d> Centres()
        {
            var centres = new List<Point2d>();
            if (IsRectangleArray)
                for (int r = 0; r < NumRows; r++)
                    for (int c = 0; c < NumColumns; c++)
                        centres.Add(new Point2d((c - (NumColumns - 1.0) / 2) * DisColumn, ((NumRows - 1.0) / 2 - r) * DisRow));
            if (IsPolarArray)
                for (int i = 0; i < ArrayNum; i++)
                {
                    var a = (Beta + 360.0 * i / ArrayNum) * Math.PI / 180;
                    centres.Add(new Point2d(ArrayRadius * Math.Cos(a), ArrayRadius * Math.Sin(a)));
                }
            return centres;
        }

        /// <summary>
        /// Plate, bolt holes and dimensions in millimetres, the plate's top edge on y = 0 and its
        /// right edge 100 left of the origin, where the panel adds the floor and flange dimensions
        /// 100 below the plate.
        /// </summary>
        void Build()
        {
            LeftW = DisColumnEdgeL + (NumColumns == 0 ? 0 : (NumColumns - 1) * DisColumn) + DisColumnEdgeR;
            LeftL = DisRowEdgeU + (NumRows == 0 ? 0 : (NumRows - 1) * DisRow) + DisRowEdgeD;
            double left = -Math.Max(0, NumColumns - 1.0) / 2 * DisColumn - DisColumnEdgeL, top = Math.Max(0, NumRows - 1.0) / 2 * DisRow + DisRowEdgeU;
            Entities = new List<Entity>();
            UpDim = new List<Dimension>(); LeftDim = new List<Dimension>(); RightDim = new List<Dimension>();
            if (IsRectangleArray)
            {
                var plate = new Polyline(4) { Closed = true };
                plate.AddVertexAt(0, new Point2d(left, top), 0, 0, 0);
                plate.AddVertexAt(1, new Point2d(left + LeftW, top), 0, 0, 0);
                plate.AddVertexAt(2, new Point2d(left + LeftW, top - LeftL), 0, 0, 0);
                plate.AddVertexAt(3, new Point2d(left, top - LeftL), 0, 0, 0);
                Entities.Add(plate);
                var xs = new List<double> { left };
                for (int c = 0; c < NumColumns; c++) xs.Add(left + DisColumnEdgeL + c * DisColumn);
                xs.Add(left + LeftW);
                var ys = new List<double> { top };
                for (int r = 0; r < NumRows; r++) ys.Add(top - DisRowEdgeU - r * DisRow);
                ys.Add(top - LeftL);
                for (int i = 1; i < xs.Count; i++)
                    UpDim.Add(new RotatedDimension(0, new Point3d(xs[i - 1], top, 0), new Point3d(xs[i], top, 0), new Point3d(xs[i], top + 50, 0), "", ObjectId.Null));
                for (int i = 1; i < ys.Count; i++)
                    LeftDim.Add(new RotatedDimension(Math.PI / 2, new Point3d(left, ys[i - 1], 0), new Point3d(left, ys[i], 0), new Point3d(left - 50, ys[i], 0), "", ObjectId.Null));
                RightDim.Add(new RotatedDimension(Math.PI / 2, new Point3d(left + LeftW, top, 0), new Point3d(left + LeftW, top - LeftL, 0), new Point3d(left + LeftW + 50, top, 0), "", ObjectId.Null));
            }
            foreach (var c in Centres())
                Entities.Add(new Circle(new Point3d(c.X, c.Y, 0), Vector3d.ZAxis, InitialDistance / 2));
            LeftDic = new Dictionary<string, double> { { "U", DisRowEdgeU }, { "S", DisRow }, { "N", NumRows }, { "D", DisRowEdgeD } };
            UpDic = new Dictionary<string, double> { { "L", DisColumnEdgeL }, { "S", DisColumn }, { "N", NumColumns }, { "R", DisColumnEdgeR } };
            double dx = -100 - left - LeftW, dy = -top;
            LeftBasePoint = new Point2d(left - 150 + dx, top + dy);
            UpBasePoint = new Point2d(left + dx, top + 150 + dy);
            var place = Matrix3d.Displacement(new Vector3d(dx, dy, 0));
            Entities.ForEach(e => e.TransformBy(place));
            UpDim.Concat(LeftDim).Concat(RightDim).ForEach(e => e.TransformBy(place));
        }

        List<Entity> AllEntities() => Entities.Concat(UpDim).Concat(LeftDim).Concat(RightDim).ToList();

        public void PreviewsModel() => Drawing(96.0, 96.0);

        /// <summary>
        /// Erases what Operating drew, as the welding-hole model does with its entities.
        /// </summary>
        public void WeldingHole() => new MWeldingHole { Entities = written }.WeldingHole();

        /// <summary>
        /// Adds dimensions to the preview.
        /// </summary>
        public void Drawing(List<Dimension> dimensions) => dimensions.ForEach(AddPreview);

        /// <summary>
        /// Adds the left value table to the preview.
        /// </summary>
        public void Drawing(List<double> values)
        {
            var texts = new List<Entity>();
            Draw(values, texts, 0.0, false, LeftBasePoint);
            texts.ForEach(AddPreview);
        }

        /// <summary>
        /// One text per value from basePoint, stepping 100 to the right when horizontal, else down.
        /// </summary>
        public void Draw(List<double> values, List<Entity> entities, double rotation, bool horizontal, Point2d basePoint)
        {
            for (int i = 0; i < values.Count; i++)
            {
                var p = basePoint + (horizontal ? new Vector2d(100.0 * i, 0) : new Vector2d(0, -100.0 * i));
                entities.Add(new DBText { Position = new Point3d(p.X, p.Y, 0), TextString = values[i].ToString(), Height = 2.5 * Math.Max(1, DimScale), Rotation = rotation });
            }
        }

        /// <summary>
        /// One aligned dimension from basePoint to each point, with its text; into entities, or
        /// into the preview when entities is null.
        /// </summary>
        public void AlignedDimension(List<Entity> entities, Point2d basePoint, List<Point3d> points, List<string> texts)
        {
            for (int i = 0; i < points.Count; i++)
            {
                var start = new Point3d(basePoint.X, basePoint.Y, 0);
                var dim = new Autodesk.AutoCAD.DatabaseServices.AlignedDimension(start, points[i], new Point3d((start.X + points[i].X) / 2, (start.Y + points[i].Y) / 2, 0), i < texts.Count ? texts[i] : "", ObjectId.Null);
                if (entities != null) entities.Add(dim); else AddPreview(dim);
            }
        }
        #endregion
    }
}
