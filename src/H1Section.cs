/*
 * Holds four coordinate values and a read-only name for one profile; assigning any coordinate
 * raises PropertyChanged through the woven interface.
 */
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class H1Section
    {
        public double Coordinate1 { get; set; }
        public double Coordinate2 { get; set; }
        public double Coordinate3 { get; set; }
        public double Coordinate4 { get; set; }
        public string Name { get; }

        #region Methods
        /// <summary>
        /// Coordinates 1 to 4: height, flange width, web thickness, flange thickness.
        /// </summary>
        public Polyline GetPolyline() { return ProfileOutline.H(Coordinate1, Coordinate2, Coordinate2, Coordinate3, Coordinate4, Coordinate4, 0, 0); }
        #endregion
    }
}
