/*
 * Stores four numeric dimensions and a name for one profile, adding a separate breadth that
 * LSection lacks. The Fody attribute makes every setter raise PropertyChanged, so bound views see
 * each edit.
 */
using System.Collections.Generic;
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class L2Section
    {
        #region Properties
        public double Height { get; set; } // Height of the L-section
        public double Breadth { get; set; } // Width of the L-section
        public double Thickness { get; set; } // Thickness of the leg
        public double Radius { get; set; } // Root radius
        public string Name { get; set; } // Name of the L-section 
        #endregion

        #region Methods
        public Polyline GetPolyline() { return ProfileOutline.L(Height, Breadth, Thickness, Radius); }
        public static List<L2Section> ImportData() { return ProfileOutline.ReadTable<L2Section>(Properties.Resources.ResourceBytesL2); }
        #endregion
    }
}
