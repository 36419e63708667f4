/*
 * Builds and removes the plug-in's left palette and shows the bottom palette, using panels held in
 * FrameInit. AddFunction and RemoveFunction form a pair: removal clears FrameInit.LeftPs, so a
 * later AddFunction call builds a new palette.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using BaseTools;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace EvdaRen
{
    class SystemFuncion
    {
        /// <summary>
        /// 增加左侧控件
        /// </summary>
        public static void AddFunction()
        {
            // Returns early while the palette is shown, so repeated calls don't add a second
            // CommandControl.
            if (FrameInit.LeftPs!=null && FrameInit.LeftPs.Visible) return;
            CommandControl cc = new CommandControl();
            FrameInit.AddLeftControl(cc, "报建通");

            Application.DocumentManager.DocumentCreated+=new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);

            CoutTool.Message("\n---报建通插件正在初始化！---\n≡ 报建通插件加载成功！≡");

        }

        /// <summary>
        /// Subscribed and unsubscribed together with the palette; the handler body is empty.
        /// </summary>
        private static void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
        }

        /// <summary>
        /// 移出左侧控件
        /// </summary>
        public static void RemoveFunction()
        {
            if (FrameInit.LeftPs == null) return;
            if (FrameInit.LeftPs.IsDisposed) return;
            int count = FrameInit.LeftPs.Count;
            // Removes panels from the last index down, so the indexes still to be removed don't
            // shift.
            for (int i = count - 1; i >= 0; i--)
            {
                FrameInit.LeftPs.Remove(i);
            }
            FrameInit.LeftPs.Visible = false;
            Application.DocumentManager.DocumentCreated -= new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);
            // Clearing the reference lets AddFunction's null check pass on the next load.
            FrameInit.LeftPs =null;
        }

        /// <summary>
        /// 显示底部专业窗体
        /// </summary>
        public static void AddBottom()
        {
            FrameInit.BottomPs.Visible = true;
        }
    }
}
