/*
 * Keeps the welding-access-hole size settings and places hole base points around a floor outline
 * that the user picks in AutoCAD. Operating asks for one entity and accepts only a polyline lying
 * flat in the XY plane. It walks the polyline's vertices once for the GB pattern and once for the
 * FEMA pattern, works out one base point per qualifying vertex and passes it to GB or FEMA.
 * Drawing turns both pattern flags on and then calls Operating. WeldingHole queues the CloseDim
 * command and erases what Entities holds, and the private copy helpers add detached copies of
 * dimensions, circles and lines to that same list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using Graphics = Autodesk.AutoCAD.GraphicsInterface;
using Acad  = Autodesk.AutoCAD.ApplicationServices.Application;


namespace obsaNex
{
    /// <summary>
    /// 孔型
    /// </summary>
    public class MWeldingHole : BaseModel
    {
        /// <summary>
        /// Left out of XML serialization, so the entities gathered here are not saved with the
        /// settings. The constructor leaves it null, so it must be assigned before WeldingHole or
        /// any copy helper runs.
        /// </summary>
        [XmlIgnore]
        public List<Entity> Entities;

        private double scale;

        public string Title { get; set; }

        #region 孔型参数

        /// <summary>
        /// 圆形孔洞直径
        /// </summary>
        public double Height_C { get; set; }
        /// <summary>
        /// 圆形孔洞宽度
        /// </summary>
        public double Width_C { get; set; }
        /// <summary>
        /// 圆形孔洞板厚
        /// </summary>
        public int WebThicknessC { get; set; }
        /// <summary>
        /// 圆形孔洞翼缘板厚
        /// </summary>
        public int FlangeThicknessC { get; set; }


        /// <summary>
        /// R形孔洞高度
        /// </summary>
        public double Height_B { get; set; }
        /// <summary>
        /// R形孔洞宽度
        /// </summary>
        public double Width_B { get; set; }
        /// <summary>
        /// R形孔洞板厚
        /// </summary>
        public int WebThicknessB { get; set; }
        /// <summary>
        /// R形孔洞翼缘板厚
        /// </summary>
        public int FlangeThicknessB { get; set; }


        /// <summary>
        /// 长方形孔洞宽度
        /// </summary>
        public double Width_P { get; set; }
        /// <summary>
        /// 长方形孔洞板厚
        /// </summary>
        public int ThicknessP { get; set; }


        /// <summary>
        /// GB牌坊式孔型
        /// </summary>
        public bool IsGB { get; set; } = true;
        /// <summary>
        /// FEMA牌坊式孔型
        /// </summary>
        public bool IsFEMA { get; set; } = true;

        /// <summary>
        /// 圆形孔洞工厂绘制流程
        /// </summary>
        public bool IsBC { get; set; } = true;

        /// <summary>
        /// 长圆形孔洞工厂绘制流程(翼缘板安装隔板板厚，所以去除长方形孔洞)
        /// </summary>
        public bool IsCC { get; set; } = true;

        /// <summary>
        /// R形孔洞工厂绘制流程
        /// </summary>
        public bool IsBB { get; set; } = true;

        #endregion

        /// <summary>
        /// Returns quietly when the prompt is cancelled or the picked object is not a polyline. A
        /// polyline whose normal is not +Z gets an alert instead, because the vertex maths below
        /// works on 2D points in the XY plane.
        /// </summary>
        public void Operating()
        {
            var db = AcadDatabase.Active();
            // The picked outline is read under this transaction until the holes are written.
            using var tr = db.Database.TransactionManager.StartTransaction();
            var options = new PromptEntityOptions("\n请选择一个楼板关键点：");
            var result = db.Editor.GetEntity(options);
            if (result.Status != PromptStatus.OK)
                return;

            // The cast with as gives null for any entity that is not a Polyline, and that null is
            // caught by the check below.
            var UpperFlange = db.CurrentSpaceId.GetObject(result.ObjectId) as Polyline;

            if (UpperFlange == null)
            {
                return;
            }

            if (UpperFlange.Normal != new Vector3d(0, 0, 1))
            {
                Acad.ShowAlertDialog("构件平面方向不正确");
                return;
            }
            List<Entity> entities = new List<Entity>();
            if (IsGB)
            {
                #region IsGB
                // Each pass looks at three consecutive vertices and wraps around, so the last
                // vertex pairs with the first two, and j is the index of the middle vertex P2.
                // Vertices 0 to 3 take a point Height_C along the incoming edge past P2. Vertices
                // 4 to 7 take a point Height_B along the sum of the incoming and outgoing edge
                // directions. Vertex 8 takes a point Height_C to the left of the incoming edge,
                // and vertices from 9 on get nothing.
                for (int i = 0; i < UpperFlange.NumberOfVertices; i++)
                {
                    // i % N is just i here, because i stays below N; only the +1 and +2 indices
                    // need the wrap.
                    Point2d P1 = UpperFlange.GetPoint2dAt(i % UpperFlange.NumberOfVertices);
                    Point2d P2 = UpperFlange.GetPoint2dAt((i + 1) % UpperFlange.NumberOfVertices);
                    Point2d P3 = UpperFlange.GetPoint2dAt((i + 2) % UpperFlange.NumberOfVertices);
                    int j = (i + 1) % UpperFlange.NumberOfVertices;
                    // A repeated vertex (an outline closed on its first point) has no direction.
                    if (P1.GetDistanceTo(P2) == 0 || P2.GetDistanceTo(P3) == 0) continue;

                    // Worked example: for P1 (0,0), P2 (10,0) and P3 (10,10), v01 is (1,0), v02 is
                    // (0,1), v1 is about (0.707,0.707) and v2 is (0,1). With Height_C 5 and j = 1,
                    // the base point is (15,0).
                    Vector2d v01 = P1.GetVectorTo(P2).DivideBy(P1.GetDistanceTo(P2));
                    Vector2d v02 = P2.GetVectorTo(P3).DivideBy(P2.GetDistanceTo(P3));
                    Vector2d v = v01.GetNormal();
                    // Both edge vectors are unit length, so their normalised sum points halfway
                    // between the two edge directions; at a right-angle corner it lies at 45
                    // degrees to each edge.
                    Vector2d v1 = (v01 + v02).GetNormal();
                    // Rotating by +π/2 turns counterclockwise, so v2 points to the left of the
                    // direction of travel, which is the inside of a counterclockwise outline.
                    Vector2d v2 = v01.RotateBy(Math.PI / 2);
                    // A width or height of zero for the matching hole type switches that hole off,
                    // and nothing is added for that vertex.
                    if ((j == 0 || j == 1 || j == 2 || j == 3) && Width_C!=0 && Height_C!=0)
                        entities.Add(GB(P2.Add(v * (Height_C)), true));
                    if ((j == 4 || j == 5 || j == 6 || j == 7) && Width_B!=0 && Height_B!=0)
                        entities.Add(GB(P2.Add(v1 * (Height_B)), false));
                    if ((j == 8) && Width_C != 0 && Height_C != 0)
                        entities.Add(GB(P2.Add(v2 * (Height_C)), true));
                }
                #endregion
            }
            if (IsFEMA)
            {
                #region IsFEMA
                // Same vertex walk and offsets as the GB pass, so with both flags on each
                // qualifying vertex gets a GB result and then, later in the list, a FEMA result.
                for (int i = 0; i < UpperFlange.NumberOfVertices; i++)
                {
                    Point2d P1 = UpperFlange.GetPoint2dAt(i % UpperFlange.NumberOfVertices);
                    Point2d P2 = UpperFlange.GetPoint2dAt((i + 1) % UpperFlange.NumberOfVertices);
                    Point2d P3 = UpperFlange.GetPoint2dAt((i + 2) % UpperFlange.NumberOfVertices);
                    int j = (i + 1) % UpperFlange.NumberOfVertices;
                    if (P1.GetDistanceTo(P2) == 0 || P2.GetDistanceTo(P3) == 0) continue;

                    Vector2d v01 = P1.GetVectorTo(P2).DivideBy(P1.GetDistanceTo(P2));
                    Vector2d v02 = P2.GetVectorTo(P3).DivideBy(P2.GetDistanceTo(P3));
                    Vector2d v = v01.GetNormal();
                    Vector2d v1 = (v01 + v02).GetNormal();
                    Vector2d v2 = v01.RotateBy(Math.PI / 2);
                    if ((j == 0 || j == 1 || j == 2 || j == 3) && Width_C != 0 && Height_C != 0)
                        entities.Add(FEMA(P2.Add(v * (Height_C)), true));
                    if ((j == 4 || j == 5 || j == 6 || j == 7) && Width_B != 0 && Height_B != 0)
                        entities.Add(FEMA(P2.Add(v1 * (Height_B)), false));
                    if ((j == 8) && Width_C != 0 && Height_C != 0)
                        entities.Add(FEMA(P2.Add(v2 * (Height_C)), true));
                }
                #endregion
            }
            Entities = entities;
            ToModelSpace(entities);
            tr.Commit();
        }


        /// <summary>
        /// GB arch-shaped hole: straight sides the hole width apart, closed by a half circle, its
        /// foot at BasePoint raised by the flange thickness. IsVerOrHor true uses the round-hole
        /// sizes and stands upright; false uses the R-hole sizes and lies along X.
        /// </summary>
        public Polyline GB(Point2d BasePoint, bool IsVerOrHor)
        {
            double w = IsVerOrHor ? Width_C : Width_B, h = IsVerOrHor ? Height_C : Height_B, tf = IsVerOrHor ? FlangeThicknessC : FlangeThicknessB;
            return Hole(BasePoint, IsVerOrHor, tf, -w / 2, w / 2, h - w / 2);
        }

        /// <summary>
        /// FEMA hole: as GB, but the sides taper in to half the width, under a half circle of a
        /// quarter of the width.
        /// </summary>
        public Polyline FEMA(Point2d BasePoint, bool IsVerOrHor)
        {
            double w = IsVerOrHor ? Width_C : Width_B, h = IsVerOrHor ? Height_C : Height_B, tf = IsVerOrHor ? FlangeThicknessC : FlangeThicknessB;
            return Hole(BasePoint, IsVerOrHor, tf, -w / 2, w / 4, h - w / 4);
        }

        static Polyline Hole(Point2d basePoint, bool upright, double tf, double foot, double top, double topY)
        {
            var pl = new Polyline(4) { Closed = true };
            pl.AddVertexAt(0, new Point2d(foot, tf), 0, 0, 0);
            pl.AddVertexAt(1, new Point2d(-foot, tf), 0, 0, 0);
            pl.AddVertexAt(2, new Point2d(top, topY + tf), 1, 0, 0);
            pl.AddVertexAt(3, new Point2d(-top, topY + tf), 0, 0, 0);
            if (!upright) pl.TransformBy(Matrix3d.Rotation(-Math.PI / 2, Vector3d.ZAxis, Point3d.Origin));
            pl.TransformBy(Matrix3d.Displacement(new Vector3d(basePoint.X, basePoint.Y, 0)));
            return pl;
        }


        /// <summary>
        /// SendStringToExecute only queues CloseDim to run after the current handler returns, so
        /// the erasing below happens first. Every entity of Entities that is in the drawing is opened
        /// for write and erased in one transaction, but the list itself keeps its items.
        /// </summary>
        public void WeldingHole()
        {
            var doc = Acad.DocumentManager.MdiActiveDocument;
            doc.SendStringToExecute("CloseDim", true, false, false);
            using (var tr = doc.Database.TransactionManager.StartTransaction())
            {
                this.Entities.ForEach(x => { if (!x.ObjectId.IsNull) tr.GetObject(x.ObjectId, OpenMode.ForWrite).Erase(); });
                tr.Commit();
            }
        }

        /// <summary>
        /// Both flags are true by the time Operating runs, so it always does the GB pass and then
        /// the FEMA pass.
        /// </summary>
        public void Drawing(double dpiX, double dpiY)
        {
            Acad.DocumentManager.MdiActiveDocument.SendStringToExecute("CloseDim", true, false, false);
            this.IsGB = false;
            this.IsFEMA = false;

            //重复命令移动所以重新添加才可进行移动
            this.IsGB = true;
            this.IsFEMA = true;
            this.Operating();
        }


        public MWeldingHole()
        {

        }

        /// <summary>
        /// Adds a new copy of an aligned or rotated dimension to Entities; the copy is not in any
        /// database. It keeps the definition points, the rotation where there is one, and the
        /// style. Its text is the source's DimensionText, so an empty one still shows the measured
        /// length. A null input, any other dimension type, and any dimension whose Color equals
        /// ACI index 6 add nothing.
        /// </summary>
        private void AddDimensionCopy(Dimension dimension)
        {

            if (dimension != null)
            {
                if (dimension is AlignedDimension aly)
                {

                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new AlignedDimension(aly.XLine1Point,
                         aly.XLine2Point,
                         aly.DimLinePoint,
                         string.Format("{0}", aly.DimensionText),
                         aly.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
                else if (dimension is RotatedDimension rot)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new RotatedDimension(rot.Rotation,
                         rot.XLine1Point,
                         rot.XLine2Point,
                         rot.DimLinePoint,
                         string.Format("{0}", rot.DimensionText),
                         rot.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
            }
        }
        /// <summary>
        /// Copies under the same rules as AddDimensionCopy: aligned and rotated only, ACI colour 6
        /// skipped, and the source's DimensionText used as the text.
        /// </summary>
        private void AddDimensionCopy2(Dimension dimension)
        {
            if (dimension != null)
            {
                if (dimension is AlignedDimension aly)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new AlignedDimension(aly.XLine1Point,
                        aly.XLine2Point,
                        aly.DimLinePoint,
                        string.Format("{0}", aly.DimensionText),
                        aly.DimensionStyle);


                        this.Entities.Add(newDim);
                    }
                }
                else if (dimension is RotatedDimension rot)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new RotatedDimension(rot.Rotation,
                         rot.XLine1Point,
                         rot.XLine2Point,
                         rot.DimLinePoint,
                         string.Format("{0}", rot.DimensionText),
                         rot.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
            }
        }

        /// <summary>
        /// Copies under the same rules as AddDimensionCopy; the result goes to Entities only.
        /// </summary>
        private void AddDimensionCopy3(Dimension dimension)
        {

            if (dimension != null)
            {
                if (dimension is AlignedDimension aly)
                {

                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new AlignedDimension(aly.XLine1Point,
                         aly.XLine2Point,
                         aly.DimLinePoint,
                         string.Format("{0}", aly.DimensionText),
                         aly.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
                else if (dimension is RotatedDimension rot)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new RotatedDimension(rot.Rotation,
                         rot.XLine1Point,
                         rot.XLine2Point,
                         rot.DimLinePoint,
                         string.Format("{0}", rot.DimensionText),
                         rot.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
            }
        }
        /// <summary>
        /// Copies under the same rules as AddDimensionCopy; the result goes to Entities only.
        /// </summary>
        private void AddDimensionCopy4(Dimension dimension)
        {
            if (dimension != null)
            {
                if (dimension is AlignedDimension aly)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new AlignedDimension(aly.XLine1Point,
                        aly.XLine2Point,
                        aly.DimLinePoint,
                        string.Format("{0}", aly.DimensionText),
                        aly.DimensionStyle);


                        this.Entities.Add(newDim);
                    }
                }
                else if (dimension is RotatedDimension rot)
                {
                    if (dimension.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Dimension newDim = new RotatedDimension(rot.Rotation,
                         rot.XLine1Point,
                         rot.XLine2Point,
                         rot.DimLinePoint,
                         string.Format("{0}", rot.DimensionText),
                         rot.DimensionStyle);
                        this.Entities.Add(newDim);
                    }
                }
            }
        }
        /// <summary>
        /// Copies geometry only. A circle keeps its centre, normal and radius, a line keeps its end
        /// points, and the new entity gets none of the source's other properties, such as colour or
        /// layer. Null input, other entity types and entities in ACI colour 6 are skipped.
        /// </summary>
        private void AddEntityCopy(Entity entity)
        {
            if (entity != null)
            {
                if (entity is Circle c)
                {
                    if (entity.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Circle newCircle = new Circle(c.Center, c.Normal, c.Radius);
                        this.Entities.Add(newCircle);
                    }
                }
                else if (entity is Line l)
                {
                    if (entity.Color != Color.FromColorIndex(ColorMethod.ByAci, 6))
                    {
                        Line newLine = new Line(l.StartPoint, l.EndPoint);
                        this.Entities.Add(newLine);
                    }
                }
            }
        }
    }
}
