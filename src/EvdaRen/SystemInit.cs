/*
 * AutoCAD calls Initialize when it loads this assembly. It sets up install, settings and error-log
 * paths, turns off the dwgcheck system variable, registers a default right-click menu and prints a
 * load message. Any exception stops the remaining steps and is shown as an alert instead of being
 * thrown back to AutoCAD. The menu's two items start or exit the plug-in by sending the GT_QD and
 * GT_TC commands.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.IO;
using System.Reflection;
using EvdaRen.DataExchange;
using EvdaRen.SystemBase;
using Autodesk.AutoCAD.Windows;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace EvdaRen
{

    /// <summary>
    /// 系统初始类
    /// </summary>
    public class SystemInit : IExtensionApplication
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            try
            {
                //获取DLL文件所在的目录
                string dllPath = Assembly.GetExecutingAssembly().Location;
                // The install path is the folder that holds this DLL.
                SystemFilesPath.InstallPath = Directory.GetParent(dllPath).FullName;
                //获取插件系统配置文件路径
                AppSettingXml.xmlPath = SystemFilesPath.AppSettingXMLPath;
                //获取系统异常日志日志路径
                ErrorLog.FilePath = SystemFilesPath.ErrorLogPath;
                //清除所有异常信息
                ErrorLog.ClearErrorLog();


                //15-9-23统一修改系统变量dwgcheck为0
                AcadApp.SetSystemVariable("dwgcheck", 0);
                
                //构建右键菜单
                AddContextMenu();

                //打印信息          
                AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("加载自定义插件成功。自定义组: EvdaRen\n");

            }
            catch (System.Exception e)
            {
                // If no document is active when the plug-in loads, writing the message fails and
                // ends up here as an alert.
                BaseTools.CoutTool.Alert(e.Message);
            }
        }

        /// <summary>
        /// 系统结束初始化
        /// </summary>
        public void Terminate()
        {

        }

        /// <summary>
        /// 添加右键菜单
        /// </summary>
        public void AddContextMenu()
        {
            // A default context menu extension appears when AutoCAD's right-click menu is opened
            // with nothing selected; its title comes from the settings file loaded above.
            ContextMenuExtension cme_manage = new ContextMenuExtension();
            cme_manage.Title = AppSettingXml.SystemName;
            MenuItem mi1_start = new MenuItem("启动");
            mi1_start.Click += new EventHandler(mi1_Click);
            MenuItem mi2_end = new MenuItem("退出");
            mi2_end.Click += new EventHandler(mi2_Click);
            cme_manage.MenuItems.Add(mi1_start);
            cme_manage.MenuItems.Add(mi2_end);
            Application.AddDefaultContextMenuExtension(cme_manage);
        }

        void mi1_Click(object sender, EventArgs e)
        {

            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            // The trailing space submits the command just as pressing Enter would.
            BaseTools.CommandTool.SendCommand(doc, "GT_QD ");
        }

        void mi2_Click(object sender, EventArgs e)
        {

            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            BaseTools.CommandTool.SendCommand(doc, "GT_TC ");
        }
    }
}
