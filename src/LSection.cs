/*
 * Stores three numeric dimensions and a name for one profile as settable properties; the Fody
 * attribute weaves INotifyPropertyChanged in at build time, so each setter notifies listeners.
 */
using System.Collections.Generic;
using PropertyChanged;
using Autodesk.AutoCAD.DatabaseServices;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class LSection
    {
        #region Properties
        public double Height { get; set; }
        public double Thickness { get; set; }
        public double Radius { get; set; }
        public string Name { get; set; }
        #endregion
        #region Methods
        public Polyline GetPolyline() { return ProfileOutline.L(Height, Height, Thickness, Radius); }
        public static List<LSection> ImportData() { return ProfileOutline.ReadTable<LSection>(Properties.Resources.ResourceBytesL); }
        #endregion
    }
}
