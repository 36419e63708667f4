/*
 * Shows a window with no controls; the designer part sets only its size and title.
 */
namespace EvdaRen.UIForm
{
    /// <summary>
    /// 绘制车位（面板上的按钮已隐藏）
    /// </summary>
    public partial class frmDrawParking : System.Windows.Forms.Form
    {
        public frmDrawParking()
        {
            InitializeComponent();
        }
    }
}
