// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.ApplicationServices and .Core): the application, its documents, system variables, dialogs and context menus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>The value last set for the variable (null when it was never set).</summary>
        public static object GetSystemVariable(string name)
        {
            object value;
            variables.TryGetValue(name, out value);
            return value;
        }

        public static void SetSystemVariable(string name, object value)
        {
            variables[name] = value;
        }

        /// <summary>Shows the message on the command line (never a modal box that would stop a script).</summary>
        public static void ShowAlertDialog(string message)
        {
            CommandLine.Write("\n" + message);
        }

        public static void UpdateScreen()
        {
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);

        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);

        public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);

        public static void UpdateScreen()
        {
        }

        public static void ShowModelessDialog(Form formToShow)
        {
            formToShow.Show();
        }

        /// <summary>Adds the menu shown on a right-click in the drawing area when nothing is selected.</summary>
        public static void AddDefaultContextMenuExtension(ContextMenuExtension extension)
        {
            CommandLine.ContextMenus.Add(extension);
        }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed class DocumentCollectionEventArgs : EventArgs
    {
    }

    public sealed class DocumentCollection
    {
        readonly List<Document> documents = new List<Document>();
        Document active;

        public event DocumentCollectionEventHandler DocumentCreated;

        public int Count => documents.Count;

        /// <summary>The active document; its database is HostApplicationServices.WorkingDatabase.</summary>
        public Document MdiActiveDocument
        {
            get { return active; }
            set
            {
                active = value;
                HostApplicationServices.WorkingDatabase = value?.Database;
            }
        }

        /// <summary>A new empty drawing, made the active document.</summary>
        public Document Add(string templateFileName)
        {
            return Add(new Database(true, true), "Drawing" + (documents.Count + 1) + ".dwg");
        }

        /// <summary>Reads the drawing (ASCII DXF) and makes it the active document.</summary>
        public Document Open(string fileName)
        {
            Database db = new Database(false, true);
            db.ReadDwgFile(fileName, FileShare.Read, true, "");
            return Add(db, fileName);
        }

        Document Add(Database db, string name)
        {
            Document doc = new Document(db, name);
            documents.Add(doc);
            MdiActiveDocument = doc;
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs());
            return doc;
        }
    }

    public sealed class Document
    {
        internal Document(Database db, string name)
        {
            Database = db;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }

        public Editor Editor { get; }

        public string Name { get; }

        public TransactionManager TransactionManager => Database.TransactionManager;

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        /// <summary>Queues the text on the command line; it runs when the current command ends.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            CommandLine.Send(command);
        }
    }

    /// <summary>A document lock; one program and one thread here, so there is nothing to release.</summary>
    public sealed class DocumentLock : IDisposable
    {
        internal DocumentLock()
        {
        }

        public void Dispose()
        {
        }
    }
}
