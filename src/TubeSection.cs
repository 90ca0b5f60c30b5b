/*
 * Holds four coordinate values and a read-only name for one profile, with each coordinate setter
 * raising PropertyChanged through Fody.
 */
using System.Collections.Generic;
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    /// <summary>
    /// Class for storing data about Tubes
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class TubeSection
    {
        public double Coordinate1 { get; set; }
        public double Coordinate2 { get; set; }
        public double Coordinate3 { get; set; }
        public double Coordinate4 { get; set; }
        public string Name { get; }

        #region Methods
        /// <summary>
        /// Unlike the other section types, this outline method is typed as a list of polylines
        /// rather than a single one. Coordinates 1 to 4: height, width, web thickness, flange thickness.
        /// </summary>
        public List<Polyline> GetPolyline() { return ProfileOutline.Box(Coordinate1, Coordinate2, Coordinate3, Coordinate4); }
        #endregion
    }
}
