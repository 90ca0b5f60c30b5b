/*
 * Holds one bolt's settings (diameter, two view flags, angle, distance and two lengths) together
 * with the drawing entities built for it. Drawing replaces Entities with the Entity list that
 * UI.PART.GetEntities returns for the 消隐层 member and the given DPI. When IsTopView is set, it then
 * rotates every entity using the top view's Value and the first grip that the side view returns
 * for the top view's Source. The constructor creates the Entities list that Drawing first clears.
 * Entities is excluded from XML serialization.
 */
namespace obsaNex
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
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
    /// 主节点锚栓
    /// </summary>
    public class MHighBolt : BaseModel
    {
        #region 属性 Property

        int _diameter;
        /// <summary>
        /// 直径
        /// </summary>
        public int Diameter
        {
            get { return _diameter; }
            // Negative input is clamped, so -12 is stored as 0 and 16 is stored as 16.
            set { _diameter = Math.Max(0, value); }
        }

        bool _IsFrontView;
        /// <summary>
        /// 对齐板件方式
        /// </summary>
        public bool IsFrontView
        {
            get { return _IsFrontView; }
            set { _IsFrontView = value; }
        }

        /// <summary>
        /// This flag and IsFrontView are independent, and both may be true at once; Drawing reads
        /// only this one.
        /// </summary>
        bool _IsTopView;
        /// <summary>
        /// 对齐板件方式
        /// </summary>
        public bool IsTopView
        {
            get { return _IsTopView; }
            set { _IsTopView = value; }
        }

        double _Angle;
        /// <summary>
        /// 旋转角度
        /// </summary>
        public double Angle { get => _Angle; set => _Angle = value; }

        double _Distance;
        /// <summary>
        /// 与柱中距离
        /// </summary>
        public double Distance { get => _Distance; set => _Distance = value; }

        double _InitialLength;
        /// <summary>
        /// 螺杆长度
        /// </summary>
        public double InitialLength { get => _InitialLength; set => _InitialLength = value; }

        double _Len;
        /// <summary>
        /// 钉末伸出螺母长度
        /// </summary>
        public double Len { get => _Len; set => _Len = value; }

        /// <summary>
        /// 图元
        /// </summary>
        [XmlIgnore]
        public List<Entity> Entities;

        /// <summary>
        /// 消隐层
        /// </summary>
        public string 消隐层 { get; set; } = "消隐层";

        /// <summary>
        /// 零件
        /// </summary>
        [XmlIgnore]
        public HighBoltUI UI;

        #endregion

        #region 方法 Method

        /// <summary>
        /// 操作
        /// </summary>
        public void Operating()
        {
            // 25.4 dpi is one unit per millimetre, the drawing's own units.
            Drawing(25.4, 25.4);
            ToModelSpace(Entities);
        }

        /// <summary>
        /// 建模
        /// </summary>
        /// <param name="dpiX">DPI X</param>
        /// <param name="dpiY">DPI Y</param>
        public void Drawing(double dpiX, double dpiY)
        {
            Entities.Clear();
            Entities.ForEach(x => x.Transparent(true).ColorIndex(9).Dispose());
            Entities.Clear();
            Entities.ForEach(x => x.Transparent(false).ColorIndex(1));


            // The DPI values are passed straight through, so the entities returned depend on the
            // caller's screen scale.
            // This swaps the list reference rather than filling the old list, so a reference taken
            // to Entities before this call still points at the earlier list.
            Entities = this.UI.PART.GetEntities(this.消隐层, dpiX, dpiY).Entity;

            if (IsTopView == true)
            {
                var topView = this.UI.PART.TopView;
                // If GetGRIPS returns nothing, FirstOrDefault yields the default value, and that
                // value is then used for every rotation.
                var basePoint = this.UI.PART.SideView.GetGRIPS(topView.Source, 1).FirstOrDefault();

                // Every entity in the new list is rotated with the same value and point, so the
                // bolt turns as one unit.
                foreach (var item in Entities)
                {
                    item.Rotate(1, topView.Value, basePoint);
                }
            }
        }

        void DisposeEntity(Entity entity) => entity.Dispose();


        #endregion

        #region 构造 Constructor

        /// <summary>
        /// 构造
        /// </summary>
        public MHighBolt()
        {
            XmlIgnore = true;

            // Drawing calls Clear on this list before anything else, so without this line the
            // first call on a new instance would throw NullReferenceException.
            Entities = new List<Entity>();
            UI = new HighBoltUI(this);
        }

        #endregion
    }
}
