/*
 * Runs xUnit checks on the bolt models by driving them through PreviewsModel, Operating, Drawing
 * or WordOut and reading back what they produced. That output is the first shape on the preview
 * canvas in GViewOption.Entities, the model space of a database from Drawing.New, the force
 * properties, or BoltGroup.docx under MainStart.UserPath. Each Operating test calls Drawing.New
 * first and reads Drawing.ModelSpace of that same database afterwards. MainStart.UserPath is
 * static and is set before each WordOut call.
 */
using System;
using System.Linq;
using Rectangle = System.Windows.Shapes.Rectangle;
using Autodesk.AutoCAD.DatabaseServices;
using DocumentFormat.OpenXml.Packaging;
using Xunit;

namespace obsaNex.Tests
{
    public class BoltTests
    {
        [Fact]
        public void AnchorBoltPreviewGrowsWithDistance()
        {
            // Each call previews a new model and takes the width of the first canvas child, which
            // the cast requires to be a Rectangle.
            double PlateWidth(double distance)
            {
                new MAnchorBolt { Distance = distance, Diameter = 24 }.PreviewsModel();
                return ((Rectangle)((CadCanvas)GViewOption.Entities[0]).Canvas.Children[0]).Width;
            }
            Assert.True(PlateWidth(40) > PlateWidth(20));
        }

        [Fact]
        public void AnchorBoltOperatingDrawsFrontAndTopViews()
        {
            var db = Drawing.New();
            new MAnchorBolt { Diameter = 24, Distance = 100, Angle = 60, BaseLength = 500, Len = 150, IsFrontView = true, IsTopView = true }.Operating();
            var drawn = Drawing.ModelSpace(db);
            var bolt = drawn.OfType<Polyline>().Single();
            // With Distance 100 and Diameter 24, the first vertex sits at half the distance less
            // the radius, 50 − 12 = 38. The next vertex lies BaseLength 500 below.
            Assert.Equal(50 - 12, bolt.GetPoint2dAt(0).X, 6);
            Assert.Equal(-500, bolt.GetPoint2dAt(1).Y, 6);
            // The plan lies under the elevation, at the same x.
            var plan = drawn.OfType<Circle>().Single();
            Assert.Equal(50, plan.Center.X, 6);
            Assert.True(plan.Center.Y + plan.Radius < -500);
            Assert.Equal(12, plan.Radius, 6);
        }

        static MBoltGroup Group() => new MBoltGroup
        {
            IsPolarArray = false, Diameter = 20, InitialDistance = 22, NumRows = 3, DisRow = 80, NumColumns = 2, DisColumn = 100,
            DisRowEdgeU = 50, DisRowEdgeD = 50, DisColumnEdgeL = 40, DisColumnEdgeR = 40,
            ShearY = 60, NormalZ = 120, MomentX = 16, Load = 155, FrictionCoefficient = 0.45,
        };

        [Fact]
        public void BoltGroupOperatingDrawsPlateHolesAndDimensions()
        {
            var db = Drawing.New();
            var group = Group();
            group.Operating();
            var drawn = Drawing.ModelSpace(db);
            Assert.Equal(6, drawn.OfType<Circle>().Count());
            var plate = drawn.OfType<Polyline>().Single();
            // Two columns 100 apart plus edges of 40 + 40 give 180 wide. Three rows 80 apart plus
            // edges of 50 + 50 give 260 high.
            Assert.Equal(180 * 260, plate.Area, 6);
            Assert.Equal(new[] { 40, 100, 40.0 }, drawn.OfType<RotatedDimension>().Where(d => d.Rotation == 0).Select(d => d.Measurement).ToArray());
            // Six bolts; moment 16 kN·m over Σy² = 4 × 80², at y = 80 mm.
            Assert.Equal(10, group.ShearForceBolt, 6);
            // The 20 is NormalZ 120 shared over the six bolts.
            Assert.Equal(20 + 16000.0 * 80 / (4 * 6400), group.TensileForceBolt, 6);
            // The expected value is 0.9 × 0.45 × 155 = 62.775.
            Assert.Equal(0.9 * 0.45 * 155, group.ShearForce, 6);

            // Discard after a preview still erases what Operating drew, dimensions included.
            group.PreviewsModel();
            group.WeldingHole();
            Assert.Empty(Drawing.ModelSpace(db));
        }

        [Fact]
        public void BoltGroupRingAndNoBolts()
        {
            var ring = new MBoltGroup { IsRectangleArray = false, ArrayNum = 4, ArrayRadius = 100, Beta = 90, InitialDistance = 22 };
            ring.Drawing(25.4, 25.4);
            // Beta 90 puts the first of four bolts at 90° and the rest 90° apart, so at radius 100
            // the y values run 100, 0, −100, 0.
            Assert.Equal(new[] { 100.0, 0, -100, 0 }, ring.Entities.Cast<Circle>().Select(c => Math.Round(c.Center.Y, 6)).ToArray());

            var none = new MBoltGroup { IsRectangleArray = false, IsPolarArray = false, ShearY = 60 };
            none.Drawing(25.4, 25.4);
            Assert.Empty(none.Entities);
            MainStart.UserPath = System.IO.Path.GetTempPath();
            none.WordOut();
            // With neither array there are no bolts, yet WordOut completes and ShearForceBolt
            // stays 0.
            Assert.Equal(0, none.ShearForceBolt);
        }

        [Fact]
        public void BoltGroupWordOutWritesTheResults()
        {
            // A new random folder means the file read below can only come from this run.
            MainStart.UserPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())).FullName;
            Group().WordOut();
            using (var doc = WordprocessingDocument.Open(System.IO.Path.Combine(MainStart.UserPath, "BoltGroup.docx"), false))
                Assert.Contains("ShearForceBolt: 10", doc.MainDocumentPart.Document.Body.InnerText);
        }

        [Fact]
        public void HighBoltOperatingDrawsThePartsAndTurnsTheTopView()
        {
            var db = Drawing.New();
            var bolt = new MHighBolt { Diameter = 20, InitialLength = 80, Len = 10, Angle = 90 };
            bolt.Operating();
            var drawn = Drawing.ModelSpace(db);
            Assert.Equal(4, drawn.OfType<Polyline>().Count());
            Assert.All(drawn.OfType<Line>(), l => Assert.Equal("消隐层", l.Layer));
            var shank = (Polyline)bolt.Entities[1];
            // Entities[1] is taken as the shank; in front view its two vertices are InitialLength
            // 80 apart along X.
            Assert.Equal(80, shank.GetPoint2dAt(1).X - shank.GetPoint2dAt(0).X, 6);

            // Redrawing in top view turns the shank so the same 80 lies along Y.
            bolt.IsTopView = true;
            bolt.Drawing(25.4, 25.4);
            shank = (Polyline)bolt.Entities[1];
            Assert.Equal(0, shank.GetPoint2dAt(1).X - shank.GetPoint2dAt(0).X, 6);
            Assert.Equal(80, shank.GetPoint2dAt(1).Y - shank.GetPoint2dAt(0).Y, 6);
        }
    }
}
