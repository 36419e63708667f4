namespace EvdaRen
{
    partial class CommandControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 	true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_checkAll = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_CheckTk = new System.Windows.Forms.Button();
            this.btn_checkOne = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_buss = new System.Windows.Forms.Button();
            this.btn_Other = new System.Windows.Forms.Button();
            this.btn_GNP = new System.Windows.Forms.Button();
            this.btn_Basement = new System.Windows.Forms.Button();
            this.btn_House = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btn_HuxingYangtaiCorrelation = new System.Windows.Forms.Button();
            this.btn_DrawChewei = new System.Windows.Forms.Button();
            this.btn_ShowLayer = new System.Windows.Forms.CheckBox();
            this.btn_layerHatch = new System.Windows.Forms.Button();
            this.btn_ClearHatch = new System.Windows.Forms.Button();
            this.btn_Hatch = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_checkAll
            // 
            this.btn_checkAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btn_checkAll.Location = new System.Drawing.Point(16, 29);
            this.btn_checkAll.Name = "btn_checkAll";
            this.btn_checkAll.Size = new System.Drawing.Size(134, 23);
            this.btn_checkAll.TabIndex = 0;
            this.btn_checkAll.Tag = "1";
            this.btn_checkAll.Text = "总平面图标准检查";
            this.btn_checkAll.UseVisualStyleBackColor = true;
            this.btn_checkAll.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_CheckTk);
            this.groupBox1.Controls.Add(this.btn_checkOne);
            this.groupBox1.Controls.Add(this.btn_checkAll);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(163, 96);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图纸标准性检查";
            // 
            // btn_CheckTk
            // 
            this.btn_CheckTk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_CheckTk.Location = new System.Drawing.Point(16, 93);
            this.btn_CheckTk.Name = "btn_CheckTk";
            this.btn_CheckTk.Size = new System.Drawing.Size(134, 23);
            this.btn_CheckTk.TabIndex = 2;
            this.btn_CheckTk.Text = "图框及层号标准检查";
            this.btn_CheckTk.UseVisualStyleBackColor = true;
            this.btn_CheckTk.Visible = false;
            this.btn_CheckTk.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_checkOne
            // 
            this.btn_checkOne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_checkOne.Location = new System.Drawing.Point(16, 61);
            this.btn_checkOne.Name = "btn_checkOne";
            this.btn_checkOne.Size = new System.Drawing.Size(134, 23);
            this.btn_checkOne.TabIndex = 1;
            this.btn_checkOne.Tag = "1";
            this.btn_checkOne.Text = "单体平面图标准检查";
            this.btn_checkOne.UseVisualStyleBackColor = true;
            this.btn_checkOne.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.btn_buss);
            this.groupBox2.Controls.Add(this.btn_Other);
            this.groupBox2.Controls.Add(this.btn_GNP);
            this.groupBox2.Controls.Add(this.btn_Basement);
            this.groupBox2.Controls.Add(this.btn_House);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(163, 222);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "数据统计表";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.button2.Location = new System.Drawing.Point(16, 129);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(134, 23);
            this.button2.TabIndex = 6;
            this.button2.Tag = "1";
            this.button2.Text = "单体工业厂房统计";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.button1.Location = new System.Drawing.Point(16, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(134, 23);
            this.button1.TabIndex = 5;
            this.button1.Tag = "1";
            this.button1.Text = "单体办公建筑统计";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btn_buss
            // 
            this.btn_buss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_buss.Location = new System.Drawing.Point(16, 45);
            this.btn_buss.Name = "btn_buss";
            this.btn_buss.Size = new System.Drawing.Size(134, 23);
            this.btn_buss.TabIndex = 4;
            this.btn_buss.Tag = "1";
            this.btn_buss.Text = "单体商业统计";
            this.btn_buss.UseVisualStyleBackColor = true;
            this.btn_buss.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_Other
            // 
            this.btn_Other.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_Other.Location = new System.Drawing.Point(16, 156);
            this.btn_Other.Name = "btn_Other";
            this.btn_Other.Size = new System.Drawing.Size(134, 23);
            this.btn_Other.TabIndex = 3;
            this.btn_Other.Tag = "1";
            this.btn_Other.Text = "单体其他统计";
            this.btn_Other.UseVisualStyleBackColor = true;
            this.btn_Other.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_GNP
            // 
            this.btn_GNP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_GNP.Location = new System.Drawing.Point(16, 185);
            this.btn_GNP.Name = "btn_GNP";
            this.btn_GNP.Size = new System.Drawing.Size(134, 23);
            this.btn_GNP.TabIndex = 0;
            this.btn_GNP.Tag = "1";
            this.btn_GNP.Text = "总平经济指标统计";
            this.btn_GNP.UseVisualStyleBackColor = true;
            this.btn_GNP.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_Basement
            // 
            this.btn_Basement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_Basement.Location = new System.Drawing.Point(16, 71);
            this.btn_Basement.Name = "btn_Basement";
            this.btn_Basement.Size = new System.Drawing.Size(134, 23);
            this.btn_Basement.TabIndex = 2;
            this.btn_Basement.Tag = "1";
            this.btn_Basement.Text = "单体地下室统计";
            this.btn_Basement.UseVisualStyleBackColor = true;
            this.btn_Basement.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_House
            // 
            this.btn_House.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_House.Location = new System.Drawing.Point(16, 19);
            this.btn_House.Name = "btn_House";
            this.btn_House.Size = new System.Drawing.Size(134, 23);
            this.btn_House.TabIndex = 1;
            this.btn_House.Tag = "1";
            this.btn_House.Text = "单体住宅楼层统计";
            this.btn_House.UseVisualStyleBackColor = true;
            this.btn_House.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btn_HuxingYangtaiCorrelation);
            this.groupBox3.Controls.Add(this.btn_DrawChewei);
            this.groupBox3.Controls.Add(this.btn_ShowLayer);
            this.groupBox3.Controls.Add(this.btn_layerHatch);
            this.groupBox3.Controls.Add(this.btn_ClearHatch);
            this.groupBox3.Controls.Add(this.btn_Hatch);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 318);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(163, 210);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "辅助功能";
            // 
            // btn_HuxingYangtaiCorrelation
            // 
            this.btn_HuxingYangtaiCorrelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_HuxingYangtaiCorrelation.Location = new System.Drawing.Point(16, 133);
            this.btn_HuxingYangtaiCorrelation.Name = "btn_HuxingYangtaiCorrelation";
            this.btn_HuxingYangtaiCorrelation.Size = new System.Drawing.Size(134, 23);
            this.btn_HuxingYangtaiCorrelation.TabIndex = 6;
            this.btn_HuxingYangtaiCorrelation.Tag = "0";
            this.btn_HuxingYangtaiCorrelation.Text = "户姓阳台关联";
            this.btn_HuxingYangtaiCorrelation.UseVisualStyleBackColor = true;
            this.btn_HuxingYangtaiCorrelation.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_DrawChewei
            // 
            this.btn_DrawChewei.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_DrawChewei.Location = new System.Drawing.Point(16, 133);
            this.btn_DrawChewei.Name = "btn_DrawChewei";
            this.btn_DrawChewei.Size = new System.Drawing.Size(134, 23);
            this.btn_DrawChewei.TabIndex = 5;
            this.btn_DrawChewei.Tag = "0";
            this.btn_DrawChewei.Text = "绘制车位";
            this.btn_DrawChewei.UseVisualStyleBackColor = true;
            this.btn_DrawChewei.Visible = false;
            this.btn_DrawChewei.Click += new System.EventHandler(this.btn_DrawChewei_Click);
            // 
            // btn_ShowLayer
            // 
            this.btn_ShowLayer.AutoSize = true;
            this.btn_ShowLayer.Location = new System.Drawing.Point(20, 24);
            this.btn_ShowLayer.Name = "btn_ShowLayer";
            this.btn_ShowLayer.Size = new System.Drawing.Size(120, 16);
            this.btn_ShowLayer.TabIndex = 4;
            this.btn_ShowLayer.Text = "仅显示标准层图形";
            this.btn_ShowLayer.UseVisualStyleBackColor = true;
            this.btn_ShowLayer.CheckedChanged += new System.EventHandler(this.btn_ShowLayer_CheckedChanged);
            // 
            // btn_layerHatch
            // 
            this.btn_layerHatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_layerHatch.Location = new System.Drawing.Point(16, 46);
            this.btn_layerHatch.Name = "btn_layerHatch";
            this.btn_layerHatch.Size = new System.Drawing.Size(134, 23);
            this.btn_layerHatch.TabIndex = 3;
            this.btn_layerHatch.Tag = "0";
            this.btn_layerHatch.Text = "标准层标注及填充";
            this.btn_layerHatch.UseVisualStyleBackColor = true;
            this.btn_layerHatch.Click += new System.EventHandler(this.btn_layerHatch_Click);
            // 
            // btn_ClearHatch
            // 
            this.btn_ClearHatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_ClearHatch.Location = new System.Drawing.Point(16, 104);
            this.btn_ClearHatch.Name = "btn_ClearHatch";
            this.btn_ClearHatch.Size = new System.Drawing.Size(134, 23);
            this.btn_ClearHatch.TabIndex = 2;
            this.btn_ClearHatch.Tag = "0";
            this.btn_ClearHatch.Text = "清除所有标注及填充";
            this.btn_ClearHatch.UseVisualStyleBackColor = true;
            this.btn_ClearHatch.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // btn_Hatch
            // 
            this.btn_Hatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btn_Hatch.Location = new System.Drawing.Point(16, 76);
            this.btn_Hatch.Name = "btn_Hatch";
            this.btn_Hatch.Size = new System.Drawing.Size(134, 23);
            this.btn_Hatch.TabIndex = 1;
            this.btn_Hatch.Tag = "0";
            this.btn_Hatch.Text = "框选标注及填充";
            this.btn_Hatch.UseVisualStyleBackColor = true;
            this.btn_Hatch.Click += new System.EventHandler(this.btn_CheckTk_Click);
            // 
            // CommandControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "CommandControl";
            this.Size = new System.Drawing.Size(163, 563);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_checkAll;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_checkOne;
        private System.Windows.Forms.Button btn_CheckTk;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_Basement;
        private System.Windows.Forms.Button btn_House;
        private System.Windows.Forms.Button btn_GNP;
        private System.Windows.Forms.Button btn_Other;
        private System.Windows.Forms.Button btn_buss;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btn_Hatch;
        private System.Windows.Forms.Button btn_ClearHatch;
        private System.Windows.Forms.Button btn_layerHatch;
        private System.Windows.Forms.CheckBox btn_ShowLayer;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btn_DrawChewei;
        private System.Windows.Forms.Button btn_HuxingYangtaiCorrelation;
    }
}
