/*
 * Drives the 报建通 panel the way a user would. Panel.Get runs GT_QD and returns the visible form
 * with that title. Find searches that form's nested controls by name, and Click presses a button
 * and then runs the command it issued. The tests cover showing and hiding the panel through
 * commands and the context menu, isolating layers with the check box, tagging an apartment and its
 * balcony with one key and group, and the crossing-point output of ttt.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using BaseTools;
using EvdaRen.CommonFunc;
using Xunit;

namespace EvdaRen.Tests
{
    /// <summary>
    /// 报建通面板：用GT_QD显示后，像用户一样点其中的按钮
    /// </summary>
    internal static class Panel
    {
        public static Form Get()
        {
            // Running GT_QD before every lookup makes sure the panel is shown, and Last picks the
            // most recent matching form in OpenForms.
            Cad.Run("GT_QD\n");
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().Last(f => f.Visible && f.Text == "报建通");
        }

        /// <summary>
        /// Controls.Find with true also searches child controls, and [0] throws when no control has
        /// that name.
        /// </summary>
        public static T Find<T>(string name) where T : Control => (T)Get().Controls.Find(name, true)[0];

        /// <summary>点按钮并运行它发出的命令，返回写出的内容</summary>
        public static string Click(string name)
        {
            Find<Button>(name).PerformClick();
            // The empty script adds no input and only lets the command queued by the click run, so
            // its output can be returned.
            return Cad.Run("");
        }
    }

    public class PanelTests
    {
        [Fact]
        public void Panel_shown_and_hidden_by_commands_and_menu()
        {
            Cad.Open(null);
            var menu = CommandLine.ContextMenus.Last().MenuItems;
            // Index 1 is 退出 and index 0 is 启动, which is the menu order that LoadTests asserts.
            menu[1].PerformClick();   // 退出
            // The click only issues a command, so Cad.Run has to run it before LeftPs can be
            // checked for null.
            Cad.Run("");
            Assert.Null(FrameInit.LeftPs);
            menu[0].PerformClick();   // 启动
            Assert.Contains("≡ 报建通插件加载成功！≡", Cad.Run(""));
            Assert.True(FrameInit.LeftPs.Visible);
            Assert.Equal(1, FrameInit.LeftPs.Count);
            Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last(f => f.Visible && f.Text == "报建通");
            Assert.Equal("单体住宅楼层统计", form.Controls.Find("btn_House", true)[0].Text);
            Cad.Run("GT_TC\n");
            Assert.Null(FrameInit.LeftPs);
            // The form reference was taken while the panel was shown, so it can still be checked
            // after GT_TC has cleared LeftPs.
            Assert.False(form.Visible);
            Cad.Run("GT_QD\n");
            Assert.True(FrameInit.LeftPs.Visible);
        }

        [Fact]
        public void ShowLayer_check_box_turns_other_layers_off_and_all_on()
        {
            Cad.Open("building.dxf");
            DrawAreaHatch.Drawing("雨棚", 500, 1000);
            string[] names = { "图框", "层高", "住宅建筑面积", "雨棚_Hatch" };
            var box = Panel.Find<CheckBox>("btn_ShowLayer");
            // Checking the box turns off 图框 and 层高 and leaves 住宅建筑面积 and the hatch layer made by
            // DrawAreaHatch on. Unchecking it turns every layer back on.
            box.Checked = true;
            Assert.Equal(new[] { true, true, false, false }, names.Select(n => LayerTool.GetLayer(n).IsOff));
            box.Checked = false;
            Assert.Equal(new[] { false, false, false, false }, names.Select(n => LayerTool.GetLayer(n).IsOff));
        }

        [Fact]
        public void HuxingYangtai_tags_apartment_and_balconies_with_one_key_and_groups_them()
        {
            Document doc = Cad.Open("building.dxf");
            // pick the house outline on its left edge, then a window around the balcony
            Cad.Run("btn_HuxingYangtaiCorrelation\n1000,5000\n10900,900\n13100,3100\n\n");
            // The house is the outline whose left edge is at X 1000, which matches the pick point
            // in the script. The drawing must hold exactly one entity on 阳台计半.
            Entity house = Dwg.On("住宅建筑面积").First(e => e.GeometricExtents.MinPoint.X == 1000), balcony = Dwg.On("阳台计半").Single();
            string key = house.GetXdata();
            Assert.StartsWith("户型", key);
            Assert.Equal(key, balcony.GetXdata());
            // The shared key is also the name of a group in the group dictionary, and that group
            // must hold the house first and the balcony second.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var groups = (DBDictionary)tr.GetObject(doc.Database.GroupDictionaryId, OpenMode.ForRead);
                var g = (Group)tr.GetObject(groups.GetAt(key), OpenMode.ForRead);
                Assert.Equal(new[] { house.ObjectId, balcony.ObjectId }, g.GetAllEntityIds());
            }
        }

        [Fact]
        public void Ttt_prints_the_crossings_of_the_first_two_selected()
        {
            Cad.Open("site.dxf");
            // The two points form a selection window and the empty line ends the selection. The
            // output must report 2 found and print each crossing on a line of its own.
            string text = Cad.Run("ttt\n119,59\n136,76\n\n");
            Assert.Contains("2 found", text);
            Assert.Contains("\n130,65\n", text);
            Assert.Contains("\n125,70\n", text);
        }
    }
}
