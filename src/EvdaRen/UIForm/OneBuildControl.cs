/*
 * A tabbed control that shows building-type tables transposed, with each tab page hidden until its
 * data arrives. Each Init method stores the caller's DataTable in its grid's Tag, which the table
 * properties read back. It then binds a transposed copy made by DataTableTo.Col2Row, with the
 * first column as the header. Grid edits therefore change only the copy and not the tagged table.
 * On the house and commercial grids, editing one coefficient row recomputes the product row below
 * it and a total across the columns.
 */
#region 引用
using System.Data;
using System.Windows.Forms;
#endregion

namespace EvdaRen.UIForm
{
    /// <summary>
    /// 单体工具
    /// </summary>
    public class OneBuildControl : System.Windows.Forms.UserControl
    {
        private TabControl tabControl_all;
        private TabPage tabPage_House;
        private TabPage tabPage_buss;
        private DataGridView dataGridView_buss;
        private TabPage tabPage_Basement;
        private DataGridView dataGridView_Basement;
        private TabPage tabPage_Other;
        private DataGridView dataGridView_Other;
        private TabPage tabPage_Factory;
        private TabPage tabPage_Office;
        private DataGridView dataGridView_House;
        private DataGridView dataGridView_Office;
        private DataGridView dataGridView_Factory;
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public OneBuildControl()
        {
            InitializeComponent();
            // Detaching a page removes it from the tab strip. The matching Init method reattaches
            // it, so only pages that received data show, in the order their Init methods were
            // called.
            tabPage_House.Parent = null;
            tabPage_buss.Parent = null;
            tabPage_Basement.Parent = null;
            tabPage_Office.Parent = null;
            tabPage_Factory.Parent = null;
            tabPage_Other.Parent = null;
        }

        public DataTable HouseTable
        {
            // Returns the untransposed table passed to InitHouse, or null before InitHouse has
            // run.
            get { return dataGridView_House.Tag as DataTable; }
        }

        public DataTable BussTable
        {
            get { return dataGridView_buss.Tag as DataTable; }
        }

        public DataTable BasementTable
        {
            get { return dataGridView_Basement.Tag as DataTable; }
        }

        public DataTable OtherTable
        {
            get { return dataGridView_Other.Tag as DataTable; }
        }

        public void InitHouse(DataTable dt)
        {
            // Unbinding first lets the grid drop its old columns before the new copy is bound.
            dataGridView_House.DataSource = null;
            tabPage_House.Parent = tabControl_all;
            dataGridView_House.Tag = dt;
            // With column 0 as the head, the first column's values name the grid's columns and
            // each other source column becomes a grid row.
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_House.DataSource = dt2;
        }

        public void InitBuss(DataTable dt)
        {
            dataGridView_buss.DataSource = null;
            tabPage_buss.Parent = tabControl_all;
            dataGridView_buss.Tag = dt;
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_buss.DataSource = dt2;
        }

        public void InitBasement(DataTable dt)
        {
            dataGridView_Basement.DataSource = null;
            tabPage_Basement.Parent = tabControl_all;
            dataGridView_Basement.Tag = dt;
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_Basement.DataSource = dt2;
        }

        public void InitOffice(DataTable dt)
        {
            dataGridView_Office.DataSource = null;
            tabPage_Office.Parent = tabControl_all;
            dataGridView_Office.Tag = dt;
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_Office.DataSource = dt2;
        }

        public void InitFactory(DataTable dt)
        {
            dataGridView_Factory.DataSource = null;
            tabPage_Factory.Parent = tabControl_all;
            dataGridView_Factory.Tag = dt;
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_Factory.DataSource = dt2;
        }

