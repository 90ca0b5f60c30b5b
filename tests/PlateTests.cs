/*
 * Tests the joint-plate and welding-hole commands. Joint() builds a joint with one stiffener (X1
 * 200, X2 300, X3 50) and an empty connecting-plate list. Operating draws it into model space of
 * the new drawing, and Drawing fills only the Entities list. The welding-hole tests queue entity
 * ids on the editor's PendingPicks in place of user picks. They then count what model space holds
 * besides the picked flange.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;

namespace obsaNex.Tests
{
    public class PlateTests
    {
        static MJointPlate Joint() => new MJointPlate
        {
            IsStiffener1 = true,
            Stiffeners1 = new ObservableCollection<Stiffener1> { new Stiffener1 { X1 = 200, X2 = 300, X3 = 50 } },
            IsConnectingPlate1 = true,
            ConnectingPlates1 = new ObservableCollection<ConnectingPlate1>(),
        };

        [Fact]
        public void JointPlateOperatingDrawsThePlateOfTheCurrentType()
        {
            var db = Drawing.New();
            var joint = Joint();
            joint.HasDim = true;
            joint.DimScale = 2;
            // The connecting plate is added so its dimensions appear: one measuring 200 with
            // Dimscale 2, and one along the sloped edge of length sqrt(50² + 40²) ≈ 64.03.
            joint.ConnectingPlates1.Add(new ConnectingPlate1 { X1 = 200, X2 = 150, X3 = 50, X4 = 40 });
            joint.Operating();
            var plate = Drawing.ModelSpace(db).OfType<Polyline>().First();
            Assert.Contains(Drawing.ModelSpace(db).OfType<Dimension>(), d => d.Measurement == 200 && d.Dimscale == 2);
            // The connecting plate's sloped edge is dimensioned along itself.
            Assert.Contains(Drawing.ModelSpace(db).OfType<Dimension>(), d => Math.Abs(d.Measurement - Math.Sqrt(50 * 50 + 40 * 40)) < 1e-9);
            Assert.Equal("eSteel", plate.Layer);
            // Vertex 2 of the stiffener outline is (200, 300), which matches X1 and X2.
            Assert.Equal(new Point2d(200, 300), plate.GetPoint2dAt(2));
        }

        [Fact]
        public void JointPlateMirrorsAndSkipsAMissingType()
        {
            var joint = Joint();
            joint.IsYMirror = true;
            // IsYMirror negates x, so the same vertex comes out as (-200, 300) in the Entities
            // list.
            joint.Drawing(25.4, 25.4);
            Assert.Equal(new Point2d(-200, 300), ((Polyline)joint.Entities.Single()).GetPoint2dAt(2));

            // With Index 1 no entities result, and the earlier single entity is not kept.
            joint.Index = 1;
            joint.Drawing(25.4, 25.4);
            Assert.Empty(joint.Entities);
        }

        static Polyline Flange()
        {
            // A closed 100 by 50 rectangle with corners (0,0), (100,0), (100,50) and (0,50). It
            // serves as the flange to pick.
            var pl = new Polyline(4) { Closed = true };
            foreach (var p in new[] { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 50), new Point2d(0, 50) })
                pl.AddVertexAt(pl.NumberOfVertices, p, 0, 0, 0);
            return pl;
        }

        static MWeldingHole Hole() => new MWeldingHole { Width_C = 20, Height_C = 30, FlangeThicknessC = 10, Width_B = 20, Height_B = 30 };

        [Fact]
        public void WeldingHoleOperatingCutsHolesAtThePickedFlangeCorners()
        {
            var db = Drawing.New();
            // Drawing.Add puts the flange first in model space and its id is queued as the pick.
            // This is why Skip(1) later leaves only the holes.
            Acad.DocumentManager.MdiActiveDocument.Editor.PendingPicks.Enqueue(Drawing.Add(db, Flange()));
            var hole = Hole();
            hole.IsFEMA = false;
            hole.Operating();
            var holes = Drawing.ModelSpace(db).Skip(1).Cast<Polyline>().ToList();
            // A run without FEMA cuts four holes, one per corner.
            Assert.Equal(4, holes.Count);
            // Past the corner (100, 0) by Height_C along the bottom edge, raised by the flange.
            Assert.Equal(new Point2d(120, 10), holes[0].GetPoint2dAt(0));

            // The flange id is queued again because each Operating call takes one pick.
            Acad.DocumentManager.MdiActiveDocument.Editor.PendingPicks.Enqueue(Drawing.ModelSpace(db)[0].ObjectId);
            hole.IsFEMA = true;
            hole.Operating();
            // The FEMA run adds eight entities, so there are 12 besides the flange.
            Assert.Equal(4 + 8, Drawing.ModelSpace(db).Count - 1);
            // Discard erases the last run only.
            hole.WeldingHole();
            Assert.Equal(4, Drawing.ModelSpace(db).Count - 1);
        }

        [Fact]
        public void WeldingHoleIgnoresCancelOtherEntitiesAndAFlippedFlange()
        {
            var db = Drawing.New();
            var picks = Acad.DocumentManager.MdiActiveDocument.Editor.PendingPicks;
            // The first call has nothing queued and acts as a cancel. The second picks a Line and
            // the third a flange whose normal points along -Z. None of them adds anything, so
            // model space holds only the two added entities.
            Hole().Operating();
            picks.Enqueue(Drawing.Add(db, new Line(Point3d.Origin, new Point3d(100, 0, 0))));
            Hole().Operating();
            var flipped = Flange();
            flipped.Normal = new Vector3d(0, 0, -1);
            picks.Enqueue(Drawing.Add(db, flipped));
            Hole().Operating();
            Assert.Equal(2, Drawing.ModelSpace(db).Count);
        }
    }
}
