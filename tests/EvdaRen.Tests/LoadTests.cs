using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace EvdaRen.Tests
{
    public class LoadTests
    {
        [Fact]
        public void Load_registers_menu_titled_from_settings_and_sets_dwgcheck()
        {
            int start = CommandLine.Text.Length;
            Cad.Open("site.dxf");
            var menu = CommandLine.ContextMenus.Last();
            Assert.Equal("报建通", menu.Title);
            Assert.Equal(new[] { "启动", "退出" }, menu.MenuItems.Select(m => m.Text));
            Assert.Equal(0, System.Convert.ToInt32(Application.GetSystemVariable("dwgcheck")));
        }
    }
}
