/*
 * Builds the first connecting plate as a five-sided outline with a flat top at height X2 + X4. A
 * slope joins that top to the right edge. Three optional linear dimensions are added, and
 * everything is returned as new entities for the caller to place. Dimension offsets and text
 * height follow DwgScale. PropertyChanged.Fody makes the sizes raise PropertyChanged through
 * OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PropertyChanged;


namespace obsaNex
{
    //Connecting Plate 1
    [AddINotifyPropertyChangedInterface]
    public class ConnectingPlate1 : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public double X1 { get; set; }
        public double X2 { get; set; }
        public double X3 { get; set; }
        public double X4 { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Entity> GetPolyline(bool HasDim, ObjectId eStr_X, double DimScale, double DwgScale)
        {
            // The list holds the outline and then any dimensions. None of them are in a database
            // yet.
            List<Entity> Entities = new List<Entity>();
            //PolyLine
            Polyline pline = new Polyline();
            {
                // With X1 = 200, X2 = 150, X3 = 50 and X4 = 50, the corners are (0,0), (200,0),
                // (200,150), (150,200) and (0,200). The slope rises X4 while stepping X3 to the
                // left.
                Point3d P1 = new Point3d(0, 0, 0);
                Point3d P2 = new Point3d(X1, 0, 0);
                Point3d P3 = new Point3d(X1, X2, 0);
                Point3d P4 = new Point3d(X1 - X3, X2 + X4, 0);
                Point3d P5 = new Point3d(0, X2 + X4, 0);

                pline.AddVertexAt(0, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.AddVertexAt(1, new Point2d(P2.X, P2.Y), 0, 0, 0);
                pline.AddVertexAt(2, new Point2d(P3.X, P3.Y), 0, 0, 0);
                pline.AddVertexAt(3, new Point2d(P4.X, P4.Y), 0, 0, 0);
                pline.AddVertexAt(4, new Point2d(P5.X, P5.Y), 0, 0, 0);
                // Ending on P1 again closes the outline along the left edge.
                pline.AddVertexAt(5, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.LayerId = Common.GetLayer("eSteel", System.Drawing.Color.Red).Id;
                Entities.Add(pline);
            }
            if (HasDim)
            {
                //Set Dim Style
                eDbHelper.SetDimStyle("Standard", DimScale);

                Action<Dimension> ApplyDimScale = dim =>
                {
                    // DimScale goes on each dimension as well as on the Standard style set just
                    // before.
                    dim.Dimscale = DimScale;
                };
                Action<Dimension> ApplyDwgScale = dim =>
                {
                    // At DwgScale 1 the text is 15 units high and the offsets below are 100 units.
                    dim.Dimtxt = 15 * DwgScale;
                    dim.Dimclrt = Color.FromColorIndex(ColorMethod.ByAci, 1);
                };

                // Measures X1 along the base, with the dimension line centred and set 100 ×
                // DwgScale below.
                Dimension eStr_Dim1 = new RotatedDimension()
                {
                    Rotation = 0,
                    XLine1Point = new Point3d(0, 0, 0),
                    XLine2Point = new Point3d(X1, 0, 0),
                    DimLinePoint = new Point3d(X1 / 2.0, -100 * DwgScale, 0)
                };
                // A rotation of π/2 gives a vertical dimension of X2 on the right edge, 100 ×
                // DwgScale out to the right.
                Dimension eStr_Dim2 = new RotatedDimension()
                {
                    Rotation = 1 / 2.0 * Math.PI,
                    XLine1Point = new Point3d(X1, 0, 0),
                    XLine2Point = new Point3d(X1, X2, 0),
                    DimLinePoint = new Point3d(X1 + 100 * DwgScale, X2 / 2.0, 0)
                };
                // Anchored at the two ends of the sloped edge, (X1 − X3, X2 + X4) and (X1, X2).
                // Turned along that edge, it reads its length. The line point sits at that edge's
                // midpoint, which is (175, 175) in the example above.
                Dimension eStr_Dim3 = new RotatedDimension()
                {
                    Rotation = Math.Atan2(-X4, X3),
                    XLine1Point = new Point3d(X1 - X3, X2 + X4, 0),
                    XLine2Point = new Point3d(X1, X2, 0),
                    DimLinePoint = new Point3d(X1 - X3 / 2.0, X2 + X4 / 2.0, 0)
                };

                //绘制线性标注组
                foreach (Dimension eStr_Dim in new[] { eStr_Dim1, eStr_Dim2, eStr_Dim3 })
                {
                    ApplyDimScale(eStr_Dim);
                    ApplyDwgScale(eStr_Dim);
                    Entities.Add(eStr_Dim);
                }
            }
            return Entities;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Reading the event into a local first means a handler removed on another thread after
            // the null check cannot cause a null call.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            
            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }
    }
}
