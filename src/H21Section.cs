/*
 * Carries six coordinate values plus a get-only name for one profile, the same shape as
 * H12Section. The attribute makes every coordinate assignment notify listeners; Name has no
 * setter.
 */
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class H21Section
    {
        public double Coordinate1 { get; set; }
        public double Coordinate2 { get; set; }
        public double Coordinate3 { get; set; }
        public double Coordinate4 { get; set; }
        public double Coordinate5 { get; set; }
        public double Coordinate6 { get; set; }
        public string Name { get; }

        #region Methods
        /// <summary>
        /// Coordinates 1 to 6: height, bottom and top flange widths, web thickness, bottom and top
        /// flange thicknesses.
        /// </summary>
        public Polyline GetPolyline() { return ProfileOutline.H(Coordinate1, Coordinate3, Coordinate2, Coordinate4, Coordinate6, Coordinate5, 0, 0); }
        #endregion
    }
}
