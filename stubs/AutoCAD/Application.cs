/*
 * STAND-IN for the CAD host's application, document, editor and runtime API (Autodesk.AutoCAD.*),
 * written for running the plug-in off the host. The host has no screen here: its command line is
 * the console, and the user's picks are queued on the Editor by whoever plays the user.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>The host's main frame; off the host it has no native window.</summary>
    public class Window
    {
        public IntPtr Handle => IntPtr.Zero;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    using Autodesk.AutoCAD.EditorInput;

    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Autodesk.AutoCAD.Windows.Window MainWindow { get; } = new Autodesk.AutoCAD.Windows.Window();

        public static void ShowAlertDialog(string message)
        {
            Console.WriteLine("[alert] " + message);
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public class DocumentCollection
    {
        Document active;

        /// <summary>The first read opens a new drawing, as the host does at start.</summary>
        public Document MdiActiveDocument
        {
            get => active ?? (active = Add("acad.dwt"));
            set => active = value;
        }

        public Document Add(string templateFileName) => new Document(new Database(true, false));
    }

    public class Document
    {
        internal Document(Database db) { Database = db; Editor = new Editor(db); }
        public Database Database { get; }
        public Editor Editor { get; }

        /// <summary>The host's lock that a modeless window takes before it writes; here nothing else writes.</summary>
        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>The host runs the string as typed at its command line once the current command ends.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Editor.WriteMessage("\nCommand: " + command);
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.Geometry;

    public enum PromptStatus { OK = 5100, Cancel = -5002, Error = -5001, None = 5000 }

    public class PromptEntityOptions
    {
        public PromptEntityOptions(string message) { Message = message; }
        public string Message { get; set; }
    }

    public class PromptEntityResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id, Point3d picked)
        {
            Status = status; ObjectId = id; PickedPoint = picked;
        }
        public PromptStatus Status { get; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public class Editor
    {
        readonly Database db;
        internal Editor(Database db) { this.db = db; }

        /// <summary>What the user will pick, in order; an empty queue is the user pressing Esc.</summary>
        public Queue<ObjectId> PendingPicks { get; } = new Queue<ObjectId>();

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            WriteMessage(options.Message);
            while (PendingPicks.Count > 0)
            {
                var id = PendingPicks.Dequeue();
                if (!id.IsNull && !id.IsErased && id.Database == db && id.Target is Entity e)
                    return new PromptEntityResult(PromptStatus.OK, id, e.GeometricExtents.MinPoint);
                WriteMessage("\n*Invalid selection*");
            }
            return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, Point3d.Origin);
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}

/// <summary>Namespaces the plug-in imports without calling into them.</summary>
namespace Autodesk.AutoCAD.Internal { public static class NamespaceHolder { } }
namespace Autodesk.AutoCAD.DatabaseServices.Filters { public static class NamespaceHolder { } }
namespace Autodesk.AutoCAD.GraphicsInterface { public static class NamespaceHolder { } }
