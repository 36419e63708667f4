using System;
using EvdaRen.SysFunction;

namespace EvdaRen
{
    partial class StatFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_OneBuildStat = new System.Windows.Forms.Button();
            this.btn_GNP = new System.Windows.Forms.Button();
            this.tabControl_all = new System.Windows.Forms.TabControl();
            this.tabPage_OneBuild = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabPage_StatBuild = new System.Windows.Forms.TabPage();
            this.tabPage_GNP = new System.Windows.Forms.TabPage();
            this.dataGridView_GNP = new System.Windows.Forms.DataGridView();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage_House = new System.Windows.Forms.TabPage();
            this.dataGridView_House = new System.Windows.Forms.DataGridView();
            this.tabPage_buss = new System.Windows.Forms.TabPage();
            this.dataGridView_buss = new System.Windows.Forms.DataGridView();
            this.tabPage_Basement = new System.Windows.Forms.TabPage();
            this.dataGridView_Basement = new System.Windows.Forms.DataGridView();
            this.tabPage_Office = new System.Windows.Forms.TabPage();
            this.dataGridView_Office = new System.Windows.Forms.DataGridView();
            this.tabPage_Factory = new System.Windows.Forms.TabPage();
            this.dataGridView_Factory = new System.Windows.Forms.DataGridView();
            this.tabPage_Other = new System.Windows.Forms.TabPage();
            this.dataGridView_Other = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            this.tabControl_all.SuspendLayout();
            this.tabPage_OneBuild.SuspendLayout();
            this.tabPage_StatBuild.SuspendLayout();
            this.tabPage_GNP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GNP)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage_House.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_House)).BeginInit();
            this.tabPage_buss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_buss)).BeginInit();
            this.tabPage_Basement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Basement)).BeginInit();
            this.tabPage_Office.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Office)).BeginInit();
            this.tabPage_Factory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Factory)).BeginInit();
            this.tabPage_Other.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Other)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_OneBuildStat);
            this.panel1.Controls.Add(this.btn_GNP);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 554);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(928, 34);
            this.panel1.TabIndex = 0;
            // 
            // btn_OneBuildStat
            // 
            this.btn_OneBuildStat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OneBuildStat.Location = new System.Drawing.Point(568, 6);
            this.btn_OneBuildStat.Name = "btn_OneBuildStat";
            this.btn_OneBuildStat.Size = new System.Drawing.Size(125, 23);
            this.btn_OneBuildStat.TabIndex = 3;
            this.btn_OneBuildStat.Text = "单体建筑汇总";
            this.btn_OneBuildStat.UseVisualStyleBackColor = true;
            this.btn_OneBuildStat.Click += new System.EventHandler(this.btn_OneBuildStat_Click);
            // 
            // btn_GNP
            // 
            this.btn_GNP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_GNP.Location = new System.Drawing.Point(712, 6);
            this.btn_GNP.Name = "btn_GNP";
            this.btn_GNP.Size = new System.Drawing.Size(180, 23);
            this.btn_GNP.TabIndex = 1;
            this.btn_GNP.Text = "通过单体计算总平经济指标";
            this.btn_GNP.UseVisualStyleBackColor = true;
            this.btn_GNP.Click += new System.EventHandler(this.btn_GNP_Click);
            // 
            // tabControl_all
            // 
            this.tabControl_all.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.tabControl_all.Controls.Add(this.tabPage_OneBuild);
            this.tabControl_all.Controls.Add(this.tabPage_StatBuild);
            this.tabControl_all.Controls.Add(this.tabPage_GNP);
            this.tabControl_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_all.Location = new System.Drawing.Point(0, 0);
            this.tabControl_all.Multiline = true;
            this.tabControl_all.Name = "tabControl_all";
            this.tabControl_all.SelectedIndex = 0;
            this.tabControl_all.Size = new System.Drawing.Size(928, 554);
            this.tabControl_all.TabIndex = 1;
            // 
            // tabPage_OneBuild
            // 
            this.tabPage_OneBuild.Controls.Add(this.tabControl1);
            this.tabPage_OneBuild.Controls.Add(this.splitter1);
            this.tabPage_OneBuild.Location = new System.Drawing.Point(4, 4);
            this.tabPage_OneBuild.Name = "tabPage_OneBuild";
            this.tabPage_OneBuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_OneBuild.Size = new System.Drawing.Size(902, 546);
            this.tabPage_OneBuild.TabIndex = 1;
            this.tabPage_OneBuild.Text = "单体建筑";
            this.tabPage_OneBuild.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(896, 537);
            this.tabControl1.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 540);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(896, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // tabPage_StatBuild
            // 
            this.tabPage_StatBuild.Controls.Add(this.tabControl2);
            this.tabPage_StatBuild.Location = new System.Drawing.Point(4, 4);
            this.tabPage_StatBuild.Name = "tabPage_StatBuild";
            this.tabPage_StatBuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_StatBuild.Size = new System.Drawing.Size(902, 546);
            this.tabPage_StatBuild.TabIndex = 3;
            this.tabPage_StatBuild.Text = "单体建筑汇总";
            this.tabPage_StatBuild.UseVisualStyleBackColor = true;
            // 
            // tabPage_GNP
            // 
            this.tabPage_GNP.Controls.Add(this.dataGridView_GNP);
            this.tabPage_GNP.Location = new System.Drawing.Point(4, 4);
            this.tabPage_GNP.Name = "tabPage_GNP";
            this.tabPage_GNP.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_GNP.Size = new System.Drawing.Size(902, 546);
            this.tabPage_GNP.TabIndex = 0;
            this.tabPage_GNP.Text = "总平经济指标";
            this.tabPage_GNP.UseVisualStyleBackColor = true;
            // 
            // dataGridView_GNP
            // 
            this.dataGridView_GNP.AllowUserToAddRows = false;
            this.dataGridView_GNP.AllowUserToDeleteRows = false;
            this.dataGridView_GNP.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_GNP.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_GNP.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_GNP.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_GNP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_GNP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_GNP.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_GNP.Name = "dataGridView_GNP";
            this.dataGridView_GNP.ReadOnly = true;
            this.dataGridView_GNP.RowTemplate.Height = 23;
            this.dataGridView_GNP.Size = new System.Drawing.Size(896, 540);
            this.dataGridView_GNP.TabIndex = 1;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage_House);
            this.tabControl2.Controls.Add(this.tabPage_buss);
            this.tabControl2.Controls.Add(this.tabPage_Basement);
            this.tabControl2.Controls.Add(this.tabPage_Office);
            this.tabControl2.Controls.Add(this.tabPage_Factory);
            this.tabControl2.Controls.Add(this.tabPage_Other);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(3, 3);
            this.tabControl2.Multiline = true;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(896, 540);
            this.tabControl2.TabIndex = 3;
            // 
            // tabPage_House
            // 
            this.tabPage_House.Controls.Add(this.dataGridView_House);
            this.tabPage_House.Location = new System.Drawing.Point(4, 22);
            this.tabPage_House.Name = "tabPage_House";
            this.tabPage_House.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_House.Size = new System.Drawing.Size(888, 514);
            this.tabPage_House.TabIndex = 1;
            this.tabPage_House.Text = "单体住宅汇总";
            this.tabPage_House.UseVisualStyleBackColor = true;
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
            this.dataGridView_House.Size = new System.Drawing.Size(882, 508);
            this.dataGridView_House.TabIndex = 2;
            // 
            // tabPage_buss
            // 
            this.tabPage_buss.Controls.Add(this.dataGridView_buss);
            this.tabPage_buss.Location = new System.Drawing.Point(4, 22);
            this.tabPage_buss.Name = "tabPage_buss";
            this.tabPage_buss.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_buss.Size = new System.Drawing.Size(888, 514);
            this.tabPage_buss.TabIndex = 3;
            this.tabPage_buss.Text = "单体商业汇总";
            this.tabPage_buss.UseVisualStyleBackColor = true;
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
            this.dataGridView_buss.Size = new System.Drawing.Size(882, 508);
            this.dataGridView_buss.TabIndex = 1;
            // 
            // tabPage_Basement
            // 
            this.tabPage_Basement.Controls.Add(this.dataGridView_Basement);
            this.tabPage_Basement.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Basement.Name = "tabPage_Basement";
            this.tabPage_Basement.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Basement.Size = new System.Drawing.Size(888, 514);
            this.tabPage_Basement.TabIndex = 2;
            this.tabPage_Basement.Text = "单体地下室汇总";
            this.tabPage_Basement.UseVisualStyleBackColor = true;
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
            this.dataGridView_Basement.Size = new System.Drawing.Size(882, 508);
            this.dataGridView_Basement.TabIndex = 1;
            // 
            // tabPage_Office
            // 
            this.tabPage_Office.Controls.Add(this.dataGridView_Office);
            this.tabPage_Office.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Office.Name = "tabPage_Office";
            this.tabPage_Office.Size = new System.Drawing.Size(888, 514);
            this.tabPage_Office.TabIndex = 6;
            this.tabPage_Office.Text = "单体办公汇总";
            this.tabPage_Office.UseVisualStyleBackColor = true;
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
            this.dataGridView_Office.Size = new System.Drawing.Size(888, 514);
            this.dataGridView_Office.TabIndex = 2;
            // 
            // tabPage_Factory
            // 
            this.tabPage_Factory.Controls.Add(this.dataGridView_Factory);
            this.tabPage_Factory.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Factory.Name = "tabPage_Factory";
            this.tabPage_Factory.Size = new System.Drawing.Size(888, 514);
            this.tabPage_Factory.TabIndex = 5;
            this.tabPage_Factory.Text = "单体厂房汇总";
            this.tabPage_Factory.UseVisualStyleBackColor = true;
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
            this.dataGridView_Factory.Size = new System.Drawing.Size(888, 514);
            this.dataGridView_Factory.TabIndex = 2;
            // 
            // tabPage_Other
            // 
            this.tabPage_Other.Controls.Add(this.dataGridView_Other);
            this.tabPage_Other.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Other.Name = "tabPage_Other";
            this.tabPage_Other.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Other.Size = new System.Drawing.Size(888, 514);
            this.tabPage_Other.TabIndex = 4;
            this.tabPage_Other.Text = "单体其他汇总";
            this.tabPage_Other.UseVisualStyleBackColor = true;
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
            this.dataGridView_Other.Size = new System.Drawing.Size(882, 508);
            this.dataGridView_Other.TabIndex = 1;
            // 
            // StatFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 588);
            this.Controls.Add(this.tabControl_all);
            this.Controls.Add(this.panel1);
            this.Name = "StatFrm";
            this.Text = "数据统计表";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StatFrm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.tabControl_all.ResumeLayout(false);
            this.tabPage_OneBuild.ResumeLayout(false);
            this.tabPage_StatBuild.ResumeLayout(false);
            this.tabPage_GNP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GNP)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage_House.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_House)).EndInit();
            this.tabPage_buss.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_buss)).EndInit();
            this.tabPage_Basement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Basement)).EndInit();
            this.tabPage_Office.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Office)).EndInit();
            this.tabPage_Factory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Factory)).EndInit();
            this.tabPage_Other.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Other)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl_all;
        private System.Windows.Forms.TabPage tabPage_GNP;

        private System.Windows.Forms.TabPage tabPage_OneBuild;
        private System.Windows.Forms.TabPage tabPage_StatBuild;
      private System.Windows.Forms.DataGridView dataGridView_GNP;
        private System.Windows.Forms.Button btn_GNP;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btn_OneBuildStat;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage_House;
      private System.Windows.Forms.DataGridView dataGridView_House;
        private System.Windows.Forms.TabPage tabPage_buss;
      private System.Windows.Forms.DataGridView dataGridView_buss;
        private System.Windows.Forms.TabPage tabPage_Basement;
      private System.Windows.Forms.DataGridView dataGridView_Basement;
        private System.Windows.Forms.TabPage tabPage_Office;
      private System.Windows.Forms.DataGridView dataGridView_Office;
        private System.Windows.Forms.TabPage tabPage_Factory;
      private System.Windows.Forms.DataGridView dataGridView_Factory;
        private System.Windows.Forms.TabPage tabPage_Other;
      private System.Windows.Forms.DataGridView dataGridView_Other;
    }
}
