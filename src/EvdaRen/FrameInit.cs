using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace EvdaRen
{
    /// <summary>
    /// 插件面板框架
    /// </summary>
    public class FrameInit
    {
        /// <summary>
        /// 左侧面板
        /// </summary>
        public static PaletteSet LeftPs = null;

        /// <summary>
        /// 底部面板
        /// </summary>
        public static PaletteSet BottomPs = null;

        /// <summary>
        /// 向左侧面板添加控件（无面板时新建），并显示停靠在左侧
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="name">控件名称</param>
        public static void AddLeftControl(Control control, string name)
        {
            if (LeftPs == null)
            {
                LeftPs = new PaletteSet(name);
            }
            LeftPs.Add(name, control);
            LeftPs.Visible = true;
            LeftPs.Dock = DockSides.Left;
        }
    }
}
