/*
 * Holds the inputs and results of a steel section check in one object: load values, material data
 * and per-shape dimensions for H, box and C sections, followed by section properties and stability
 * factors. It also holds a list of AutoCAD entities for the section drawing. Nearly every member
 * is a plain auto-property, so callers set inputs and read results directly in any order. Which
 * dimension group applies is chosen only by the shape flags, and nothing in the class checks them
 * against each other. Only the entity list is left out of XML serialization.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;

namespace obsaNex
{
    /// <summary>
    /// Setters do no validation, so zero, negative or mismatched dimensions are stored as given.
    /// Only IsNotCSection and IsDisAlpha0 are computed rather than stored.
    /// </summary>
    public class MSectionClassification : BaseModel
    {
        #region 公共字段

        /// <summary>
        /// 是否为柱
        /// </summary>
        public bool IsColumn { get; set; } = true;

        /// <summary>
        /// 轴力设计值N
        /// </summary>
        public double AxialForce { get; set; } = 0;

        /// <summary>
        /// 弯矩设计值Mx（kN·m）
        /// </summary>
        public double MomentX { get; set; } = 0;

        /// <summary>
        /// 最大应力σmax
        /// </summary>
        public double SigmaMax { get; set; } = 0;

        /// <summary>
        /// 最小应力σmin
        /// </summary>
        public double SigmaMin { get; set; } = 0;

        /// <summary>
        /// α0
        /// </summary>
        public double Alpha0 { get; set; } = 0;


        /// <summary>
        /// IsBeam is independent of IsColumn, and both default to true. A new instance therefore
        /// counts as both a beam and a column until the caller clears one of them.
        /// </summary>
        public bool IsBeam { get; set; } = true;


        /// <summary>
        /// 钢材牌号
        /// </summary>
        public string Material { get; set; }


        /// <summary>
        /// 钢号修正系数
        /// </summary>
        public double Epsilon_k { get; set; } = 0;

        /// <summary>
        /// FlangeWidth is not linked to Width_H or Width_B. Setting either width leaves this value
        /// unchanged, so the caller must keep them consistent.
        /// </summary>
        public double FlangeWidth { get; set; } = 0;


        #endregion

        #region H型钢参数

        /// <summary>
        /// IsHSection, IsBoxSection and IsCSection all default to true, and nothing enforces that
        /// only one is set. Clear the other two when picking a shape. Thicknesses in this group and
        /// the box group are int, so they hold whole millimetres only, while heights, widths and
        /// the radius are double.
        /// </summary>
        public bool IsHSection { get; set; } = true;

        /// <summary>
        /// 高度H（mm
        /// </summary>
        public double Height_H { get; set; }

        /// <summary>
        /// 宽度B（mm）
        /// </summary>
        public double Width_H { get; set; }

        /// <summary>
        /// 腹板厚度tw（mm）
        /// </summary>
        public int Tw_H { get; set; }

        /// <summary>
        /// 翼缘厚度tf（mm）
        /// </summary>
        public int Tf_H { get; set; }

        /// <summary>
        /// 圆角R（mm）
        /// </summary>
        public double R_H { get; set; }

        #endregion

        #region 箱形截面参数

        /// <summary>
        /// The box group has its own height, width and thickness properties, separate from the H
        /// group. Switching the shape flags does not copy dimensions from one group to the other.
        /// </summary>
        public bool IsBoxSection { get; set; } = true;

        /// <summary>
        /// 腹板间距D（mm
        /// </summary>
        public double D_C { get; set; }

        /// <summary>
        /// 翼缘搭接板厚度、隔板厚度T（mm）
        /// </summary>
        public int T_C { get; set; }

        /// <summary>
        /// 高度H（mm
        /// </summary>
        public double Height_B { get; set; }

        /// <summary>
        /// 宽度B（mm）
        /// </summary>
        public double Width_B { get; set; }

        /// <summary>
        /// 腹板厚度tw（mm）
        /// </summary>
        public int Tw_B { get; set; }

        /// <summary>
        /// 翼缘厚度tf（mm）
        /// </summary>
        public int Tf_B { get; set; }

        #endregion

        #region C型截面参数

        public bool IsCSection { get; set; } = true;

        /// <summary>
        /// This is recomputed from IsCSection on every read, so the two can never disagree. It has
        /// no setter; change IsCSection instead.
        /// </summary>
        public bool IsNotCSection { get { return !IsCSection; } }

        /// <summary>
        /// This always returns true, whatever the state of the object.
        /// </summary>
        public bool IsDisAlpha0 { get { return true; } }

        public double CompressiveFlangeRatio { get; set; } = 0;


        public int FS { get; set; } = 0;

        /// <summary>
        /// FlangeSlenderness1 to FlangeSlenderness5 are five separate slots with no array behind
        /// them. Code that fills or reads them must address each number explicitly.
        /// </summary>
        public double FlangeSlenderness1 { get; set; } = 0;

        public double FlangeSlenderness2 { get; set; } = 0;


        public double FlangeSlenderness3 { get; set; } = 0;


        public double FlangeSlenderness4 { get; set; } = 0;


        public double FlangeSlenderness5 { get; set; } = 0;

        public double YieldRatioC { get; set; } = 0;


        public int YS { get; set; } = 0;

        /// <summary>
        /// YieldStrength1 to YieldStrength5 follow the same five-slot pattern as the flange
        /// slenderness values. Each one is read and written on its own.
        /// </summary>
        public double YieldStrength1 { get; set; } = 0;

        public double YieldStrength2 { get; set; } = 0;


        public double YieldStrength3 { get; set; } = 0;


        public double YieldStrength4 { get; set; } = 0;


        public double YieldStrength5 { get; set; } = 0;
        #endregion

        #region 公共字段

        /// <summary>
        /// 截面积A
        /// </summary>
        public double Area { get; set; } = 0;

        /// <summary>
        /// 有效截面积Ae
        /// </summary>
        public double EffectiveArea { get; set; } = 0;

        public double PerKilogram { get; set; } = 0;

        /// <summary>
        /// 截面惯性矩Ix
        /// </summary>
        public double InertiaX { get; set; } = 0;

        /// <summary>
        /// 有效截面对x轴的惯性矩Ixe
        /// </summary>
        public double EffectiveInertiaX { get; set; } = 0;

        /// <summary>
        /// 上翼缘毛截面模量
        /// </summary>
        public double SectionModulusXUpper { get; set; } = 0;

        /// <summary>
        /// 上翼缘有效截面模量Wxe
        /// </summary>
        public double EffectiveSectionModulusXUpper { get; set; } = 0;

        /// <summary>
        /// 下翼缘毛截面模量Wx
        /// </summary>
        public double Wx_down { get; set; } = 0;

        /// <summary>
        /// 下翼缘有效截面模量Wxe
        /// </summary>
        public double Wxe_down { get; set; } = 0;

        public double EffectiveOffset { get; set; } = 0;

        /// <summary>
        /// 对x轴的稳定系数
        /// </summary>
        public double PhiX { get; set; } = 0;

        /// <summary>
        /// 计算系数
        /// </summary>
        public double BetaMX { get; set; } = 0;

        public double EffectiveAxialForce { get; set; } = 0;
        /// <summary>
        /// 对y轴的稳定系数
        /// </summary>
        public double PhiY { get; set; } = 0;

        /// <summary>
        /// 稳定系数φb
        /// </summary>
        public double PhiB { get; set; } = 0;

        /// <summary>
        /// 计算系数βtx
        /// </summary>
        public double BetaTX { get; set; } = 0;

        public double Eta { get; set; } = 0;

        public bool IsS5 { get; set; } = true;


        #endregion


        #region 方法

        public void Operating()
        {
            Compute();
            ToModelSpace(Entities);
        }

        /// <summary>
        /// Section properties, stresses at the web edges, width-to-thickness ratios and their
        /// classes by GB 50017 table 3.5.1 for the first shape flag set (H, box, then circular
        /// tube D_C × T_C), then the section, its two axes and the arrows into Entities.
        /// N is in kN, Mx in kN·m, lengths in mm.
        /// </summary>
        private void Compute()
        {
            double depth, web;
            double[] f, w;
            if (IsHSection)
            {
                Epsilon_k = new Steel(Material, Math.Max(Tf_H, Tw_H)).Epsilon_k;
                depth = Height_H; web = Height_H - 2 * Tf_H - 2 * R_H; FlangeWidth = Width_H;
                Area = 2 * Width_H * Tf_H + (Height_H - 2 * Tf_H) * Tw_H + (4 - Math.PI) * R_H * R_H;
                InertiaX = (Width_H * Math.Pow(Height_H, 3) - (Width_H - Tw_H) * Math.Pow(Height_H - 2 * Tf_H, 3)) / 12;
                CompressiveFlangeRatio = (Width_H - Tw_H - 2 * R_H) / 2 / Tf_H;
                YieldRatioC = web / Tw_H;
                f = new[] { 9, 11, 13, 15, 20.0 };
            }
            else if (IsBoxSection)
            {
                Epsilon_k = new Steel(Material, Math.Max(Tf_B, Tw_B)).Epsilon_k;
                depth = Height_B; web = Height_B - 2 * Tf_B; FlangeWidth = Width_B;
                Area = 2 * Width_B * Tf_B + 2 * web * Tw_B;
                InertiaX = (Width_B * Math.Pow(Height_B, 3) - (Width_B - 2 * Tw_B) * Math.Pow(web, 3)) / 12;
                CompressiveFlangeRatio = (Width_B - 2 * Tw_B) / Tf_B;
                YieldRatioC = web / Tw_B;
                f = IsColumn ? new[] { 30, 35, 40, 45.0 } : new[] { 25, 32, 37, 42.0 };
            }
            else
            {
                Epsilon_k = new Steel(Material, T_C).Epsilon_k;
                depth = web = D_C; FlangeWidth = D_C;
                Area = Math.PI / 4 * (D_C * D_C - Math.Pow(D_C - 2 * T_C, 2));
                InertiaX = Math.PI / 64 * (Math.Pow(D_C, 4) - Math.Pow(D_C - 2 * T_C, 4));
                CompressiveFlangeRatio = D_C / T_C;
                YieldRatioC = 0;
                f = new[] { 50 * Epsilon_k, 70 * Epsilon_k, 90 * Epsilon_k, 100 * Epsilon_k };
            }
            PerKilogram = Area * 7.85e-3;
            SectionModulusXUpper = Wx_down = InertiaX / (depth / 2);
            SigmaMax = AxialForce * 1e3 / Area + MomentX * 1e6 * (web / 2) / InertiaX;
            SigmaMin = AxialForce * 1e3 / Area - MomentX * 1e6 * (web / 2) / InertiaX;
            Alpha0 = SigmaMax == 0 ? 0 : (SigmaMax - SigmaMin) / SigmaMax;
            // Tube limits take εk², the others εk; the H flange's S5 limit (20) takes none.
            for (int i = 0; i < 4; i++) f[i] *= Epsilon_k;
            var a = Alpha0;
            w = IsColumn ? new[] { (33 + 13 * Math.Pow(a, 1.3)) * Epsilon_k, (38 + 13 * Math.Pow(a, 1.39)) * Epsilon_k, (40 + 18 * Math.Pow(a, 1.5)) * Epsilon_k, (45 + 25 * Math.Pow(a, 1.66)) * Epsilon_k, 250 }
                : new[] { 65 * Epsilon_k, 72 * Epsilon_k, 93 * Epsilon_k, 124 * Epsilon_k, 250 };
            IsS5 = f.Length == 5;
            FlangeSlenderness1 = f[0]; FlangeSlenderness2 = f[1]; FlangeSlenderness3 = f[2]; FlangeSlenderness4 = f[3]; FlangeSlenderness5 = IsS5 ? f[4] : 0;
            FS = IsS5 ? ComputeCapacityFiveParams(CompressiveFlangeRatio, f[0], f[1], f[2], f[3], f[4]) : ComputeCapacityFourParams(CompressiveFlangeRatio, f[0], f[1], f[2], f[3]);
            YieldStrength1 = w[0]; YieldStrength2 = w[1]; YieldStrength3 = w[2]; YieldStrength4 = w[3]; YieldStrength5 = w[4];
            YS = IsHSection || IsBoxSection ? ComputeCapacityFiveParams(YieldRatioC, w[0], w[1], w[2], w[3], w[4]) : 0;

            Entities.Clear();
            if (IsHSection) { DrawHSection(); } else if (IsBoxSection) { Box(); } else { Circle(); }
            var axis = new Point3d(FlangeWidth, depth / 2, 0);
            Entities.AddRange(IsS5 ? AxisInCAD5("b/t", f[0], f[1], f[2], f[3], f[4], axis) : AxisInCAD4(IsBoxSection ? "b0/t" : "D/t", f[0], f[1], f[2], f[3], axis));
            Entities.AddRange(ArrowTextInCAD(CompressiveFlangeRatio.ToString("0.##"), axis + new Vector3d((FS == 0 ? 5.5 : FS - 0.5) * AxisStep, 0, 0)));
            if (!IsHSection && !IsBoxSection) return;
            axis += new Vector3d(0, -4 * AxisStep, 0);
            Entities.AddRange(AxisInCAD5("h0/tw", w[0], w[1], w[2], w[3], w[4], axis));
            Entities.AddRange(ArrowTextInCAD(YieldRatioC.ToString("0.##"), axis + new Vector3d((YS == 0 ? 5.5 : YS - 0.5) * AxisStep, 0, 0)));
        }

        /// <summary>
        /// The five-parameter and four-parameter overloads take the same leading arguments. The
        /// only difference is that the four-parameter form has no S5.
        /// </summary>
        public int ComputeCapacityFiveParams(double CS, double S1, double S2, double S3, double S4, double S5)
        {
            // Past S5 the section is outside the table: 0.
            return CS <= S1 ? 1 : CS <= S2 ? 2 : CS <= S3 ? 3 : CS <= S4 ? 4 : CS <= S5 ? 5 : 0;
        }

        public int ComputeCapacityFourParams(double CS, double S1, double S2, double S3, double S4)
        {
            // With no S5 limit, anything past S4 is S5.
            return CS <= S1 ? 1 : CS <= S2 ? 2 : CS <= S3 ? 3 : CS <= S4 ? 4 : 5;
        }



        #endregion


        #region 文本
        /// <summary>
        /// 引线标注出文字
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Position"></param>
        /// <returns></returns>
        public List<Entity> ArrowTextInCAD(string Text, Point3d Position)
        {
            // A solid arrow head pointing down at Position, its shaft, and the text above it.
            var arrow = new Polyline();
            arrow.AddVertexAt(0, new Point2d(Position.X, Position.Y + AxisStep), 0, 0, 0);
            arrow.AddVertexAt(1, new Point2d(Position.X, Position.Y + AxisStep / 3), 0, AxisStep / 6, 0);
            arrow.AddVertexAt(2, new Point2d(Position.X, Position.Y), 0, 0, 0);
            var text = new DBText { TextString = Text, Height = AxisStep / 4, Position = new Point3d(Position.X, Position.Y + AxisStep * 1.1, 0) };
            return new List<Entity> { arrow, text };
        }

        /// <summary>
        /// Length of one class segment on the axes, and the arrow length.
        /// </summary>
        private const double AxisStep = 20;

        /// <summary>
        /// AxisInCAD5 and AxisInCAD4 follow the same five/four split. Each also takes a name and a
        /// Point3d that positions the output in the drawing.
        /// </summary>
        public List<Entity> AxisInCAD5(string Name, double S1, double S2, double S3, double S4, double S5, Point3d Position)
        {
            var list = AxisInCAD4(Name, S1, S2, S3, S4, Position);
            list.Add(new Line(Position + new Vector3d(5 * AxisStep, -AxisStep / 5, 0), Position + new Vector3d(5 * AxisStep, AxisStep / 5, 0)));
            list.Add(new DBText { TextString = S5.ToString("0.#"), Height = AxisStep / 5, Position = Position + new Vector3d(5 * AxisStep, -AxisStep / 2, 0) });
            ((Line)list[0]).EndPoint = Position + new Vector3d(6 * AxisStep, 0, 0);
            return list;
        }

        /// <summary>
        /// A ratio axis from Position to the right: S1 to S5 each take one segment, the limits
        /// stand under their ticks and the name on the left.
        /// </summary>
        public List<Entity> AxisInCAD4(string Name, double S1, double S2, double S3, double S4, Point3d Position)
        {
            var list = new List<Entity> { new Line(Position, Position + new Vector3d(5 * AxisStep, 0, 0)) };
            list.Add(new DBText { TextString = Name, Height = AxisStep / 4, Position = Position + new Vector3d(-AxisStep, 0, 0) });
            var limits = new[] { S1, S2, S3, S4 };
            for (int i = 0; i < 5; i++)
            {
                list.Add(new DBText { TextString = "S" + (i + 1), Height = AxisStep / 5, Position = Position + new Vector3d((i + 0.3) * AxisStep, AxisStep / 5, 0) });
                if (i == 4) break;
                list.Add(new Line(Position + new Vector3d((i + 1) * AxisStep, -AxisStep / 5, 0), Position + new Vector3d((i + 1) * AxisStep, AxisStep / 5, 0)));
                list.Add(new DBText { TextString = limits[i].ToString("0.#"), Height = AxisStep / 5, Position = Position + new Vector3d((i + 1) * AxisStep, -AxisStep / 2, 0) });
            }
            return list;
        }
        #endregion

        #region 截面图
        /// <summary>
        /// XmlIgnore keeps these entities out of XML output, so a saved model contains only its
        /// data properties. On deserialization the field initializer still runs, so the list starts
        /// empty rather than null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Entity> Entities = new List<Entity>();

        public void DrawHSection()
        {
            Entities.Add(ProfileOutline.H(Height_H, Width_H, Width_H, Tw_H, Tf_H, Tf_H, R_H, 0));
        }

        public void Box()
        {
            Entities.AddRange(ProfileOutline.Box(Height_B, Width_B, Tw_B, Tf_B));
        }

        public void Circle()
        {
            Entities.Add(new Autodesk.AutoCAD.DatabaseServices.Circle(new Point3d(0, D_C / 2, 0), Vector3d.ZAxis, D_C / 2));
            Entities.Add(new Autodesk.AutoCAD.DatabaseServices.Circle(new Point3d(0, D_C / 2, 0), Vector3d.ZAxis, D_C / 2 - T_C));
        }

        /// <summary>
        /// 截面与标题图
        /// </summary>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        public void Drawing(double dpiX, double dpiY)
        {
            Compute();
            // Section and axes at one screen millimetre to each 4 mm.
            var scale = Matrix3d.Scaling(dpiX / 25.4 / 4, Point3d.Origin);
            Entities.ForEach(e => e.TransformBy(scale));
            Drawing(Entities);
        }


        public void WordOut()
        {
            Compute();
            WriteWord("SectionClassification.docx");
        }
        #endregion

    }
}
