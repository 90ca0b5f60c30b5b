/*
 * Groups static helpers that set up drawing styles in an AutoCAD database. Two AddStyle overloads
 * build dimension styles from a dimension scale, with or without a drawing scale. Other helpers
 * set a layer's colour index or line type and load a named line type. One more takes a text
 * style's size, width factor, obliquing angle, orientation flags and annotative state. The
 * Database and ObjectId helpers are extension methods, so callers write calls such as
 * db.SetLayerColor(name, index). DimArrowBlock supplies the arrowhead block names that a dimension
 * style can refer to.
 */
using Autodesk.AutoCAD.DatabaseServices ;
using Autodesk.AutoCAD.Geometry ;
using Autodesk.AutoCAD.Runtime ;
using System ;
using System.Runtime.CompilerServices ;

using Exception = System.Exception ;

namespace obsaNex
{
    public static class DimStyles
    {
        /// <summary>
        /// The two AddStyle overloads differ only in whether a drawing scale is passed along with
        /// the dimension scale, and both hand an ObjectIdCollection back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public static ObjectIdCollection AddStyle(double DimScale) { return AddStyle(DimScale, 1); }
        /// <summary>
        /// Adds or updates, in the active drawing, the text style "obsaNex" and the dimension style
        /// "obsaNex" scaled by DimScale × DwgScale, makes the dimension style current and returns
        /// both ids, text style first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public static ObjectIdCollection AddStyle(double DimScale, double DwgScale)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            var ids = new ObjectIdCollection();
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var tt = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite);
                var text = new TextStyleTableRecord { Name = "obsaNex" };
                if (!tt.Has(text.Name)) { tt.Add(text); tr.AddNewlyCreatedDBObject(text, true); }
                ids.Add(tt[text.Name]);
                var dt = (DimStyleTable)tr.GetObject(db.DimStyleTableId, OpenMode.ForWrite);
                var style = new DimStyleTableRecord { Name = "obsaNex" };
                if (!dt.Has(style.Name)) { dt.Add(style); tr.AddNewlyCreatedDBObject(style, true); }
                style = (DimStyleTableRecord)tr.GetObject(dt[style.Name], OpenMode.ForWrite);
                style.Dimscale = DimScale * DwgScale;
                style.Dimtxsty = ids[0];
                style.DimblkName = DimArrowBlock.ClosedFilled;
                db.Dimstyle = style.ObjectId;
                ids.Add(style.ObjectId);
                ids[0].SetTextStyleProp(0, 0.7, 0, false, false, false, AnnotativeStates.False, false);
                tr.Commit();
            }
            return ids;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public static bool SetLayerColor(this Database db, string layerName, short colorIndex)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                if (!layers.Has(layerName)) return false;
                ((LayerTableRecord)tr.GetObject(layers[layerName], OpenMode.ForWrite)).Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, colorIndex);
                tr.Commit();
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public static bool SetLayerLinetype(this Database db, string layerName, string linetype)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                var linetypes = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                if (!layers.Has(layerName) || !linetypes.Has(linetype)) return false;
                ((LayerTableRecord)tr.GetObject(layers[layerName], OpenMode.ForWrite)).LinetypeObjectId = linetypes[linetype];
                tr.Commit();
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public static void LoadLinetype(this Database db, string lineName)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                if (!((LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead)).Has(lineName)) { db.LoadLineTypeFile(lineName, "acadiso.lin"); }
                tr.Commit();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public static void SetTextStyleProp(this ObjectId styleId, double textSize, double xscale, double obliquingAngle, bool isVertical, bool upsideDown, bool backwards, AnnotativeStates annotative, bool paperOrientation)
        {
            var style = (TextStyleTableRecord)styleId.GetObject(OpenMode.ForWrite);
            style.TextSize = textSize;
            style.XScale = xscale;
            style.ObliquingAngle = obliquingAngle;
            style.IsVertical = isVertical;
            // Flag bit 2 mirrors the text backwards, bit 4 turns it upside down.
            style.FlagBits = (byte)((backwards ? 2 : 0) | (upsideDown ? 4 : 0));
            style.Annotative = annotative;
            style.SetPaperOrientation(paperOrientation);
        }

        /// <summary>
        /// A struct used only to hold static names, with no instance fields, so creating one
        /// carries no data and callers read the fields through the type itself.
        /// </summary>
        public struct DimArrowBlock
        {
            /// <summary>
            /// Runs once, before the first read of any field, so every name is set by the time it
            /// is used.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static DimArrowBlock() { ClosedFilled = ""; Dot = "_DOT"; DotSmall = "_DOTSMALL"; DotBlank = "_DOTBLANK"; Origin = "_ORIGIN"; Origin2 = "_ORIGIN2"; Open = "_OPEN"; RightAngle = "_OPEN90"; Angle30 = "_OPEN30"; Closed = "_CLOSED"; DotSmallBlank = "_SMALL"; None = "_NONE"; Oblique = "_OBLIQUE"; BoxFilled = "_BOXFILLED"; Box = "_BOXBLANK"; ClosedBlank = "_CLOSEDBLANK"; TriangleFilled = "_CLOSEDFILLED"; Triangle = "_DATUMBLANK"; Integral = "_INTEGRAL"; ArchitecturalTick = "_ARCHTICK"; }
            public static readonly string ClosedFilled;

            public static readonly string Dot;

            public static readonly string DotSmall;

            public static readonly string DotBlank;

            public static readonly string Origin;

            public static readonly string Origin2;

            public static readonly string Open;

            public static readonly string RightAngle;

            public static readonly string Angle30;

            public static readonly string Closed;

            public static readonly string DotSmallBlank;

            public static readonly string None;

            public static readonly string Oblique;

            public static readonly string BoxFilled;

            public static readonly string Box;

            public static readonly string ClosedBlank;

            public static readonly string TriangleFilled;

            public static readonly string Triangle;

            public static readonly string Integral;

            public static readonly string ArchitecturalTick;
        }
    }
}
