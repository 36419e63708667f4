/*
 * Builds per-building area tables into tabs, rolls them up into per-category summary grids, and
 * then derives site-wide economic indicators from those summaries. AddPageDb is called once per
 * building table; it finds or creates a tab in tabControl1 hosting a OneBuildControl and hands the
 * table to the control's type-specific Init method. btn_OneBuildStat_Click reads the last row of
 * each control's tables, builds one summary table per category ending in a "合计" row, and passes
 * each to InitHouse, InitBuss, InitBasement or InitOther. Each of these keeps the table it
 * received in its grid's Tag and binds the output of DataTableTo.Col2Row(dt, 0) as the visible
 * data. btn_GNP_Click reads the last rows of those Tag tables and of the table stored by InitGNP,
 * so InitGNP must run first or the click only alerts. Any summary grid without a Tag contributes
 * zeros.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System.Linq;
using EvdaRen.SysFunction;
using EvdaRen.Model;
using System.Data;

namespace EvdaRen
{
    public partial class StatFrm : System.Windows.Forms.Form
    {
        public StatFrm()
        {
            InitializeComponent();

        }

        private void StatFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the shared static reference on close so SysCommand.statfrm no longer points
            // at this closed form.
            SysCommand.statfrm = null;
        }

        /// <summary>
        /// Adds or refreshes the tab for one building table, keyed by dt.TableName. A table whose
        /// name already has a tab is reloaded into that tab's existing control rather than given a
        /// second tab.
        /// </summary>
        public void AddPageDb(DataTable dt, BuildType buildType)
        {

            //找到是哪个表  
            TabPage tabPage = null;
            // Scans from the last tab to the first, so if two tabs ever shared a name, the later
            // one would be chosen.
            for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
            {
                TabPage tp = tabControl1.TabPages[i];
                if (tp.Text == dt.TableName)
                {
                    tabPage = tp;
                    // Brings the matching tab to the front so the refreshed building is visible.
                    tabControl1.SelectedTab = tp;
                    break;

                }
            }

            EvdaRen.UIForm.OneBuildControl ctrl = null;
            if (tabPage == null)
            {
                tabPage = new TabPage();

                tabPage.Location = new System.Drawing.Point(4, 22);
                // New tabs are named from the table name; lookups above match on Text, not Name.
                tabPage.Name = "tabPage_OneBuild" + dt.TableName;
                tabPage.Padding = new System.Windows.Forms.Padding(3);
                tabPage.Size = new System.Drawing.Size(895, 518);
                tabPage.TabIndex = 1;
                tabPage.Text = dt.TableName;
                tabPage.UseVisualStyleBackColor = true;

                tabControl1.Controls.Add(tabPage);

                // The control fills the tab and is its only child, which the reuse branch below
                // and btn_OneBuildStat_Click depend on.
                ctrl = new EvdaRen.UIForm.OneBuildControl();
                ctrl.Dock = DockStyle.Fill;
                tabPage.Controls.Add(ctrl);

            }
            else
            {
                // Relies on the control being the first child of the tab; `as` yields null if it
                // is not a OneBuildControl.
                ctrl = tabPage.Controls[0] as EvdaRen.UIForm.OneBuildControl;


            }


            // Chooses which table slot of the control receives dt. A buildType outside these cases
            // still leaves a new, empty-content tab added above.
            switch (buildType)
            {
                case BuildType.住宅:
                    ctrl.InitHouse(dt);
                    break;
                case BuildType.商业:
                    ctrl.InitBuss(dt);
                    break;
                case BuildType.地下室:
                    ctrl.InitBasement(dt);
                    break;
                case BuildType.办公:
                    ctrl.InitOffice(dt);
                    break;
                case BuildType.厂房:
                    ctrl.InitFactory(dt);
                    break;
                case BuildType.其他:
                    ctrl.InitOther(dt);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Tag keeps the summary table as built, with its "合计" row last; btn_GNP_Click reads that
        /// last row. DataSource is nulled first so the grid drops its old binding before the new
        /// one is set. Index 0 of tabControl_all is the single-building page.
        /// </summary>
        public void InitHouse(DataTable dt)
        {
            dataGridView_House.DataSource = null;
            dataGridView_House.Tag = dt;
            // The grid shows this derived table, not dt itself, so edits to dt after binding do
            // not appear in the grid.
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dt, 0);

            dataGridView_House.DataSource = dtnew;
            tabControl_all.SelectedIndex = 0;
        }

        public void InitBuss(DataTable dt)
        {
            dataGridView_buss.DataSource = null;
            dataGridView_buss.Tag = dt;
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_buss.DataSource = dtnew;
            tabControl_all.SelectedIndex = 0;
        }

        public void InitBasement(DataTable dt)
        {
            dataGridView_Basement.DataSource = null;
            dataGridView_Basement.Tag = dt;
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_Basement.DataSource = dtnew;
           
            tabControl_all.SelectedIndex = 0;
        }

        public void InitOther(DataTable dt)
        {
            dataGridView_Other.DataSource = null;
            dataGridView_Other.Tag = dt;
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dt, 0);

            dataGridView_Other.DataSource = dtnew;
            tabControl_all.SelectedIndex = 0;
        }

        /// <summary>
        /// Stores the site-wide indicator table that btn_GNP_Click later updates in place.
        /// </summary>
        public void InitGNP(DataTable dt)
        {
            dataGridView_GNP.DataSource = null;
            // Re-attaches the page when it has been detached from tabControl_all. Setting Parent
            // appends it, so index 2 points at it only when the other two pages are present.
            if (tabPage_GNP.Parent == null)
            {
                tabPage_GNP.Parent = tabControl_all;
            }

            dataGridView_GNP.Tag = dt;
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dt, 0);

            dataGridView_GNP.DataSource = dtnew;
            tabControl_all.SelectedIndex = 2;
        }

        /// <summary>
        /// For every building tab, takes the last row of each table its control holds, treating it
        /// as that building's totals. It adds one row per building, labelled with the tab text, to
        /// the matching category table. Office and factory tables are not read here.
        /// </summary>
        private void btn_OneBuildStat_Click(object sender, EventArgs e)
        {
            //住宅单体表格    楼号  总建筑面积 占地面积 计容建筑面积 不计容建筑面积
            DataTable dtOne = Model.CommonTable.HouseTable();
            DataTable dtOneBuss = Model.CommonTable.BussTables();
            DataTable dtOneBaseMent = Model.CommonTable.BasementTables();
            DataTable dtOneOther = Model.CommonTable.OtherTables();

            foreach (TabPage item in tabControl1.TabPages)
            {
                var c = item.Controls[0] as EvdaRen.UIForm.OneBuildControl;

                if (c.HouseTable != null)
                {
                    var dt = c.HouseTable;
                    // These sub-areas are parsed as numbers because the "其他面积" column below is
                    // their sum. An empty or DBNull cell turns into an empty string, and
                    // double.Parse throws on it.
                    double dbzz = double.Parse(dt.Rows[dt.Rows.Count - 1]["计容面积[住宅面积]"].ToString());
                    double dbqt = double.Parse(dt.Rows[dt.Rows.Count - 1]["计容面积[其他用房面积]"].ToString());
                    double dbfj = double.Parse(dt.Rows[dt.Rows.Count - 1]["计容面积[风井]"].ToString());
                    double dbyt = double.Parse(dt.Rows[dt.Rows.Count - 1]["计容面积[阳台]"].ToString());
                    double dbyj = double.Parse(dt.Rows[dt.Rows.Count - 1]["计容面积[商业烟井]"].ToString());

                    DataRow dr = dtOne.NewRow();
                    dr["楼号"] = item.Text;
                    dr["总建筑面积"] = dt.Rows[dt.Rows.Count - 1]["建筑面积"];
                    dr["占地面积"] = dt.Rows[dt.Rows.Count - 1]["占地面积"];
                    dr["计容建筑面积"] = dt.Rows[dt.Rows.Count - 1]["计容面积"];
                    dr["计容建筑面积[住宅面积]"] = dbzz;
                    // Example: 其他用房 50 + 风井 10 + 阳台 30 + 商业烟井 5 gives 95.
                    dr["计容建筑面积[其他面积]"] = dbqt + dbfj + dbyt + dbyj;
                    dr["不计容建筑面积"] = dt.Rows[dt.Rows.Count - 1]["不计容面积"];


                    dtOne.Rows.Add(dr);

                }


                if (c.BussTable != null)
                {
                    var dt = c.BussTable;

                    DataRow dr = dtOneBuss.NewRow();
                    dr["楼号"] = item.Text;

                    dr["建筑面积"] = dt.Rows[dt.Rows.Count - 1]["建筑面积"];
                    dr["商业计容面积"] = dt.Rows[dt.Rows.Count - 1]["商业计容面积"];
                    dr["商业建筑面积"] = dt.Rows[dt.Rows.Count - 1]["商业建筑面积"];
                    dr["其他用房面积"] = dt.Rows[dt.Rows.Count - 1]["其他用房面积"];
                    dr["不计容面积"] = dt.Rows[dt.Rows.Count - 1]["不计容面积"];
                    dr["占地面积"] = dt.Rows[dt.Rows.Count - 1]["占地面积"];

                    dtOneBuss.Rows.Add(dr);

                }

                if (c.BasementTable != null)
                {
                    var dt = c.BasementTable;

                    DataRow dr = dtOneBaseMent.NewRow();
                    dr["楼号"] = item.Text;

                    dr["不计容面积[地下建筑面积]"] = dt.Rows[dt.Rows.Count - 1]["不计容面积[地下建筑面积]"];
                    dr["停车位（位数）"] = dt.Rows[dt.Rows.Count - 1]["停车位（位数）"];


                    dtOneBaseMent.Rows.Add(dr);

                }

                if (c.OtherTable != null)
                {
                    var dt = c.OtherTable;

                    DataRow dr = dtOneOther.NewRow();
                    dr["楼号"] = item.Text;

                    dr["总建筑面积"] = dt.Rows[dt.Rows.Count - 1]["总建筑面积"];
                    dr["总建筑面积[其他建筑面积]"] = dt.Rows[dt.Rows.Count - 1]["总建筑面积[其他建筑面积]"];
                    dr["占地面积"] = dt.Rows[dt.Rows.Count - 1]["占地面积"];
                    dr["计容面积"] = dt.Rows[dt.Rows.Count - 1]["计容面积"];
                    dr["不计容面积"] = dt.Rows[dt.Rows.Count - 1]["不计容面积"];

                    dtOneOther.Rows.Add(dr);

                }


            }

            //统计住宅
            DataRow drOne = dtOne.NewRow();
            // The sums below run before drOne is added, so the total row never counts itself.
            // Example: two buildings with 计容建筑面积 1200 and 800 give 2000. With no building rows
            // every sum is 0.
            drOne["楼号"] = "合计";
            drOne["总建筑面积"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["总建筑面积"].ToString()));
            drOne["占地面积"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));
            drOne["计容建筑面积"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["计容建筑面积"].ToString()));
            drOne["计容建筑面积[住宅面积]"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["计容建筑面积[住宅面积]"].ToString()));
            drOne["计容建筑面积[其他面积]"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["计容建筑面积[其他面积]"].ToString()));
            drOne["不计容建筑面积"] = dtOne.AsEnumerable().Sum(s => double.Parse(s["不计容建筑面积"].ToString()));

            dtOne.Rows.Add(drOne);

            // Each Init call stores its table in the grid's Tag; those tables are what
            // btn_GNP_Click reads.
            InitHouse(dtOne);

            //统计商业
            DataRow drBuss = dtOneBuss.NewRow();
            drBuss["楼号"] = "合计";

            drBuss["建筑面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["建筑面积"].ToString()));
            drBuss["商业计容面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["商业计容面积"].ToString()));
            drBuss["商业建筑面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["商业建筑面积"].ToString()));
            drBuss["其他用房面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["其他用房面积"].ToString()));
            drBuss["不计容面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["不计容面积"].ToString()));
            drBuss["占地面积"] = dtOneBuss.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));

            dtOneBuss.Rows.Add(drBuss);

            InitBuss(dtOneBuss);

            //统计地下室
            DataRow drBase = dtOneBaseMent.NewRow();
            drBase["楼号"] = "合计";
            drBase["不计容面积[地下建筑面积]"] = dtOneBaseMent.AsEnumerable().Sum(s => double.Parse(s["不计容面积[地下建筑面积]"].ToString()));
            // Parking counts are summed as doubles like the areas, so the total is stored as a
            // double.
            drBase["停车位（位数）"] = dtOneBaseMent.AsEnumerable().Sum(s => double.Parse(s["停车位（位数）"].ToString()));

            dtOneBaseMent.Rows.Add(drBase);

            InitBasement(dtOneBaseMent);


            //统计其他建筑
            DataRow drOther = dtOneOther.NewRow();
            drOther["楼号"] = "合计";
            drOther["总建筑面积"] = dtOneOther.AsEnumerable().Sum(s => double.Parse(s["总建筑面积"].ToString()));
            drOther["总建筑面积[其他建筑面积]"] = dtOneOther.AsEnumerable().Sum(s => double.Parse(s["总建筑面积[其他建筑面积]"].ToString()));
            drOther["占地面积"] = dtOneOther.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));
            drOther["计容面积"] = dtOneOther.AsEnumerable().Sum(s => double.Parse(s["计容面积"].ToString()));
            drOther["不计容面积"] = dtOneOther.AsEnumerable().Sum(s => double.Parse(s["不计容面积"].ToString()));

            dtOneOther.Rows.Add(drOther);

            InitOther(dtOneOther);

            // Index 1 of tabControl_all is the summary page.
            tabControl_all.SelectedIndex = 1;

        }

        /// <summary>
        /// Reads the "合计" row (the last row) of each summary table held in the grids' Tags. Any
        /// category whose Tag is null stays at zero. The computed figures overwrite cells in the
        /// last row of the stored indicator table.
        /// </summary>
        private void btn_GNP_Click(object sender, EventArgs e)
        {
            //住宅总平经济
            double dbResi_jrzzj = 0, dbResi_jrzzqt = 0, dbResi_zdmj = 0, dbResi_Bjrzzj = 0, dbResi_zj = 0, dbResi_RjTotal = 0;
            var dtHouse = dataGridView_House.Tag as DataTable;
            if (dtHouse != null)
            {
                // Indexing Rows.Count - 1 assumes at least one row, which the summary handler
                // guarantees by always appending "合计".
                dbResi_zj = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["总建筑面积"].ToString());
                dbResi_RjTotal = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["计容建筑面积"].ToString());
                dbResi_jrzzj = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["计容建筑面积[住宅面积]"].ToString());
                dbResi_jrzzqt = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["计容建筑面积[其他面积]"].ToString());
                dbResi_Bjrzzj = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["不计容建筑面积"].ToString());
                dbResi_zdmj = double.Parse(dtHouse.Rows[dtHouse.Rows.Count - 1]["占地面积"].ToString());
            }

            //商业总平经济
            double dbss_jrzj = 0, dbss_qtrf = 0, dbss_bjrzzj = 0, dbss_sjzdpm = 0, dbss_zjrzzj = 0;

            var dtBuss = dataGridView_buss.Tag as DataTable;
            if (dtBuss != null)
            {
                dbss_zjrzzj = double.Parse(dtBuss.Rows[dtBuss.Rows.Count - 1]["建筑面积"].ToString());
                dbss_jrzj = double.Parse(dtBuss.Rows[dtBuss.Rows.Count - 1]["商业计容面积"].ToString());
                dbss_qtrf = double.Parse(dtBuss.Rows[dtBuss.Rows.Count - 1]["其他用房面积"].ToString());
                dbss_bjrzzj = double.Parse(dtBuss.Rows[dtBuss.Rows.Count - 1]["不计容面积"].ToString());
                dbss_sjzdpm = double.Parse(dtBuss.Rows[dtBuss.Rows.Count - 1]["占地面积"].ToString());
            }


            //地下室总平指标
            double dbbase_bjrzdx = 0, dbbase_tcw = 0, dbbase_bjrzzj = 0;
            var dtbase = dataGridView_Basement.Tag as DataTable;
            if (dtbase != null)
            {
                // The same column feeds two variables. dbbase_bjrzzj goes into total floor area,
                // and dbbase_bjrzdx goes into the non-counted totals and the underground figure.
                dbbase_bjrzzj = double.Parse(dtbase.Rows[dtbase.Rows.Count - 1]["不计容面积[地下建筑面积]"].ToString());
                dbbase_bjrzdx = double.Parse(dtbase.Rows[dtbase.Rows.Count - 1]["不计容面积[地下建筑面积]"].ToString());
                dbbase_tcw = double.Parse(dtbase.Rows[dtbase.Rows.Count - 1]["停车位（位数）"].ToString());

            }

            //其他建筑
            double dbOther_zjrzzj = 0, dbOther_sjzdpm = 0, dbOther_jrzzj = 0, dbOther_bjrzzj = 0;
            var dtOther = dataGridView_Other.Tag as DataTable;
            if (dtOther != null)
            {
                dbOther_zjrzzj = double.Parse(dtOther.Rows[dtOther.Rows.Count - 1]["总建筑面积"].ToString());
                dbOther_jrzzj = double.Parse(dtOther.Rows[dtOther.Rows.Count - 1]["计容面积"].ToString());
                dbOther_bjrzzj = double.Parse(dtOther.Rows[dtOther.Rows.Count - 1]["不计容面积"].ToString());
                dbOther_sjzdpm = double.Parse(dtOther.Rows[dtOther.Rows.Count - 1]["占地面积"].ToString());
            }


            var dtGNP = dataGridView_GNP.Tag as DataTable;
            // The category reads above run before this check, so a parse failure there surfaces
            // before this alert can be shown.
            if (dtGNP == null)
            {
                BaseTools.CoutTool.Alert("请先统计“总平经济指标表”!");
                return;
            }


            // Counted area is residential counted total plus commercial counted area plus other
            // counted area. Example: 30000 + 5000 + 1000 = 36000.
            double dbjrztj = dbResi_RjTotal + dbss_jrzj + dbOther_jrzzj;
            double dbbjrztjj = dbbase_bjrzdx + dbResi_Bjrzzj + dbss_bjrzzj + dbOther_bjrzzj;

            //规划总用地
            double dbjhzydd = double.Parse(dtGNP.Rows[dtGNP.Rows.Count - 1]["规划总用地"].ToString());
            double dbjdchw = double.Parse(dtGNP.Rows[dtGNP.Rows.Count - 1]["机动车总泊位[地上停车位]"].ToString());

            // Total floor area adds every category's total, including the underground area.
            dtGNP.Rows[dtGNP.Rows.Count - 1]["总建筑面积"] = dbOther_zjrzzj + dbbase_bjrzzj + dbResi_zj + dbss_zjrzzj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["计容建筑面积"] = dbjrztj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["计容建筑面积[住宅面积]"] = dbResi_jrzzj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["计容建筑面积[商业面积]"] = dbss_jrzj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["计容建筑面积[其他面积]"] = dbResi_jrzzqt + dbss_qtrf + dbOther_jrzzj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["不计容面积"] = dbbjrztjj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["不计容面积[地下建筑面积]"] = dbbase_bjrzdx;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["不计容面积[公共开放]"] = dbResi_Bjrzzj + dbss_bjrzzj;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["不计容面积[其他面积]"] = 0;
            // Plot ratio is counted area divided by planned site area, rounded to 3 decimals.
            // Example: 36000 / 12000 = 3.0. A zero site area gives Infinity or NaN through double
            // division rather than an exception.
            dtGNP.Rows[dtGNP.Rows.Count - 1]["容积率"] = Math.Round(dbjrztj / dbjhzydd, 3);

            dtGNP.Rows[dtGNP.Rows.Count - 1]["首层建筑占地面积"] = dbResi_zdmj + dbss_sjzdpm + dbOther_sjzdpm;
            // Example: 120 surface spaces plus 380 underground spaces gives 500. The surface
            // figure is only read, never written, so repeated clicks give the same result instead
            // of accumulating.
            dtGNP.Rows[dtGNP.Rows.Count - 1]["机动车总泊位"] = dbjdchw + dbbase_tcw;
            dtGNP.Rows[dtGNP.Rows.Count - 1]["机动车总泊位[地下停车位]"] = dbbase_tcw;



            // Rebinds a fresh derived copy so the grid shows the values just written into the Tag
            // table.
            DataTable dtnew = SysFunction.DataTableTo.Col2Row(dtGNP, 0);
            dataGridView_GNP.DataSource = dtnew;


        }
    }
}
