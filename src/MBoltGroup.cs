/*
 * Holds the inputs and results for one steel connection bolt group as public read/write
 * properties, which lets XmlSerializer save and reload the group. The Entities list of CAD drawing
 * objects carries XmlIgnore, so it is never written to XML and must be rebuilt after loading.
 * Rectangular layouts use the row, column and edge-distance values, and circular layouts use the
 * radius, count and edge values.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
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
        public void Operating() { }
        public void Drawing(double dpiX, double dpiY) { }       // 绘制
        public void WordOut() { }
        #endregion
    }
}
