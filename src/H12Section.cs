/*
 * Holds six coordinate values and a read-only name for one profile. Each coordinate setter raises
 * PropertyChanged through the Fody weaver, while Name, lacking a setter, raises none.
 */
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class H12Section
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
        /// Coordinates 1 to 6: height, top and bottom flange widths, web thickness, top and bottom
        /// flange thicknesses.
        /// </summary>
        public Polyline GetPolyline() { return ProfileOutline.H(Coordinate1, Coordinate2, Coordinate3, Coordinate4, Coordinate5, Coordinate6, 0, 0); }
        #endregion
    }
}
