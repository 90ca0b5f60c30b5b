using Autodesk.AutoCAD.EditorInput ;
using System ;
using System.Collections.Generic ;
using System.Windows.Media ;
using System.Xml.Serialization ;
using Autodesk.AutoCAD.DatabaseServices ;
using Autodesk.AutoCAD.Geometry ;
using AcColor = Autodesk.AutoCAD.Colors.Color ;
using brushes = System.Windows.Media.Brushes ;
using PathGradientBrush = System.Drawing.Drawing2D.PathGradientBrush ;
using Exception = System.Exception ;
using System.Runtime.CompilerServices ;
using System.ComponentModel ;
using System.CodeDom.Compiler ;
using System.Diagnostics ;

namespace obsaNex
{
    public class BaseModel: INotifyPropertyChanged
    {
        [XmlIgnore]
        public ObjectId eTxt;

        [XmlIgnore]
        public ObjectId eStr_X;

        [XmlIgnore]
        public ObjectId eStrAn_X;

        [XmlIgnore]
        public ImageSource CADImage { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double CADImageWidth { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double CADImageHeight { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double Scale { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double BitmapWidth { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double BitmapHeight { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double DimScale { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public double DwgScale { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public string DwgName { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public string SheetTitle { [MethodImpl(MethodImplOptions.NoInlining)]
get; [MethodImpl(MethodImplOptions.NoInlining)]
set; }

        public bool IsCalculated { [MethodImpl(MethodImplOptions.NoInlining)]
set; [MethodImpl(MethodImplOptions.NoInlining)]
get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
public static void ToModelSpace(List<Entity> entities) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
public BaseModel() { }

        [field: NonSerialized]
[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
[DebuggerNonUserCode]
protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
