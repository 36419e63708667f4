/*
 * Drives the area-labelling commands through the command line and through the SelectHatchLayers
 * dialog, then reads back the labels, text heights and hatches on the matching "_Hatch" layers.
 * Each test opens its own drawing first. Heights and HatchLayers are shared helpers: one reads
 * results back, and the other fills in the dialog by finding its controls by name.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using BaseTools;
using EvdaRen.CommonFunc;
using EvdaRen.UIForm;
using Xunit;

namespace EvdaRen.Tests
{
    public class HatchTests
    {
        /// <summary>
        /// Heights are returned in the order Dwg.On gives the texts, so the assertions compare
        /// whole ordered arrays.
        /// </summary>
        static double[] Heights(string layer) => Dwg.On(layer).OfType<DBText>().Select(t => t.Height).ToArray();

        [Fact]
        public void 框选标注及填充_single_building_labels_in_square_metres_and_hatches()
        {
            Cad.Open("building.dxf");
            // ALL selects the outlines, and the blank answers accept each later prompt's default.
            Cad.Run("btn_Hatch\nALL\n\n\n");   // every standard outline, default type 单体平面图
            Assert.Equal(new[] { "100.00㎡", "100.00㎡" }, Dwg.Texts("住宅建筑面积_Hatch"));
            Assert.Equal(new[] { "2.00㎡" }, Dwg.Texts("阳台计半_Hatch"));   // half of 4
            Assert.Equal(new[] { "0.50㎡" }, Dwg.Texts("雨棚_Hatch"));
            Assert.Equal(new[] { "20.00㎡" }, Dwg.Texts("机房_Hatch"));
            // Both labels have height 500 under the default type.
            Assert.Equal(new[] { 500.0, 500 }, Heights("住宅建筑面积_Hatch"));
            var hatches = Dwg.On("住宅建筑面积_Hatch").OfType<Hatch>().ToList();
            // Each of the two outlines gets a single-loop SOLID hatch in colour 4.
            Assert.Equal(new[] { "SOLID|4|2", "SOLID|4|2" }, hatches.Select(h => h.PatternName + "|" + h.ColorIndex + "|" + h.NumberOfLoops));
        }

        [Fact]
        public void 框选标注及填充_site_plan_scale_half_layers_and_small_outlines()
        {
            Cad.Open("site.dxf");
            Dwg.Rect("微型车位", 110, 10, 110.1, 10.09);   // 0.009: too small to label
            Dwg.Rect("雨棚", 150, 60, 160, 70);            // 100, labelled at half
            // The answer after the blank line is 0 in both runs, so only the scale answer differs
            // between them.
            Cad.Run("btn_Hatch\nALL\n\n0\n0\n");           // scale 1:0 draws nothing
            // With a zero scale, even the _Hatch layer is not created.
            Assert.False(LayerTool.LayerExist("总-用地红线_Hatch"));
            Cad.Run("btn_Hatch\nALL\n\n0\n500\n");         // 1:500 gives text height 1000 / 500
            Assert.Equal(new[] { "20000.00㎡" }, Dwg.Texts("总-用地红线_Hatch"));
            Assert.Equal(new[] { 2.0 }, Heights("总-用地红线_Hatch"));
            Assert.Equal(new[] { "50.00㎡" }, Dwg.Texts("雨棚_Hatch"));
            // The 0.009 rectangle gets no label, so the 8.00 label comes from the outline already
            // in site.dxf.
            Assert.Equal(new[] { "8.00㎡" }, Dwg.Texts("微型车位_Hatch"));
            Assert.Equal("ANSI33|112", string.Join(",", Dwg.On("雨棚_Hatch").OfType<Hatch>().Select(h => h.PatternName + "|" + h.ColorIndex)));
            Assert.True(LayerTool.LayerExist("消防控制室外轮廓_Hatch"));   // made for the line, left empty
            Assert.Empty(Dwg.On("消防控制室外轮廓_Hatch"));
        }

        [Fact]
        public void 清除所有标注及填充_erases_the_Hatch_layers_only()
        {
            Cad.Open("building.dxf");
            DrawAreaHatch.Drawing("住宅建筑面积", 500, 1000);
            DrawAreaHatch.Drawing("雨棚", 500, 1000);
            // 4 means a label and a hatch for each of the two outlines on the source layer.
            Assert.Equal(4, Dwg.On("住宅建筑面积_Hatch").Count);
            Cad.Run("btn_ClearHatch\n");
            Assert.Empty(Dwg.On("住宅建筑面积_Hatch"));
            Assert.Empty(Dwg.On("雨棚_Hatch"));
            // Both source outlines are still on their own layer.
            Assert.Equal(2, Dwg.On("住宅建筑面积").Count);
        }

        /// <summary>
        /// When scale is null, the dialog's default type is kept. Otherwise the GNP radio button is
        /// chosen and the scale is typed in before OK is pressed.
        /// </summary>
        static void HatchLayers(string layer, string scale)
        {
            Panel.Click("btn_layerHatch");
            var form = System.Windows.Forms.Application.OpenForms.OfType<SelectHatchLayers>().Last();
            var list = (CheckedListBox)form.Controls.Find("checkedListBox_Layers", true)[0];
            list.SetItemChecked(list.Items.IndexOf(layer), true);
            if (scale != null)
            {
                ((RadioButton)form.Controls.Find("radioButton_GNP", true)[0]).Checked = true;
                form.Controls.Find("textBox_Scale", true)[0].Text = scale;
            }
            ((Button)form.Controls.Find("btn_OK", true)[0]).PerformClick();
            // A disposed form shows that OK was accepted and closed the dialog.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void 标准层标注及填充_chosen_layer_is_redrawn_not_stacked()
        {
            Cad.Open("building.dxf");
            HatchLayers("住宅建筑面积", null);
            Assert.Equal(new[] { "100.00㎡", "100.00㎡" }, Dwg.Texts("住宅建筑面积_Hatch"));
            HatchLayers("住宅建筑面积", "1000");   // 总平面图 1:1000: height 1, areas in drawing units
            // The same outlines read 100.00 under the default type, so that type divides the
            // drawing-unit area by 1,000,000.
            Assert.Equal(new[] { "100000000.00㎡", "100000000.00㎡" }, Dwg.Texts("住宅建筑面积_Hatch"));
            // Height 1 is 1000 / 1000, just as 2 was 1000 / 500 on the site plan.
            Assert.Equal(new[] { 1.0, 1 }, Heights("住宅建筑面积_Hatch"));
            // Still 4 entities rather than 8, so the first run's labels and hatches were replaced.
            Assert.Equal(4, Dwg.On("住宅建筑面积_Hatch").Count);
            Assert.Empty(Dwg.On("雨棚_Hatch"));
        }
    }
}
