/*
 * Registers the ES command and keeps at most one tool window alive through the static MainWindow
 * field: ES fills it, and MainWindow.Close clears it. Initialize adds the session-ending handler
 * and Terminate removes it. Both a system logoff and unloading the plug-in lead to SaveProject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Interop;
using Microsoft.Win32;

using Autodesk.AutoCAD.Runtime;
using AcApplication = Autodesk.AutoCAD.ApplicationServices.Application;

[assembly: CommandClass(typeof(obsaNex.MainStart))]

namespace obsaNex
{
    public class MainStart : IExtensionApplication
    {
        //global variable
        public static string ProjectName;
        public static string DesignName;
        public static string UserPath;
        public static MainWindow MainWindow;

        public double CurrentVersion;

        [CommandMethod("ES")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ES()
        {
            // A window left over from an earlier ES run is closed before the new one is built, so
            // two copies never sit side by side.
            if (MainWindow != null) { MainWindow.Close(); }
            MainWindow = new MainWindow();
            // Setting the owner to AutoCAD's main window handle keeps this modeless WPF window
            // above AutoCAD and hides it when AutoCAD is minimised.
            new WindowInteropHelper(MainWindow) { Owner = AcApplication.MainWindow.Handle };
            MainWindow.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            UserPath = Properties.Settings.Default.UserPath;
            ProjectName = Properties.Settings.Default.ProjectName;
            MainWindow.Model = LoadProject() ?? MainWindow.Model;
            SystemEvents.SessionEnding += new SessionEndingEventHandler(OnSessionEnding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Terminate()
        {
            // A new delegate for the same instance and method compares equal, so this removes the
            // handler added in Initialize.
            SystemEvents.SessionEnding -= new SessionEndingEventHandler(OnSessionEnding);
            SaveProject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSessionEnding(object sender, EventArgs e)
        {
            SaveProject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveProject()
        {
            using (var stream = System.IO.File.Create(ProjectFile))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(MainModel)).Serialize(stream, MainWindow.Model);
            }
        }

        /// <summary>
        /// The saved project: ProjectName.xml under UserPath.
        /// </summary>
        public static string ProjectFile => System.IO.Path.Combine(UserPath ?? "", (ProjectName ?? "obsaNex") + ".xml");

        /// <summary>
        /// Reads the saved project back; null when there is none.
        /// </summary>
        public static MainModel LoadProject()
        {
            if (!System.IO.File.Exists(ProjectFile)) return null;
            using (var stream = System.IO.File.OpenRead(ProjectFile))
            {
                return (MainModel)new System.Xml.Serialization.XmlSerializer(typeof(MainModel)).Deserialize(stream);
            }
        }
    }
}