        public void InitOther(DataTable dt)
        {
            dataGridView_Other.DataSource = null;
            tabPage_Other.Parent = tabControl_all;
            dataGridView_Other.Tag = dt;
            var dt2 = SysFunction.DataTableTo.Col2Row(dt, 0);
            dataGridView_Other.DataSource = dt2;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases any designer components, then lets the base control dispose its child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl_all = new System.Windows.Forms.TabControl();
            this.tabPage_House = new System.Windows.Forms.TabPage();
            this.tabPage_buss = new System.Windows.Forms.TabPage();
            this.tabPage_Basement = new System.Windows.Forms.TabPage();
            this.tabPage_Other = new System.Windows.Forms.TabPage();
            this.tabPage_Factory = new System.Windows.Forms.TabPage();
            this.tabPage_Office = new System.Windows.Forms.TabPage();
            this.dataGridView_House = new System.Windows.Forms.DataGridView();
            this.dataGridView_Office = new System.Windows.Forms.DataGridView();
            this.dataGridView_Factory = new System.Windows.Forms.DataGridView();
            this.dataGridView_buss = new System.Windows.Forms.DataGridView();
            this.dataGridView_Basement = new System.Windows.Forms.DataGridView();
            this.dataGridView_Other = new System.Windows.Forms.DataGridView();
            this.tabControl_all.SuspendLayout();
            this.tabPage_House.SuspendLayout();
            this.tabPage_buss.SuspendLayout();
            this.tabPage_Basement.SuspendLayout();
            this.tabPage_Other.SuspendLayout();
            this.tabPage_Factory.SuspendLayout();
            this.tabPage_Office.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_House)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Office)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Factory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_buss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Basement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Other)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_all
            // 
            this.tabControl_all.Controls.Add(this.tabPage_House);
            this.tabControl_all.Controls.Add(this.tabPage_buss);
            this.tabControl_all.Controls.Add(this.tabPage_Basement);
            this.tabControl_all.Controls.Add(this.tabPage_Office);
            this.tabControl_all.Controls.Add(this.tabPage_Factory);
            this.tabControl_all.Controls.Add(this.tabPage_Other);
            this.tabControl_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_all.Location = new System.Drawing.Point(0, 0);
            this.tabControl_all.Multiline = true;
            this.tabControl_all.Name = "tabControl_all";
            this.tabControl_all.SelectedIndex = 0;
            this.tabControl_all.Size = new System.Drawing.Size(759, 556);
            this.tabControl_all.TabIndex = 2;
            // 
            // tabPage_House
            // 
            this.tabPage_House.Controls.Add(this.dataGridView_House);
            this.tabPage_House.Location = new System.Drawing.Point(4, 22);
            this.tabPage_House.Name = "tabPage_House";
            this.tabPage_House.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_House.Size = new System.Drawing.Size(751, 530);
            this.tabPage_House.TabIndex = 1;
            this.tabPage_House.Text = "单体住宅";
            this.tabPage_House.UseVisualStyleBackColor = true;
            // 
            // tabPage_buss
            // 
            this.tabPage_buss.Controls.Add(this.dataGridView_buss);
            this.tabPage_buss.Location = new System.Drawing.Point(4, 22);
            this.tabPage_buss.Name = "tabPage_buss";
            this.tabPage_buss.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_buss.Size = new System.Drawing.Size(751, 530);
            this.tabPage_buss.TabIndex = 3;
            this.tabPage_buss.Text = "单体商业";
            this.tabPage_buss.UseVisualStyleBackColor = true;
            // 
            // tabPage_Basement
            // 
            this.tabPage_Basement.Controls.Add(this.dataGridView_Basement);
            this.tabPage_Basement.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Basement.Name = "tabPage_Basement";
            this.tabPage_Basement.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Basement.Size = new System.Drawing.Size(751, 530);
            this.tabPage_Basement.TabIndex = 2;
            this.tabPage_Basement.Text = "单体地下室";
            this.tabPage_Basement.UseVisualStyleBackColor = true;
            // 
            // tabPage_Other
            // 
            this.tabPage_Other.Controls.Add(this.dataGridView_Other);
            this.tabPage_Other.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Other.Name = "tabPage_Other";
            this.tabPage_Other.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Other.Size = new System.Drawing.Size(751, 530);
            this.tabPage_Other.TabIndex = 4;
            this.tabPage_Other.Text = "单体其他";
            this.tabPage_Other.UseVisualStyleBackColor = true;
            // 
            // tabPage_Factory
            // 
            this.tabPage_Factory.Controls.Add(this.dataGridView_Factory);
            this.tabPage_Factory.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Factory.Name = "tabPage_Factory";
            this.tabPage_Factory.Size = new System.Drawing.Size(751, 530);
            this.tabPage_Factory.TabIndex = 5;
            this.tabPage_Factory.Text = "单体厂房";
            this.tabPage_Factory.UseVisualStyleBackColor = true;
            // 
            // tabPage_Office
            // 
            this.tabPage_Office.Controls.Add(this.dataGridView_Office);
            this.tabPage_Office.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Office.Name = "tabPage_Office";
            this.tabPage_Office.Size = new System.Drawing.Size(751, 530);
            this.tabPage_Office.TabIndex = 6;
            this.tabPage_Office.Text = "单体办公";
            this.tabPage_Office.UseVisualStyleBackColor = true;
            // 
            // dataGridView_House
            // 
            this.dataGridView_House.AllowUserToAddRows = false;
            this.dataGridView_House.AllowUserToDeleteRows = false;
            this.dataGridView_House.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_House.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_House.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_House.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_House.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_House.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_House.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_House.Name = "dataGridView_House";
            this.dataGridView_House.RowTemplate.Height = 23;
            this.dataGridView_House.Size = new System.Drawing.Size(745, 524);
            this.dataGridView_House.TabIndex = 2;
            this.dataGridView_House.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_House_CellValueChanged);
            // 
            // dataGridView_Office
            // 
            this.dataGridView_Office.AllowUserToAddRows = false;
            this.dataGridView_Office.AllowUserToDeleteRows = false;
            this.dataGridView_Office.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Office.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_Office.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_Office.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_Office.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Office.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Office.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Office.Name = "dataGridView_Office";
            this.dataGridView_Office.RowTemplate.Height = 23;
            this.dataGridView_Office.Size = new System.Drawing.Size(751, 530);
            this.dataGridView_Office.TabIndex = 2;
            // 
            // dataGridView_Factory
            // 
            this.dataGridView_Factory.AllowUserToAddRows = false;
            this.dataGridView_Factory.AllowUserToDeleteRows = false;
            this.dataGridView_Factory.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Factory.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_Factory.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_Factory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_Factory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Factory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Factory.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Factory.Name = "dataGridView_Factory";
            this.dataGridView_Factory.RowTemplate.Height = 23;
            this.dataGridView_Factory.Size = new System.Drawing.Size(751, 530);
            this.dataGridView_Factory.TabIndex = 2;
            // 
            // dataGridView_buss
            // 
            this.dataGridView_buss.AllowUserToAddRows = false;
            this.dataGridView_buss.AllowUserToDeleteRows = false;
            this.dataGridView_buss.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_buss.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_buss.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_buss.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_buss.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_buss.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_buss.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_buss.Name = "dataGridView_buss";
            this.dataGridView_buss.RowTemplate.Height = 23;
            this.dataGridView_buss.Size = new System.Drawing.Size(745, 524);
            this.dataGridView_buss.TabIndex = 1;
            this.dataGridView_buss.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_buss_CellValueChanged);
            // 
            // dataGridView_Basement
            // 
            this.dataGridView_Basement.AllowUserToAddRows = false;
            this.dataGridView_Basement.AllowUserToDeleteRows = false;
            this.dataGridView_Basement.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Basement.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_Basement.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_Basement.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_Basement.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Basement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Basement.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_Basement.Name = "dataGridView_Basement";
            this.dataGridView_Basement.ReadOnly = true;
            this.dataGridView_Basement.RowTemplate.Height = 23;
            this.dataGridView_Basement.Size = new System.Drawing.Size(745, 524);
            this.dataGridView_Basement.TabIndex = 1;
            // 
            // dataGridView_Other
            // 
            this.dataGridView_Other.AllowUserToAddRows = false;
            this.dataGridView_Other.AllowUserToDeleteRows = false;
            this.dataGridView_Other.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Other.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_Other.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_Other.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_Other.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Other.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Other.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_Other.Name = "dataGridView_Other";
            this.dataGridView_Other.ReadOnly = true;
            this.dataGridView_Other.RowTemplate.Height = 23;
            this.dataGridView_Other.Size = new System.Drawing.Size(745, 524);
            this.dataGridView_Other.TabIndex = 1;
            // 
            // OneBuildControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl_all);
            this.Name = "OneBuildControl";
            this.Size = new System.Drawing.Size(759, 556);
            this.tabControl_all.ResumeLayout(false);
            this.tabPage_House.ResumeLayout(false);
            this.tabPage_buss.ResumeLayout(false);
            this.tabPage_Basement.ResumeLayout(false);
            this.tabPage_Other.ResumeLayout(false);
            this.tabPage_Factory.ResumeLayout(false);
            this.tabPage_Office.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_House)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Office)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Factory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_buss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Basement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Other)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// 更新合计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_House_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any unparsable or empty cell throws, and the catch leaves the product and total as
            // they were and tells the user.
            try
            {
                var dt = sender as DataGridView;
                if (dt == null)
                    return;
                // Only an edit in row 10 triggers a recompute. Row 10 holds the coefficient and
                // row 11 the value it multiplies; for example 1.5 and 200 write 300 into row 12 of
                // that column.
                if (e.RowIndex == 10)
                {
                    double d1 = double.Parse(dt.Rows[10].Cells[e.ColumnIndex].Value.ToString());
                    double d2 = double.Parse(dt.Rows[11].Cells[e.ColumnIndex].Value.ToString());
                    dt.Rows[12].Cells[e.ColumnIndex].Value = d2*d1;
                    double dSum = 0;

                    foreach (DataGridViewColumn dataGridViewColumn in dt.Columns)
                    {
                        // Every column except 合计 and 层数 is summed from row 12. A non-numeric cell
                        // in any of them throws after the product has already been written.
                        if (dataGridViewColumn.Name !="合计" && dataGridViewColumn.Name!="层数")
                        {
                            dSum += double.Parse(dt.Rows[12].Cells[dataGridViewColumn.Name].Value.ToString());
                        }
                    }
                    // The total is stored as text with two decimals; for example row-12 values 300
                    // and 150.5 give "450.50".
                    dt.Rows[12].Cells["合计"].Value = dSum.ToString("0.00");
                }
            }
            catch
            {
                BaseTools.CoutTool.Alert("系数须为数字，未重新计算！");
            }
        }

        private void dataGridView_buss_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var dt = sender as DataGridView;
                if (dt == null)
                    return;
                // The same scheme applies two rows up: row 2 is the coefficient, row 3 the
                // multiplicand and row 4 the product.
                if (e.RowIndex == 2)
                {
                    double d1 = double.Parse(dt.Rows[2].Cells[e.ColumnIndex].Value.ToString());
                    double d2 = double.Parse(dt.Rows[3].Cells[e.ColumnIndex].Value.ToString());
                    dt.Rows[4].Cells[e.ColumnIndex].Value = d2 * d1;
                    double dSum = 0;

                    foreach (DataGridViewColumn dataGridViewColumn in dt.Columns)
                    {
                        // Here 名称 rather than 层数 is left out of the sum, along with the total
                        // column itself.
                        if (dataGridViewColumn.Name != "合计" && dataGridViewColumn.Name != "名称")
                        {
                            dSum += double.Parse(dt.Rows[4].Cells[dataGridViewColumn.Name].Value.ToString());
                        }
                    }
                    dt.Rows[4].Cells["合计"].Value = dSum.ToString("0.00");
                }
            }
            catch
            {
                // Any failure, including a missing 合计 column or an empty cell, ends here with the
                // same alert.
                BaseTools.CoutTool.Alert("系数须为数字，未重新计算！");
            }
        }
    }
}
