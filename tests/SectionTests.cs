/*
 * Tests section classification, user sections and the profile tables. H(tf) builds a P355 H
 * section, 400 by 300 with a 10 web and the given flange thickness, under an axial force of 1000.
 * The tests check the flange class FS and web class YS, the slenderness limits, Alpha0, the drawn
 * output, the Word export and preview, and the boundary behaviour of the capacity-class helpers.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using DocumentFormat.OpenXml.Packaging;
using eSteel;
using obsaNex.Profiles;
using Xunit;

namespace obsaNex.Tests
{
    public class SectionTests
    {
        static MSectionClassification H(int tf) => new MSectionClassification
        {
            IsBoxSection = false, IsCSection = false, IsBeam = false, Material = "P355",
            Height_H = 400, Width_H = 300, Tw_H = 10, Tf_H = tf, R_H = 0, AxialForce = 1000,
        };

        [Fact]
        public void SectionClassificationOperatingClassesAndDrawsTheSection()
        {
            var db = Drawing.New();
            var thick = H(20);
            thick.Operating();
            var thin = H(10);
            thin.Operating();
            // Flange b/t: 145 / 20 = 7.25 is S1, 145 / 10 = 14.5 is S5 (εk = 0.814).
            Assert.Equal(1, thick.FS);
            Assert.Equal(5, thin.FS);
            // εk = sqrt(235 / 355) ≈ 0.8136 for P355.
            Assert.Equal(0.8136, thick.Epsilon_k, 4);
            // S1–S4 take εk, the S5 limit does not.
            Assert.Equal(15 * thick.Epsilon_k, thick.FlangeSlenderness4, 6);
            Assert.Equal(20, thick.FlangeSlenderness5);
            // Pure compression: α0 = 0, web (400 - 40) / 10 = 36 is past 40 εk and within 45 εk.
            Assert.Equal(0, thick.Alpha0);
            Assert.Equal(4, thick.YS);
            // Each run draws one closed polyline with area, so the two runs give two. A text shows
            // the flange ratio 7.25.
            Assert.Equal(2, Drawing.ModelSpace(db).OfType<Polyline>().Count(p => p.Area > 0 && p.Closed));
            Assert.Contains(Drawing.ModelSpace(db).OfType<DBText>(), t => t.TextString == "7.25");
        }

        [Fact]
        public void SectionClassificationLimitsFollowShapeMemberAndBending()
        {
            // P235 gives εk = 1, so the box limits 25, 32, 37 and 42 come out unscaled. The flange
            // lands in class 4 without being S5.
            var box = new MSectionClassification { IsHSection = false, IsColumn = false, Material = "P235", Height_B = 500, Width_B = 400, Tw_B = 20, Tf_B = 9 };
            box.Operating();
            Assert.False(box.IsS5);
            Assert.Equal(new[] { 25, 32, 37, 42.0 }, new[] { box.FlangeSlenderness1, box.FlangeSlenderness2, box.FlangeSlenderness3, box.FlangeSlenderness4 });
            Assert.Equal(4, box.FS);
            Assert.Equal(65, box.YieldStrength1);

            // For the tube the first limit is 50 εk² = 50 · 235 / 355 ≈ 33.1. D/t = 400 / 8 = 50
            // falls in class 3.
            var tube = new MSectionClassification { IsHSection = false, IsBoxSection = false, Material = "P355", D_C = 400, T_C = 8 };
            tube.Operating();
            Assert.Equal(50 * 235.0 / 355, tube.FlangeSlenderness1, 6);
            Assert.Equal(3, tube.FS);

            var bent = H(20);
            // Under pure bending about x, α0 is 2 and the web ratio 36 is within class 1.
            bent.AxialForce = 0;
            bent.MomentX = 100;
            bent.Operating();
            Assert.Equal(2, bent.Alpha0, 6);
            Assert.Equal(1, bent.YS);

            // A zero flange thickness gives FS 0, the same class as a ratio past the last limit.
            var noFlange = H(0);
            noFlange.Operating();
            Assert.Equal(0, noFlange.FS);
        }

        [Fact]
        public void CapacityClassesStopAtEachLimit()
        {
            var m = new MSectionClassification();
            double[] s = { 9, 11, 13, 15, 20 };
            // The helper returns the first class whose limit the ratio does not exceed. Limits are
            // inclusive: 9 gives 1, 11 gives 2, 20 gives 5, and anything past 20 gives 0. The
            // four-limit version maps 15 to class 4 and anything past it to 5.
            Assert.Equal(new[] { 1, 2, 2, 3, 4, 5, 5, 0 }, new[] { 9, 9.01, 11, 13, 15, 15.01, 20, 20.01 }.Select(r => m.ComputeCapacityFiveParams(r, s[0], s[1], s[2], s[3], s[4])).ToArray());
            Assert.Equal(new[] { 1, 4, 5 }, new[] { 9, 15, 15.01 }.Select(r => m.ComputeCapacityFourParams(r, s[0], s[1], s[2], s[3])).ToArray());
        }

        [Fact]
        public void SectionClassificationWordOutAndPreview()
        {
            // UserPath points at a new random temp folder, so WordOut writes
            // SectionClassification.docx there and the test opens it from that folder.
            MainStart.UserPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())).FullName;
            var thick = H(20);
            thick.WordOut();
            using (var doc = WordprocessingDocument.Open(System.IO.Path.Combine(MainStart.UserPath, "SectionClassification.docx"), false))
                Assert.Contains("FS: 1", doc.MainDocumentPart.Document.Body.InnerText);
            thick.Drawing(96, 96);
            // Drawing(96, 96) fills Entities, and the preview's GViewOption.Entities must hold the
            // same count.
            Assert.Equal(thick.Entities.Count, GViewOption.Entities.Count);
        }

        [Fact]
        public void UserSectionOperatingDrawsTheChosenSectionWithItsTable()
        {
            var db = Drawing.New();
            // Index 0 selects the single box section named B200.
            var user = new MUserSection
            {
                IsBox = true, IsPipe = true, Index = 0,
                BoxSections = new ObservableCollection<BoxSection> { new BoxSection { Name = "B200", Height = 200, Width = 100, WebThickness = 10, FlangeThickness = 10 } },
                PipeSections = new ObservableCollection<PipeSection>(),
            };
            user.Operating();
            Assert.Equal("B200", user.Name);
            // Area = 200 · 100 − 180 · 80 = 20000 − 14400 = 5600. The single text starts with the
            // name and this area.
            Assert.Equal(200 * 100 - 180 * 80, user.SectionData.Area, 6);
            var drawn = Drawing.ModelSpace(db);
            Assert.Equal(2, drawn.OfType<Polyline>().Count());
            Assert.StartsWith("B200  A=5600", drawn.OfType<DBText>().Single().TextString);

            // With the pipe list empty, Index 1 finds no section, so Entities is empty and
            // SectionData is null.
            user.Index = 1;
            user.Drawing(96, 96);
            Assert.Empty(user.Entities);
            Assert.Null(user.SectionData);
        }

        [Fact]
        public void ProfileTablesReadIntoSectionsWithTheirOutlines()
        {
            // The first row read is HW200x200 with a flange thickness of 12.
            var h = HSection.ImportData();
            Assert.Equal("HW200x200", h[0].Name);
            Assert.Equal(12, h[0].FlangeThickness);
            // Two flanges and the web, plus the four root fillets.
            Assert.Equal(2 * 200 * 12 + 176 * 8 + (4 - System.Math.PI) * 13 * 13, h[0].GetPolyline().Area, 6);
            Assert.NotEmpty(TSection.ImportData());
            Assert.NotEmpty(ISection.ImportData());
            Assert.NotEmpty(CSection.ImportData());
            var l = LSection.ImportData();
            Assert.Equal("L50x5", l[0].Name);
            Assert.NotEmpty(L2Section.ImportData());
        }
    }
}
