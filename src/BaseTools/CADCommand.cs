/*
 * Static helpers that queue command-line strings on the active document and set drawing system
 * variables.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace BaseTools
{
    public class CADCommand
    {
        /// <summary>
        /// Opens a new document from acad.dwt when none is open, then appends a space so the queued
        /// command is submitted, activating the document.
        /// </summary>
        public static void SendStringToExecute(string command)
        {
            if (Application.DocumentManager.Count == 0)
            {
                Application.DocumentManager.Add("acad.dwt");
            }
            Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command + " ", true, false, false);
        }

        /// <summary>
        /// Sends the text unchanged and without activating the document, so the caller must supply
        /// any terminating space.
        /// </summary>
        public static void SendStringToExecuteNoShow(string command)
        {
            if (Application.DocumentManager.Count == 0)
            {
                Application.DocumentManager.Add("acad.dwt");
            }
            Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, false, false, false);
        }

        public static void CloseOsmode()
        {
            Application.SetSystemVariable("osmode", 0);
        }

        /// <summary>
        /// A value of 1 leaves only the Endpoint snap on, not the snaps that were set before
        /// CloseOsmode.
        /// </summary>
        public static void OpenOsmode()
        {
            Application.SetSystemVariable("osmode", 1);
        }

        public static void PickAdd()
        {
            Application.SetSystemVariable("pickadd", 0);
        }

        public static void OpenLW()
        {
            Application.SetSystemVariable("LWDISPLAY", 1);
        }
    }
}
