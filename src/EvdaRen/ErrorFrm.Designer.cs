namespace EvdaRen
{
    partial class ErrorFrm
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
            this.tabControl_all = new System.Windows.Forms.TabControl();
            this.tabPage_GNP = new System.Windows.Forms.TabPage();
            this.dataGridView_GNP = new System.Windows.Forms.DataGridView();
            this.tabPage_One = new System.Windows.Forms.TabPage();
            this.dataGridView_One = new System.Windows.Forms.DataGridView();
            this.col_GNPType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_GNPLayer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_GNPMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_OneType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_OneLayer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_OneMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl_all.SuspendLayout();
            this.tabPage_GNP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GNP)).BeginInit();
            this.tabPage_One.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_One)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_all
            // 
            this.tabControl_all.Controls.Add(this.tabPage_GNP);
            this.tabControl_all.Controls.Add(this.tabPage_One);
            this.tabControl_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_all.Location = new System.Drawing.Point(0, 0);
            this.tabControl_all.Name = "tabControl_all";
            this.tabControl_all.SelectedIndex = 0;
            this.tabControl_all.Size = new System.Drawing.Size(784, 461);
            this.tabControl_all.TabIndex = 0;
            // 
            // tabPage_GNP
            // 
            this.tabPage_GNP.Controls.Add(this.dataGridView_GNP);
            this.tabPage_GNP.Location = new System.Drawing.Point(4, 22);
            this.tabPage_GNP.Name = "tabPage_GNP";
            this.tabPage_GNP.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_GNP.Size = new System.Drawing.Size(776, 435);
            this.tabPage_GNP.TabIndex = 0;
            this.tabPage_GNP.Text = "总平面图标准检查";
            this.tabPage_GNP.UseVisualStyleBackColor = true;
            // 
            // dataGridView_GNP
            // 
            this.dataGridView_GNP.AllowUserToAddRows = false;
            this.dataGridView_GNP.AllowUserToDeleteRows = false;
            this.dataGridView_GNP.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_GNP.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_GNP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_GNP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_GNPType,
            this.col_GNPLayer,
            this.col_GNPMessage});
            this.dataGridView_GNP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_GNP.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_GNP.Name = "dataGridView_GNP";
            this.dataGridView_GNP.ReadOnly = true;
            this.dataGridView_GNP.RowTemplate.Height = 23;
            this.dataGridView_GNP.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_GNP.Size = new System.Drawing.Size(770, 429);
            this.dataGridView_GNP.TabIndex = 0;
            this.dataGridView_GNP.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            // 
            // col_GNPType
            // 
            this.col_GNPType.HeaderText = "错误类型";
            this.col_GNPType.Name = "col_GNPType";
            this.col_GNPType.Width = 120;
            // 
            // col_GNPLayer
            // 
            this.col_GNPLayer.HeaderText = "图层";
            this.col_GNPLayer.Name = "col_GNPLayer";
            this.col_GNPLayer.Width = 160;
            // 
            // col_GNPMessage
            // 
            this.col_GNPMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.col_GNPMessage.HeaderText = "错误信息";
            this.col_GNPMessage.Name = "col_GNPMessage";
            // 
            // tabPage_One
            // 
            this.tabPage_One.Controls.Add(this.dataGridView_One);
            this.tabPage_One.Location = new System.Drawing.Point(4, 22);
            this.tabPage_One.Name = "tabPage_One";
            this.tabPage_One.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_One.Size = new System.Drawing.Size(776, 435);
            this.tabPage_One.TabIndex = 1;
            this.tabPage_One.Text = "单体平面图标准检查";
            this.tabPage_One.UseVisualStyleBackColor = true;
            // 
            // dataGridView_One
            // 
            this.dataGridView_One.AllowUserToAddRows = false;
            this.dataGridView_One.AllowUserToDeleteRows = false;
            this.dataGridView_One.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_One.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView_One.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_One.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_OneType,
            this.col_OneLayer,
            this.col_OneMessage});
            this.dataGridView_One.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_One.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_One.Name = "dataGridView_One";
            this.dataGridView_One.ReadOnly = true;
            this.dataGridView_One.RowTemplate.Height = 23;
            this.dataGridView_One.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_One.Size = new System.Drawing.Size(770, 429);
            this.dataGridView_One.TabIndex = 0;
            this.dataGridView_One.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            // 
            // col_OneType
            // 
            this.col_OneType.HeaderText = "错误类型";
            this.col_OneType.Name = "col_OneType";
            this.col_OneType.Width = 120;
            // 
            // col_OneLayer
            // 
            this.col_OneLayer.HeaderText = "图层";
            this.col_OneLayer.Name = "col_OneLayer";
            this.col_OneLayer.Width = 160;
            // 
            // col_OneMessage
            // 
            this.col_OneMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.col_OneMessage.HeaderText = "错误信息";
            this.col_OneMessage.Name = "col_OneMessage";
            // 
            // ErrorFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.tabControl_all);
            this.Name = "ErrorFrm";
            this.Text = "标准检查错误列表";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ErrorFrm_FormClosed);
            this.tabControl_all.ResumeLayout(false);
            this.tabPage_GNP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_GNP)).EndInit();
            this.tabPage_One.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_One)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl_all;
        private System.Windows.Forms.TabPage tabPage_GNP;
        private System.Windows.Forms.DataGridView dataGridView_GNP;
        private System.Windows.Forms.TabPage tabPage_One;
        private System.Windows.Forms.DataGridView dataGridView_One;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_GNPType;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_GNPLayer;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_GNPMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_OneType;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_OneLayer;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_OneMessage;
    }
}
