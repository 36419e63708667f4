namespace EvdaRen.UIForm
{
    partial class SelectHatchLayers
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
            this.checkedListBox_Layers = new System.Windows.Forms.CheckedListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_GNP = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_Scale = new System.Windows.Forms.TextBox();
            this.radioButton_One = new System.Windows.Forms.RadioButton();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBox_Layers
            // 
            this.checkedListBox_Layers.CheckOnClick = true;
            this.checkedListBox_Layers.FormattingEnabled = true;
            this.checkedListBox_Layers.Location = new System.Drawing.Point(12, 12);
            this.checkedListBox_Layers.Name = "checkedListBox_Layers";
            this.checkedListBox_Layers.Size = new System.Drawing.Size(260, 340);
            this.checkedListBox_Layers.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_GNP);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBox_Scale);
            this.groupBox1.Controls.Add(this.radioButton_One);
            this.groupBox1.Location = new System.Drawing.Point(12, 360);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 72);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图纸类型";
            // 
            // radioButton_GNP
            // 
            this.radioButton_GNP.AutoSize = true;
            this.radioButton_GNP.Location = new System.Drawing.Point(10, 20);
            this.radioButton_GNP.Name = "radioButton_GNP";
            this.radioButton_GNP.Size = new System.Drawing.Size(71, 16);
            this.radioButton_GNP.TabIndex = 0;
            this.radioButton_GNP.Text = "总平面图";
            this.radioButton_GNP.UseVisualStyleBackColor = true;
            this.radioButton_GNP.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "比例  1:";
            // 
            // textBox_Scale
            // 
            this.textBox_Scale.Enabled = false;
            this.textBox_Scale.Location = new System.Drawing.Point(156, 18);
            this.textBox_Scale.Name = "textBox_Scale";
            this.textBox_Scale.Size = new System.Drawing.Size(90, 21);
            this.textBox_Scale.TabIndex = 2;
            // 
            // radioButton_One
            // 
            this.radioButton_One.AutoSize = true;
            this.radioButton_One.Checked = true;
            this.radioButton_One.Location = new System.Drawing.Point(10, 46);
            this.radioButton_One.Name = "radioButton_One";
            this.radioButton_One.Size = new System.Drawing.Size(83, 16);
            this.radioButton_One.TabIndex = 3;
            this.radioButton_One.TabStop = true;
            this.radioButton_One.Text = "单体平面图";
            this.radioButton_One.UseVisualStyleBackColor = true;
            this.radioButton_One.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(116, 440);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(197, 440);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // SelectHatchLayers
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(284, 475);
            this.Controls.Add(this.checkedListBox_Layers);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectHatchLayers";
            this.Text = "标准层标注及填充";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox checkedListBox_Layers;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_GNP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Scale;
        private System.Windows.Forms.RadioButton radioButton_One;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
