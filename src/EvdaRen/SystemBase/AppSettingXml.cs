/*
 * Reads settings from an XML file at xmlPath. Each property read reloads and parses the file, so
 * xmlPath must be set first and edits to the file show on the next read.
 */
using System.IO;
using System.Xml;

namespace EvdaRen.SystemBase
{
    /// <summary>
    /// 插件系统配置（读取配置文件AppSetting.xml）
    /// </summary>
    public class AppSettingXml
    {
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string xmlPath;

        /// <summary>
        /// 读取配置文件中的节点值
        /// </summary>
        private static string GetValue(string nodeName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            // The indexer takes the first child element of the root with that name. A missing
            // element gives null, so reading InnerText throws.
            return doc.DocumentElement[nodeName].InnerText.Trim();
        }

        /// <summary>
        /// 系统名称（右键菜单标题）
        /// </summary>
        public static string SystemName
        {
            get { return GetValue("SystemName"); }
        }

        /// <summary>
        /// 共享工程列表文件路径，相对路径以配置文件所在文件夹为准
        /// </summary>
        public static string ShareProjPath
        {
            // Path.Combine keeps a rooted value as it is and joins a relative one to the config
            // folder, e.g. "list.xml" next to D:\A\AppSetting.xml becomes D:\A\list.xml.
            get { return Path.Combine(Path.GetDirectoryName(xmlPath), GetValue("ShareProjPath")); }
        }
    }
}
