/*
 * Runs the statistics commands on the test drawings and reads the DataTables stored in the Tag of
 * the result grids. The helpers search SysCommand.statfrm for controls, pick a building page by
 * its tab text, and read a column as strings or as numbers rounded to 6 places. Fresh closes any
 * earlier form before it opens a drawing and runs a script. The summary needs building pages to
 * exist before btn_OneBuildStat, and the site indices need a btn_GNP run on the site drawing
 * first.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvdaRen.UIForm;
using Xunit;

namespace EvdaRen.Tests
{
    public class StatisticsTests
    {
        /// <summary>
        /// With no within the search starts at SysCommand.statfrm, so a statistics command must
        /// have opened that form first.
        /// </summary>
        static Control Find(string name, Control within = null) => (within ?? SysCommand.statfrm).Controls.Find(name, true)[0];

        /// <summary>
        /// Single throws if two tabs share a name, which is one reason the tests start from a
        /// closed form.
        /// </summary>
        static OneBuildControl Page(string name) =>
            (OneBuildControl)((TabControl)Find("tabControl1")).TabPages.Cast<TabPage>().Single(p => p.Text == name).Controls[0];

        /// <summary>单体汇总页上表格的原表</summary>
        static DataTable Summary(string grid) => (DataTable)Find(grid, Find("tabPage_StatBuild")).Tag;

        static string[] Col(DataTable t, string c) => t.Rows.Cast<DataRow>().Select(r => r[c].ToString()).ToArray();

        /// <summary>
        /// Rounding to 6 places removes floating-point noise from sums such as 0.02 x 4.
        /// </summary>
        static double[] Num(DataTable t, string c) => Col(t, c).Select(s => Math.Round(double.Parse(s), 6)).ToArray();

        static void Click(string button) => ((Button)Find(button)).PerformClick();

        /// <summary>关掉统计窗口，再打开图纸运行脚本</summary>
        static void Fresh(string dwg, string script)
        {
            SysCommand.statfrm?.Close();
            Cad.Open(dwg);
            Cad.Run(script);
        }

        [Fact]
        public void 单体住宅楼层统计_rows_per_frame_and_total()
        {
            // The text after the command becomes the page's tab text.
            Fresh("building.dxf", "btn_House\n1#\n");
            DataTable t = Page("1#").HouseTable;
            Assert.Equal(new[] { "1", "2~5", "屋顶1", "合计" }, Col(t, "层数"));
            // heights 4.5 (1), 3 (2), 0 (top mark); 2~5 stands for 4 storeys
            Assert.Equal(new[] { "4.5", "12", "0", "" }, Col(t, "层高"));
            // A 4.5 height falls in the 1.5 band of GetNUm, and the other rows use 1.
            Assert.Equal(new[] { "1.5", "1", "1", "" }, Col(t, "系数"));
            // 1: house 100 + balcony 4 / 2 + canopy 1 / 2; 2~5: 100 x 4; roof: plant room 20
            Assert.Equal(new[] { 102.5, 400, 20, 522.5 }, Num(t, "建筑面积"));
            // Storey 1 counts house 100 plus half the balcony, 2, giving 102 x 1.5 = 153. The
            // canopy's half is left out, 2~5 gives 400 and the roof gives 0, so the total is 553.
            Assert.Equal(new[] { 153.0, 400, 0, 553 }, Num(t, "计容面积"));
            Assert.Equal(new[] { 0.5, 0, 20, 20.5 }, Num(t, "不计容面积"));
            Assert.Equal(new[] { 2.0, 0, 0, 2 }, Num(t, "计容面积[阳台]"));
            // Only storey 1 has a footprint.
            Assert.Equal(new[] { 60.0, 0, 0, 60 }, Num(t, "占地面积"));
        }

        [Fact]
        public void 住宅_parts_counted_and_not_counted_halves_rounded_before_the_multiplier()
        {
            SysCommand.statfrm?.Close();
            Cad.Open("building.dxf");
            Dwg.Rect("风井", 16000, 1000, 18000, 2000);        // 2 m2 in 1 (系数 1.5)
            Dwg.Rect("架空层", 16000, 3000, 18000, 8000);      // 10 m2 in 1
            Dwg.Rect("阳台计全", 52000, 1000, 53000, 2000);    // 1 m2 in 2~5
            Dwg.Rect("雨棚", 54000, 1000, 54100, 1340);        // 0.034 m2 in 2~5: 0.017 -> 0.02, x 4
            Cad.Run("btn_House\n2#\n");
            DataTable t = Page("2#").HouseTable;
            // Storey 1: 100 + 2 (half the balcony) + 2 (shaft) = 104, then x 1.5 = 156. Storeys
            // 2~5: (100 + 1 full balcony) x 4 = 404.
            Assert.Equal(new[] { "104", "404", "0", "" }, Col(t, "计容面积[无系数]"));
            Assert.Equal(new[] { 156.0, 404, 0, 560 }, Num(t, "计容面积"));
            // Storey 1: pilotis 10 + canopy 0.5. Storeys 2~5: 0.02 x 4. Roof: 20. Total 30.58.
            Assert.Equal(new[] { 10.5, 0.08, 20, 30.58 }, Num(t, "不计容面积"));
            Assert.Equal(new[] { 0.5, 0.08, 0, 0.58 }, Num(t, "建筑面积[雨棚]"));
            // Half of the 4 m2 balcony on storey 1, and the full 1 m2 balcony on each of 4
            // storeys.
            Assert.Equal(new[] { 2.0, 4, 0, 6 }, Num(t, "建筑面积[阳台]"));
            Assert.Equal(new[] { 2.0, 0, 0, 2 }, Num(t, "计容面积[风井]"));
        }

        [Fact]
        public void 单体商业统计_without_storey_marks()
        {
            Fresh("building.dxf", "btn_buss\nS1\n");
            DataTable t = Page("S1").BussTable;
            Assert.Equal(new[] { "1", "合计" }, Col(t, "名称"));
            // The drawing has no commercial storey marks, so the height falls back to this text
            // and the multiplier to 1.
            Assert.Equal(new[] { "未识别[未匹配到层高]", "" }, Col(t, "层高"));
            Assert.Equal(new[] { "1", "" }, Col(t, "系数"));
            // 204 is the 200 commercial area plus the 4 of other rooms, with multiplier 1.
            Assert.Equal(new[] { 204.0, 204 }, Num(t, "商业计容面积"));
            Assert.Equal(new[] { 200.0, 200 }, Num(t, "商业建筑面积"));
            Assert.Equal(new[] { 4.0, 4 }, Num(t, "其他用房面积"));
            Assert.Equal(new[] { 0.0, 0 }, Num(t, "不计容面积"));
        }

        [Fact]
        public void 单体地下室统计_area_and_weighted_parking()
        {
            SysCommand.statfrm?.Close();
            Cad.Open("building.dxf");
            // The drawing alone counts 5.2 spaces in B1, as the summary test shows. These three
            // add 2 + 3.5 + 1 to make 11.7.
            Dwg.Rect("中型车位", 15000, -28000, 17000, -23000);
            Dwg.Rect("铰接车位", 18000, -28000, 20000, -23000);
            Dwg.Rect("子母车位", 21000, -28000, 23000, -23000);
            Cad.Run("btn_Basement\nB1\n");
            DataTable t = Page("B1").BasementTable;
            Assert.Equal(new[] { "1", "合计" }, Col(t, "地下室层数"));
            Assert.Equal(new[] { 200.0, 200 }, Num(t, "不计容面积[地下建筑面积]"));
            // 微型 0.7 + 2 x 小型 1 + 中型 2 + 大型 2.5 + 铰接 3.5 + 子母 1
            Assert.Equal(new[] { 11.7, 11.7 }, Num(t, "停车位（位数）"));
        }

        [Fact]
        public void 单体其他统计_all_counted()
        {
            Fresh("building.dxf", "btn_Other\nO1\n");
            DataTable t = Page("O1").OtherTable;
            Assert.Equal(new[] { "1", "合计" }, Col(t, "名称"));
            Assert.Equal(new[] { 25.0, 25 }, Num(t, "总建筑面积"));
            Assert.Equal(new[] { 25.0, 25 }, Num(t, "计容面积"));
            Assert.Equal(new[] { 0.0, 0 }, Num(t, "不计容面积"));
        }

        [Fact]
        public void 总平经济指标统计_site_area_green_ratio_and_parking()
        {
            Fresh("site.dxf", "btn_GNP\n");
            var t = (DataTable)Find("dataGridView_GNP").Tag;
            Assert.Equal(new[] { "计量单位", "数值" }, Col(t, "项目"));
            // Row 0 holds the units and row 1 holds the values.
            Assert.Equal("20000", t.Rows[1]["规划总用地"]);
            // The ratio is stored as a percentage: 0.06 becomes 6.
            Assert.Equal("6", t.Rows[1]["绿地率"]);   // 1200 / 20000
            Assert.Equal(2.7, double.Parse(t.Rows[1]["机动车总泊位[地上停车位]"].ToString()), 6);   // 微型 0.7 + 2 x 小型 1
            // Running GNP selects the third tab, while the summary button selects the second.
            Assert.Equal(2, ((TabControl)Find("tabControl_all")).SelectedIndex);
        }

        [Fact]
        public void 单体汇总_sums_every_building_page()
        {
            // Both house pages come from the same drawing, so their rows are the same.
            Fresh("building.dxf", "btn_House\n1#\nbtn_House\n2#\nbtn_buss\nS1\nbtn_Basement\nB1\nbtn_Other\nO1\n");
            Click("btn_OneBuildStat");
            DataTable h = Summary("dataGridView_House");
            Assert.Equal(new[] { "1#", "2#", "合计" }, Col(h, "楼号"));
            Assert.Equal(new[] { 522.5, 522.5, 1045 }, Num(h, "总建筑面积"));
            Assert.Equal(new[] { 553.0, 553, 1106 }, Num(h, "计容建筑面积"));
            Assert.Equal(new[] { 500.0, 500, 1000 }, Num(h, "计容建筑面积[住宅面积]"));
            Assert.Equal(new[] { 2.0, 2, 4 }, Num(h, "计容建筑面积[其他面积]"));
            Assert.Equal(new[] { 20.5, 20.5, 41 }, Num(h, "不计容建筑面积"));
            Assert.Equal(new[] { "S1|204", "合计|204" }, Summary("dataGridView_buss").Rows.Cast<DataRow>().Select(r => r["楼号"] + "|" + r["商业计容面积"]));
            // No spaces were added here, so B1 keeps the drawing's own 5.2.
            Assert.Equal(new[] { "B1|5.2", "合计|5.2" }, Summary("dataGridView_Basement").Rows.Cast<DataRow>().Select(r => r["楼号"] + "|" + r["停车位（位数）"]));
            Assert.Equal(new[] { "O1|25", "合计|25" }, Summary("dataGridView_Other").Rows.Cast<DataRow>().Select(r => r["楼号"] + "|" + r["总建筑面积"]));
            Assert.Equal(1, ((TabControl)Find("tabControl_all")).SelectedIndex);
        }

        [Fact]
        public void 总平经济指标_totals_floor_area_ratio_and_parking_after_GNP()
        {
            // Only building pages exist so far, with no site table yet.
            Fresh("building.dxf", "btn_House\n1#\nbtn_Basement\nB1\n");
            int start = Autodesk.AutoCAD.ApplicationServices.CommandLine.Text.Length;
            // Pressing GNP before the site table exists only prints a prompt.
            Click("btn_GNP");
            Assert.Contains("请先统计“总平经济指标表”!", Autodesk.AutoCAD.ApplicationServices.CommandLine.Text.Substring(start));
            // The statistics form stays open across drawings, so the building pages made from
            // building.dxf are combined with site.dxf's table.
            Cad.Open("site.dxf");
            Cad.Run("btn_GNP\n");
            Click("btn_OneBuildStat");
            Click("btn_GNP");
            DataRow r = ((DataTable)Find("dataGridView_GNP").Tag).Rows[1];
            // 容积率 553 / 20000 = 0.02765 is expected as 0.028, so the table holds it rounded to
            // three places.
            string[] cols = { "总建筑面积", "计容建筑面积", "计容建筑面积[住宅面积]", "计容建筑面积[其他面积]", "不计容面积", "不计容面积[地下建筑面积]", "容积率", "首层建筑占地面积", "机动车总泊位", "机动车总泊位[地下停车位]", "绿地率" };
            // 522.5 + 200; 553; 500; 2; 20.5 + 200; 200; 553 / 20000; 60; 2.7 + 5.2; 5.2; 6
            Assert.Equal(new[] { 722.5, 553, 500, 2, 220.5, 200, 0.028, 60, 7.9, 5.2, 6 }, cols.Select(c => Math.Round(double.Parse(r[c].ToString()), 6)));
            // an other building (O1, 25 counted) adds to 计容建筑面积 and to its 其他面积 part
            Cad.Open("building.dxf");
            Cad.Run("btn_Other\nO1\n");
            Click("btn_OneBuildStat");
            Click("btn_GNP");
            // r was taken before the rerun, so the test needs the same row to be updated in place:
            // 553 + 25 = 578 and 2 + 25 = 27.
            Assert.Equal(new[] { 578.0, 27 }, new[] { "计容建筑面积", "计容建筑面积[其他面积]" }.Select(c => double.Parse(r[c].ToString())));
        }
    }
}
