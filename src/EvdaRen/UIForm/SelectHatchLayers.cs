/*
 * Offers the standard layers as a checklist and, on OK, draws area labels and hatches for each
 * checked layer. Text height and scale come from the drawing type, and drawing runs under a
 * document lock before the form closes.
 */
using System;
using System.Windows.Forms;
using EvdaRen.CommonFunc;
using EvdaRen.Model;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace EvdaRen.UIForm
{
    /// <summary>
    /// 选择标准图层进行面积标注及填充
    /// </summary>
    public partial class SelectHatchLayers : System.Windows.Forms.Form
    {
        public SelectHatchLayers()
        {
            InitializeComponent();
            foreach (LayerHatchStandard std in LayerHatchStandard.InitLayerHatchStandard)
            {
                checkedListBox_Layers.Items.Add(std.LayerNmae);
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // 只有总平面图需要输入比例
            textBox_Scale.Enabled = radioButton_GNP.Checked;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            double textH;
            double scale;
            if (radioButton_GNP.Checked)
            {
                // 总平面图比例1:N，N须为大于0的数，否则不绘制
                double n;
                // An invalid or non-positive ratio returns early and leaves the form open, so the
                // user can correct it.
                if (!double.TryParse(textBox_Scale.Text.Trim(), out n) || n <= 0)
                    return;
                // For a 1:500 ratio, text height is 1000 / 500 = 2 at scale 1.
                textH = 1000 / n;
                scale = 1;
            }
            else
            {
                textH = 500;
                scale = 1000;
            }
            // 非模态窗体中修改图形需锁定文档
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                foreach (object item in checkedListBox_Layers.CheckedItems)
                {
                    // Items are the layer-name strings added in the constructor, so ToString gives
                    // back the name.
                    DrawAreaHatch.Drawing(item.ToString(), textH, scale);
                }
            }
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
