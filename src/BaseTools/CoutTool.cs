/*
 * Writes text to the active document's command line or shows it in a modal alert.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace BaseTools
{
    public class CoutTool
    {
        public static void Message(String message)
        {
            // The leading newline starts each message on its own line of the command window.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.WriteMessage("\n" + message);
        }

        public static void Alert(String message)
        {
            Application.ShowAlertDialog(message);
        }
    }
}
