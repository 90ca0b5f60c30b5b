/*
 * Builds the first stiffener as a five-sided outline from three sizes. On request it also adds
 * three linear dimensions, and it returns everything as new entities for the caller to place. The
 * outline and the dimensions share an origin at the lower-left corner. Dimension offsets and text
 * height grow with DwgScale. PropertyChanged.Fody makes the size properties raise PropertyChanged
 * through OnPropertyChanged.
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
    //Stiffener 1
    [AddINotifyPropertyChangedInterface]
    public class Stiffener1 : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public double X1 { get; set; }
        public double X2 { get; set; }
        public double X3 { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Entity> GetPolyline(bool HasDim, ObjectId eStr_X, double DimScale, double DwgScale)
        {
            // Holds the polyline first and any dimensions after it; none of these objects are
            // added to a database here.
            List<Entity> Entities = new List<Entity>();
            //PolyLine
            Polyline pline = new Polyline();
            {
                // Corners run counter-clockwise from the origin. With X1 = 200, X2 = 300 and X3 =
                // 50 they are (0,0), (200,0), (200,300), (150,300) and (0,50).
                Point3d P1 = new Point3d(0, 0, 0);
                Point3d P2 = new Point3d(X1, 0, 0);
                Point3d P3 = new Point3d(X1, X2, 0);
                Point3d P4 = new Point3d(X1 - X3, X2, 0);
                Point3d P5 = new Point3d(0, X3, 0);

                pline.AddVertexAt(0, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.AddVertexAt(1, new Point2d(P2.X, P2.Y), 0, 0, 0);
                pline.AddVertexAt(2, new Point2d(P3.X, P3.Y), 0, 0, 0);
                pline.AddVertexAt(3, new Point2d(P4.X, P4.Y), 0, 0, 0);
                pline.AddVertexAt(4, new Point2d(P5.X, P5.Y), 0, 0, 0);
                // Repeating P1 as the last vertex is what closes the outline back to the origin.
                pline.AddVertexAt(5, new Point2d(P1.X, P1.Y), 0, 0, 0);
                pline.LayerId = Common.GetLayer("eSteel", System.Drawing.Color.Red).Id;
                Entities.Add(pline);
            }
            if (HasDim)
            {
                //Set Dim Style
                eDbHelper.SetDimStyle("Standard", DimScale);

                // Dimscale is set on each dimension as well as on the Standard style just before.
                Action<Dimension> ApplyDimScale = dim =>
                {
                    dim.Dimscale = DimScale;
                };
                Action<Dimension> ApplyDwgScale = dim =>
                {
                    // Text height scales with the drawing, so a DwgScale of 2 gives 30 units.
                    dim.Dimtxt = 15 * DwgScale;
                    dim.Dimclrt = Color.FromColorIndex(ColorMethod.ByAci, 1);
                };

                // Measures X1 along the bottom edge, with the dimension line centred and set 100 ×
                // DwgScale below it.
                Dimension eStr_Dim1 = new RotatedDimension()
                {
                    Rotation = 0,
                    XLine1Point = new Point3d(0, 0, 0),
                    XLine2Point = new Point3d(X1, 0, 0),
                    DimLinePoint = new Point3d(X1 / 2.0, -100 * DwgScale, 0)
                };
                // A quarter-turn rotation makes this a vertical dimension of X2 on the right edge,
                // set 100 × DwgScale to its right.
                Dimension eStr_Dim2 = new RotatedDimension()
                {
                    Rotation = 1 / 2.0 * Math.PI,
                    XLine1Point = new Point3d(X1, 0, 0),
                    XLine2Point = new Point3d(X1, X2, 0),
                    DimLinePoint = new Point3d(X1 + 100 * DwgScale, X2 / 2.0, 0)
                };
                // The −45° direction is parallel to the segment from (0,X3) to (X3,0), so the
                // value is that segment's length, X3·√2 (about 70.71 for X3 = 50). The dimension
                // line passes through the segment's midpoint.
                Dimension eStr_Dim3 = new RotatedDimension()
                {
                    Rotation = -0.25 * Math.PI,
                    XLine1Point = new Point3d(0, X3, 0),
                    XLine2Point = new Point3d(X3, 0, 0),
                    DimLinePoint = new Point3d(X3 / 2.0, X3 / 2.0, 0)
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
            // Copying the event to a local first stops a handler removed on another thread,
            // between the check and the call, from causing a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, eventArgs);
            }
        }
    }
}
