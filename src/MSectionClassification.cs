/*
 * Holds the inputs and results of a steel section check in one object: load values, material data
 * and per-shape dimensions for H, box and C sections, followed by section properties and stability
 * factors. It also holds a list of AutoCAD entities for the section drawing. Nearly every member
 * is a plain auto-property, so callers set inputs and read results directly in any order. Which
 * dimension group applies is chosen only by the shape flags, and nothing in the class checks them
 * against each other. Only the entity list is left out of XML serialization.
 */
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

        }

        /// <summary>
        /// The five-parameter and four-parameter overloads take the same leading arguments. The
        /// only difference is that the four-parameter form has no S5.
        /// </summary>
        public int ComputeCapacityFiveParams(double CS, double S1, double S2, double S3, double S4, double S5)
        {
            return 0;
        }

        public int ComputeCapacityFourParams(double CS, double S1, double S2, double S3, double S4)
        {
            return 0;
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
            return null;
        }

        /// <summary>
        /// AxisInCAD5 and AxisInCAD4 follow the same five/four split. Each also takes a name and a
        /// Point3d that positions the output in the drawing.
        /// </summary>
        public List<Entity> AxisInCAD5(string Name, double S1, double S2, double S3, double S4, double S5, Point3d Position)
        {
            return null;
        }

        public List<Entity> AxisInCAD4(string Name, double S1, double S2, double S3, double S4, Point3d Position)
        {
            return null;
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
        }

        public void Box()
        {
        }

        public void Circle()
        {
        }

        /// <summary>
        /// 截面与标题图
        /// </summary>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        public void Drawing(double dpiX, double dpiY)
        {
        }


        public void WordOut()
        {

        }
        #endregion

    }
}
