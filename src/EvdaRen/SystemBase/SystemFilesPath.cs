/*
 * Derives the plugin's config and log paths from InstallPath, which must be set before either is
 * read, because Path.Combine throws on null.
 */
using System.IO;

namespace EvdaRen.SystemBase
{
    /// <summary>
    /// 插件系统文件路径
    /// </summary>
    public class SystemFilesPath
    {
        /// <summary>
        /// 插件安装目录（EvdaRen.dll所在的文件夹）
        /// </summary>
        public static string InstallPath { get; set; }

        /// <summary>
        /// 插件系统配置文件路径
        /// </summary>
        public static string AppSettingXMLPath
        {
            get { return Path.Combine(InstallPath, "AppSetting.xml"); }
        }

        /// <summary>
        /// 系统异常日志路径
        /// </summary>
        public static string ErrorLogPath
        {
            get { return Path.Combine(InstallPath, "ErrorLog.txt"); }
        }
    }
}
