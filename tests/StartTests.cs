/*
 * Checks the project-file round trip. Initialize sets up MainStart, Terminate saves
 * MainWindow.Model, and the next Initialize loads it back. The file is deleted before the save so
 * a leftover file cannot decide the result, and LoadProject returns null when the file is absent.
 * It is deleted again after the reload.
 */
using System.IO;
using Xunit;

namespace obsaNex.Tests
{
    public class StartTests
    {
        [Fact]
        public void TerminateSavesTheModelAndTheNextStartLoadsIt()
        {
            var start = new MainStart();
            start.Initialize();
            Assert.Equal("obsaNex", MainStart.ProjectName);
            // The settings give no user path: the project is obsaNex.xml in the working directory.
            File.Delete(MainStart.ProjectFile);
            Assert.Null(MainStart.LoadProject());

            // Values are set on several tabs and in a nested collection, so the reload shows that
            // each of these parts is saved.
            MainWindow.Model = new MainModel { TabItemSelect = 1 };
            MainWindow.Model.MAnchorBolt.Distance = 123;
            MainWindow.Model.MBoltGroup.NumRows = 3;
            MainWindow.Model.MSectionClassification.Material = "P355";
            MainWindow.Model.MJointPlate.Stiffeners1 = new System.Collections.ObjectModel.ObservableCollection<Stiffener1> { new Stiffener1 { X1 = 200 } };
            start.Terminate();

            MainWindow.Model = new MainModel();
            start.Initialize();
            var saved = MainWindow.Model;
            File.Delete(MainStart.ProjectFile);
            Assert.Equal(1, saved.TabItemSelect);
            Assert.Equal(123, saved.MAnchorBolt.Distance);
            // NumRows comes back as the unsigned value 3.
            Assert.Equal(3u, saved.MBoltGroup.NumRows);
            Assert.Equal("P355", saved.MSectionClassification.Material);
            Assert.Equal(200, saved.MJointPlate.Stiffeners1[0].X1);
        }
    }
}
