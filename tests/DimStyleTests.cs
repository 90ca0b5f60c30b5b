/*
 * Tests that the dimension-style, layer and text-style helpers change the active drawing's
 * database. Each test opens a new drawing through Drawing.New and reads the records back inside a
 * transaction. One test builds a scaled dimension style and checks that it becomes current. The
 * other checks that the layer setters return false for a missing layer or an unloaded linetype,
 * and that text style properties are written.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace obsaNex.Tests
{
    public class DimStyleTests
    {
        [Fact]
        public void SetDimStyleAddsTheScaledStyleAndMakesItCurrent()
        {
            var db = Drawing.New();
            // SetDimStyle runs first and AddStyle(3) follows. The style read from ids[1] must be
            // named obsaNex, have Dimscale 3, be the current db.Dimstyle, and use a text style
            // whose XScale is 0.7.
            new MBoltGroup { DimScale = 2, DwgScale = 10 }.SetDimStyle();
            var ids = DimStyles.AddStyle(3);
            using (db.TransactionManager.StartTransaction())
            {
                var style = (DimStyleTableRecord)ids[1].GetObject(OpenMode.ForRead);
                Assert.Equal("obsaNex", style.Name);
                Assert.Equal(3, style.Dimscale);
                Assert.Equal(db.Dimstyle, style.ObjectId);
                Assert.Equal(0.7, ((TextStyleTableRecord)style.Dimtxsty.GetObject(OpenMode.ForRead)).XScale);
            }
        }

        [Fact]
        public void LayerAndTextStyleSetters()
        {
            var db = Drawing.New();
            // The result is false for a layer name that is not in the table and true for layer
            // "0". The colour index is then read back from that layer.
            Assert.False(db.SetLayerColor("none", 1));
            Assert.True(db.SetLayerColor("0", 1));
            using (db.TransactionManager.StartTransaction())
                Assert.Equal(1, ((LayerTableRecord)((LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead))["0"].GetObject(OpenMode.ForRead)).Color.ColorIndex);
            // Setting a linetype fails until it is loaded. Loading DASHED twice must not throw,
            // and the set after it succeeds.
            Assert.False(db.SetLayerLinetype("0", "DASHED"));
            db.LoadLinetype("DASHED");
            db.LoadLinetype("DASHED");
            Assert.True(db.SetLayerLinetype("0", "DASHED"));

            using (db.TransactionManager.StartTransaction())
            {
                // The call is made inside the open transaction. These arguments must give FlagBits
                // 4, PaperOrientation true and TextSize 5.
                db.Textstyle.SetTextStyleProp(5, 0.8, 0.2, true, true, false, AnnotativeStates.True, true);
                var text = (TextStyleTableRecord)db.Textstyle.GetObject(OpenMode.ForRead);
                Assert.Equal(4, text.FlagBits);
                Assert.True(text.PaperOrientation);
                Assert.Equal(5, text.TextSize);
            }
        }
    }
}
