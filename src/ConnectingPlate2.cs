/*
 * Builds the second connecting plate as a six-sided outline from five sizes and optionally adds
 * three linear dimensions. Everything is returned as new entities for the caller to place. An
 * inner vertical edge at X1 − X3 steps down from the top to height X4, and a slope then runs to
 * the left edge at height X5. Offsets and text height scale with DwgScale. PropertyChanged.Fody
 * makes the sizes raise PropertyChanged through OnPropertyChanged.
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
    //Connecting Plate 2
    [AddINotifyPropertyChangedInterface]
    public class ConnectingPlate2 : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public double X1 { get; set; }
        public double X2 { get; set; }
        public double X3 { get; set; }
        public double X4 { get; set; }
        public double X5 { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Entity> GetPolyline(bool HasDim, ObjectId eStr_X, double DimScale, double DwgScale)
        {
            // Collects the outline first and the dimensions after it. None are added to a database
            // here.
            List<Entity> Entities = new List<Entity>();
            //PolyLine
            Polyline pline = new Polyline();
            {
                // Taking X1 = 300, X2 = 200, X3 = 100, X4 = 120 and X5 = 40, the corners run
                // counter-clockwise as (0,0), (300,0), (300,200), (200,200), (200,120) and (0,40).
                Point3d P1 = new Point3d(0, 0, 0);
                Point3d P2 = new Point3d(X1, 0, 0);
                Point3d P3 = new Point3d(X1, X2, 0);
                Point3d P4 = new Point3d(X1 - X3, X2, 0);
                Point3d P5 = new Point3d(X1 - X3, X4, 0);
                Point3d P6 = new Point3d(0, X5, 0);

                pline.AddVertexAt(0, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.AddVertexAt(1, new Point2d(P2.X, P2.Y), 0, 0, 0);
                pline.AddVertexAt(2, new Point2d(P3.X, P3.Y), 0, 0, 0);
                pline.AddVertexAt(3, new Point2d(P4.X, P4.Y), 0, 0, 0);
                pline.AddVertexAt(4, new Point2d(P5.X, P5.Y), 0, 0, 0);
                pline.AddVertexAt(5, new Point2d(P6.X, P6.Y), 0, 0, 0);
                // Closing back to P1 as vertex 6 completes the outline.
                pline.AddVertexAt(6, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.LayerId = Common.GetLayer("eSteel", System.Drawing.Color.Red).Id;
                Entities.Add(pline);
            }
            if (HasDim)
            {
                //Set Dim Style
                eDbHelper.SetDimStyle("Standard", DimScale);

                Action<Dimension> ApplyDimScale = dim =>
                {
                    // Each dimension gets the same DimScale that was passed to the Standard style
                    // just above.
                    dim.Dimscale = DimScale;
                };
                Action<Dimension> ApplyDwgScale = dim =>
                {
                    // Text height is 15 × DwgScale, so 45 at a scale of 3. The text colour is
                    // pinned to index 1 rather than taken from the layer.
                    dim.Dimtxt = 15 * DwgScale;
                    dim.Dimclrt = Color.FromColorIndex(ColorMethod.ByAci, 1);
                };

                // Measures X1 along the base, with the line centred 100 × DwgScale below.
                Dimension eStr_Dim1 = new RotatedDimension()
                {
                    Rotation = 0,
                    XLine1Point = new Point3d(0, 0, 0),
                    XLine2Point = new Point3d(X1, 0, 0),
                    DimLinePoint = new Point3d(X1 / 2.0, -100 * DwgScale, 0)
                };
                // Turned a quarter circle, this measures X2 up the right edge, with the line set
                // 100 × DwgScale to the right.
                Dimension eStr_Dim2 = new RotatedDimension()
                {
                    Rotation = 1 / 2.0 * Math.PI,
                    XLine1Point = new Point3d(X1, 0, 0),
                    XLine2Point = new Point3d(X1, X2, 0),
                    DimLinePoint = new Point3d(X1 + 100 * DwgScale, X2 / 2.0, 0)
                };
                // Its ends are the top and the foot of the inner vertical edge at X1 − X3, which
                // are (200,120) and (200,0) in the example above. The line point is at (200,60).
                Dimension eStr_Dim3 = new RotatedDimension()
                {
                    Rotation = 1 / 2.0 * Math.PI,
                    XLine1Point = new Point3d(X1 - X3, X4, 0),
                    XLine2Point = new Point3d(X1 - X3, 0, 0),
                    DimLinePoint = new Point3d(X1 - X3, X4 / 2.0, 0)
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
            // The local copy guards against the event becoming null between the check and the
            // invocation when handlers are removed on another thread.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            
            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }
    }
}
