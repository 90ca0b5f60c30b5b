/*
 * Keeps one design session's state: the component models sit in public fields that XmlSerializer
 * writes out along with the two tab indices. The verification, update, progress-bar and DPI values
 * are marked XmlIgnore and exist only at runtime. PropertyChanged.Fody adds change notification to
 * the properties, and raises it through OnPropertyChanged.
 */
using obsaNex.Profiles;
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.DatabaseServices;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using System.Runtime.Versioning;
using obsaNex;
using System.Windows.Markup;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;

namespace obsaNex
{
    [AddINotifyPropertyChangedInterface]
    public class MainModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These are public fields, so they are serialized with the model. Fody adds notification
        /// only to properties, so replacing one of these raises no PropertyChanged.
        /// </summary>
        public MSectionClassification MSectionClassification;
        public MEarPlate MEarPlate;
        public MSectionProfile MSectionProfile;
        public MShapedSection MShapedSection;
        public MUserSection MUserSection;
        public MJointPlate MJointPlate;
        public MWeldingHole MWeldingHole;
        public MHighBolt MHighBolt;
        public MAnchorBolt MAnchorBolt;
        public MBoltGroup MBoltGroup;
        public MainModel()
        {
            MSectionClassification = new MSectionClassification();
            MEarPlate = new MEarPlate();
            MSectionProfile = new MSectionProfile();
            MShapedSection = new MShapedSection();
            MUserSection = new MUserSection();
            MJointPlate = new MJointPlate();
            MWeldingHole = new MWeldingHole();
            MHighBolt = new MHighBolt();
            MAnchorBolt = new MAnchorBolt();
            MBoltGroup = new MBoltGroup();
        }
        [XmlIgnore]
        public bool IsVerification { get; set; }
        [XmlIgnore]
        public bool HasNewVersion { get; set; }
        [XmlIgnore]
        public int PBValue { get; set; }
        [XmlIgnore]
        public bool IsPBVisible { get; set; }
        [XmlIgnore]
        public double DPIX { get; set; }
        [XmlIgnore]
        public double DPIY { get; set; }

        /// <summary>
        /// These lack XmlIgnore, so the selected tab and sub-tab are saved and restored with the
        /// rest of the model.
        /// </summary>
        public int TabItemSelect { get; set; }
        public int TabItemSubSelect { get; set; }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fody looks for a method with this signature and routes the notification of each woven
        /// setter through it.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this,
                                    eventArgs);
        }
    }
}
