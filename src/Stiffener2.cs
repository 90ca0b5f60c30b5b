/*
 * Builds the second stiffener as a six-sided outline from five sizes, plus three optional linear
 * dimensions, and returns them as new entities for the caller to place. The outline has a step: an
 * inner vertical edge at X1 − X3 drops from the top to height X4. A slope then runs from there to
 * the left edge at height X5. Dimension offsets and text height follow DwgScale, and
 * PropertyChanged.Fody makes the sizes raise PropertyChanged through OnPropertyChanged.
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
    //Stiffener 2
    [AddINotifyPropertyChangedInterface]
    public class Stiffener2 : INotifyPropertyChanged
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
            // The polyline comes first in the list and the dimensions follow it. Nothing here adds
            // them to a database, so the caller must do that.
            List<Entity> Entities = new List<Entity>();
            //PolyLine
            Polyline pline = new Polyline();
            {
                // With X1 = 200, X2 = 300, X3 = 50, X4 = 150 and X5 = 60, the corners run
                // counter-clockwise as (0,0), (200,0), (200,300), (150,300), (150,150) and (0,60).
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
                // Re-adding P1 as vertex 6 is what closes the outline.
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
                    // The same DimScale also goes to the Standard style above, so the style and
                    // each dimension carry the same value.
                    dim.Dimscale = DimScale;
                };
                Action<Dimension> ApplyDwgScale = dim =>
                {
                    // Text is 15 × DwgScale high, which gives 30 at a scale of 2. Its colour is
                    // fixed to index 1 instead of following the layer.
                    dim.Dimtxt = 15 * DwgScale;
                    dim.Dimclrt = Color.FromColorIndex(ColorMethod.ByAci, 1);
                };

                // Measures X1 along the base, with the line centred and offset 100 × DwgScale
                // below.
                Dimension eStr_Dim1 = new RotatedDimension()
                {
                    Rotation = 0,
                    XLine1Point = new Point3d(0, 0, 0),
                    XLine2Point = new Point3d(X1, 0, 0),
                    DimLinePoint = new Point3d(X1 / 2.0, -100 * DwgScale, 0)
                };
                Dimension eStr_Dim2 = new RotatedDimension()
                {
                    Rotation = 1 / 2.0 * Math.PI,
                    XLine1Point = new Point3d(X1, 0, 0),
                    XLine2Point = new Point3d(X1, X2, 0),
                    DimLinePoint = new Point3d(X1 + 100 * DwgScale, X2 / 2.0, 0)
                };
                // Its extension points are the two ends of the inner vertical edge at X1 − X3,
                // from (X1 − X3, X4) down to its foot on the base line. The line point sits at
                // that edge's mid-height.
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
            // Taking a local copy before the null check keeps a concurrent unsubscribe from
            // turning the call into a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            
            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }
    }
}
