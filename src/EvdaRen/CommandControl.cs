/*
 * Hosts the buttons of the left-hand palette and turns each click into work in the active AutoCAD
 * drawing. Most buttons share one handler that sends the button's own Name as a command string, so
 * a button's Name must match a registered command. Two buttons open modeless dialogs instead. The
 * check box hides or shows layers by comparing them with the standard layer list.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using BaseTools;
using EvdaRen.Model;
using Autodesk.AutoCAD.Windows;
using EvdaRen.UIForm;
using Autodesk.AutoCAD.ApplicationServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace EvdaRen
{
    public partial class CommandControl : UserControl
    {
        public CommandControl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Shared click handler for most buttons. Buttons whose Tag is "1" first zoom to the
        /// drawing extents, then run the command named by the button's Name. For example, btn_House
        /// zooms and then runs "btn_House". Buttons tagged "0", such as btn_Hatch, skip the zoom.
        /// </summary>
        private void btn_CheckTk_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;

            if (btn != null)
            {
                var acDoc = AcadApp.DocumentManager.MdiActiveDocument;
                if (acDoc != null)
                {
                    if (btn.Tag.ToString() == "1")
                    {
                        // The trailing space works as Enter and submits "Zoom e".
                        CommandTool.SendCommand(acDoc, "Zoom e ");
                    }
                    CADCommand.SendStringToExecute(btn.Name);

                }

            }
        }

        private void btn_layerHatch_Click(object sender, EventArgs e)
        {
            var f = new SelectHatchLayers();
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(f);
        }

        private void btn_ShowLayer_CheckedChanged(object sender, EventArgs e)
        {
            // With no drawing open there are no layers to turn off or on.
            if (AcadApp.DocumentManager.MdiActiveDocument == null)
                return;
            // The check box event comes from the palette, not from a command, so the drawing must
            // be locked before its layers can be changed.
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {

                var layerNames = LayerTool.GetAllLayerNames();

                if (btn_ShowLayer.Checked)
                {

                    var stdLayers = LayerHatchStandard.InitLayerHatchStandard.Select(s => s.LayerNmae);
                    foreach (var layerName in layerNames)
                    {
                        // A layer stays on if its name is a standard name, or becomes one after
                        // "_Hatch" is removed. For example, "X_Hatch" stays on when "X" is
                        // standard.
                        if (stdLayers.Count(s => s == layerName || s == layerName.Replace("_Hatch", "")) > 0)
                        {
                            continue;
                        }
                        LayerTool.TurnLayerOff(layerName);
                    }
                }
                else
                {
                    // Unchecking turns on every layer, including layers that were off before the
                    // box was checked.
                    foreach (var layerName in layerNames)
                    {
                        LayerTool.TurnLayerOn(layerName);
                    }
                }
            }




        }

        private void btn_DrawChewei_Click(object sender, EventArgs e)
        {
            var f = new frmDrawParking();
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(f);
        }
    }
}
