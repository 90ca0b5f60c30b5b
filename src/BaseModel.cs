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

        /// <summary>
        /// Runtime flag set by the models that keep drawing state; not saved.
        /// </summary>
        [XmlIgnore]
        public bool XmlIgnore { get; set; }

        /// <summary>
        /// Preview placement set by the panels' drag handle, and zoom steps (2 is actual size).
        /// </summary>
        public double DrawingOffsetX { get; set; }
        public double DrawingOffsetY { get; set; }
        public int MultiView { get; set; } = 2;

        [MethodImpl(MethodImplOptions.NoInlining)]
public static void ToModelSpace(List<Entity> entities)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                var ms = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                foreach (var entity in entities)
                {
                    ms.AppendEntity(entity);
                    tr.AddNewlyCreatedDBObject(entity, true);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Replaces the preview with these entities at the drawing offset and zoom.
        /// </summary>
        public void Drawing(List<Entity> entities)
        {
            GViewOption.Entities.Clear();
            entities.ForEach(AddPreview);
        }

        protected void AddPreview(Entity entity) =>
            GViewOption.Entities.Add(new CadPolyline(entity) { Position = new Point3d(DrawingOffsetX, DrawingOffsetY, 0), Zoom = MultiView / 2.0 });

        public void SetDimScale() => eDbHelper.SetDimStyle("Standard", DimScale);

        public void SetDimStyle() => DimStyles.AddStyle(DimScale, DwgScale);

        /// <summary>
        /// Writes each public value of the model, name and value on one line, into a Word document
        /// under the user path.
        /// </summary>
        protected string WriteWord(string fileName)
        {
            var path = System.IO.Path.Combine(MainStart.UserPath ?? "", fileName);
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var body = new DocumentFormat.OpenXml.Wordprocessing.Body();
                foreach (var p in GetType().GetProperties())
                {
                    var value = p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(BaseModel) ? p.GetValue(this) : null;
                    if (value is string || value is ValueType)
                        body.Append(new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.Wordprocessing.Run(new DocumentFormat.OpenXml.Wordprocessing.Text(p.Name + ": " + value))));
                }
                doc.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(body);
            }
            return path;
        }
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
