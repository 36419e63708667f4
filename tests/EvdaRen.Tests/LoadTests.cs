/*
 * Checks that loading the plugin assembly the way the host's /ld does sets the install, settings
 * and error-log paths to the assembly's folder, empties an oversized error log, resets dwgcheck to
 * 0, appends a context menu with two items and prints exactly one load message.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using EvdaRen.DataExchange;
using EvdaRen.SystemBase;
using Xunit;

namespace EvdaRen.Tests
{
    public class LoadTests
    {
        [Fact]
        public void Load_sets_paths_clears_a_full_log_sets_dwgcheck_and_adds_the_menu()
        {
            Cad.Open(null);
            string dir = Path.GetDirectoryName(typeof(SystemInit).Assembly.Location);
            string log = Path.Combine(dir, "ErrorLog.txt");
            File.WriteAllText(log, new string('x', 1200000));   // cleared only above 1110000 bytes
            Application.SetSystemVariable("dwgcheck", 1);
            // The command-line length is recorded before loading, so the last assertion compares
            // only the text that Load itself writes.
            int start = CommandLine.Text.Length;
            CommandLine.Load(typeof(SystemInit).Assembly);   // as the host's /ld
            Assert.Equal(dir, SystemFilesPath.InstallPath);
            Assert.Equal(Path.Combine(dir, "AppSetting.xml"), AppSettingXml.xmlPath);
            Assert.Equal(log, ErrorLog.FilePath);
            // The log was written 1200000 bytes long, which is over the clearing limit, so a
            // length of 0 shows that it was cleared and not just left alone.
            Assert.Equal(0, new FileInfo(log).Length);
            Assert.Equal(0, System.Convert.ToInt32(Application.GetSystemVariable("dwgcheck")));
            var menu = CommandLine.ContextMenus.Last();
            Assert.Equal("报建通", menu.Title);
            Assert.Equal(new[] { "启动", "退出" }, menu.MenuItems.Select(m => m.Text));
            Assert.Equal("加载自定义插件成功。自定义组: EvdaRen\n", CommandLine.Text.Substring(start));
        }
    }
}
