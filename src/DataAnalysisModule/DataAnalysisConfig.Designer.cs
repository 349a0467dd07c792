namespace DataAnalysisModule
{
    partial class DataAnalysisConfig
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label labelSigThreshold;
        private System.Windows.Forms.Label labelDiagDist;
        private System.Windows.Forms.TextBox textBoxSigThreshold;
        private System.Windows.Forms.TextBox textBoxDiagDist;
        private System.Windows.Forms.Label labelPercent;
        private System.Windows.Forms.Label labelSmooth;
        private System.Windows.Forms.ComboBox comboBoxSmooth;
        private System.Windows.Forms.Label labelAveragesCount;
        private System.Windows.Forms.TextBox textBoxAveragesCount;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.CheckBox checkBoxLogShow;
        private System.Windows.Forms.Label labelNoiseThreshold;
        private System.Windows.Forms.TextBox textBoxNoiseThreshold;
        private System.Windows.Forms.Label labelRev;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labelSigThreshold = new System.Windows.Forms.Label();
            this.labelDiagDist = new System.Windows.Forms.Label();
            this.textBoxSigThreshold = new System.Windows.Forms.TextBox();
            this.textBoxDiagDist = new System.Windows.Forms.TextBox();
            this.labelPercent = new System.Windows.Forms.Label();
            this.labelSmooth = new System.Windows.Forms.Label();
            this.comboBoxSmooth = new System.Windows.Forms.ComboBox();
            this.labelAveragesCount = new System.Windows.Forms.Label();
            this.textBoxAveragesCount = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.checkBoxLogShow = new System.Windows.Forms.CheckBox();
            this.labelNoiseThreshold = new System.Windows.Forms.Label();
            this.textBoxNoiseThreshold = new System.Windows.Forms.TextBox();
            this.labelRev = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.Location = new System.Drawing.Point(322, 142);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(108, 39);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = ConfigStringUtil.CONFIRM;
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(322, 194);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(108, 39);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = ConfigStringUtil.CANCEL;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelSigThreshold
            // 
            this.labelSigThreshold.AutoSize = true;
            this.labelSigThreshold.Location = new System.Drawing.Point(98, 37);
            this.labelSigThreshold.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSigThreshold.Name = "labelSigThreshold";
            this.labelSigThreshold.Size = new System.Drawing.Size(77, 19);
            this.labelSigThreshold.TabIndex = 2;
            this.labelSigThreshold.Text = ConfigStringUtil.SIGNATURE_THRESHOLD_LABEL;
            // 
            // labelDiagDist
            // 
            this.labelDiagDist.AutoSize = true;
            this.labelDiagDist.Location = new System.Drawing.Point(-1, 164);
            this.labelDiagDist.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDiagDist.Name = "labelDiagDist";
            this.labelDiagDist.Size = new System.Drawing.Size(176, 19);
            this.labelDiagDist.TabIndex = 2;
            this.labelDiagDist.Text = ConfigStringUtil.DIAGNOSTIC_DISTANCE_LABEL;
            // 
            // textBoxSigThreshold
            // 
            this.textBoxSigThreshold.Location = new System.Drawing.Point(188, 33);
            this.textBoxSigThreshold.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSigThreshold.Name = "textBoxSigThreshold";
            this.textBoxSigThreshold.Size = new System.Drawing.Size(73, 27);
            this.textBoxSigThreshold.TabIndex = 3;
            // 
            // textBoxDiagDist
            // 
            this.textBoxDiagDist.Location = new System.Drawing.Point(188, 160);
            this.textBoxDiagDist.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDiagDist.Name = "textBoxDiagDist";
            this.textBoxDiagDist.Size = new System.Drawing.Size(73, 27);
            this.textBoxDiagDist.TabIndex = 3;
            // 
            // labelPercent
            // 
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new System.Drawing.Point(269, 37);
            this.labelPercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(23, 19);
            this.labelPercent.TabIndex = 4;
            this.labelPercent.Text = ConfigStringUtil.PERCENT;
            // 
            // labelSmooth
            // 
            this.labelSmooth.AutoSize = true;
            this.labelSmooth.Location = new System.Drawing.Point(113, 78);
            this.labelSmooth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSmooth.Name = "labelSmooth";
            this.labelSmooth.Size = new System.Drawing.Size(62, 19);
            this.labelSmooth.TabIndex = 5;
            this.labelSmooth.Text = CommonStringUtil.NODENAME_SMOOTH;
            // 
            // comboBoxSmooth
            // 
            this.comboBoxSmooth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSmooth.FormattingEnabled = true;
            this.comboBoxSmooth.Items.AddRange(new object[] {
            ConfigStringUtil.ZERO,
            ConfigStringUtil.ONE});
            this.comboBoxSmooth.Location = new System.Drawing.Point(188, 73);
            this.comboBoxSmooth.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxSmooth.Name = "comboBoxSmooth";
            this.comboBoxSmooth.Size = new System.Drawing.Size(73, 27);
            this.comboBoxSmooth.TabIndex = 6;
            this.comboBoxSmooth.SelectedIndexChanged += new System.EventHandler(this.comboBoxSmooth_SelectedIndexChanged);
            // 
            // labelAveragesCount
            // 
            this.labelAveragesCount.AutoSize = true;
            this.labelAveragesCount.Location = new System.Drawing.Point(70, 118);
            this.labelAveragesCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAveragesCount.Name = "labelAveragesCount";
            this.labelAveragesCount.Size = new System.Drawing.Size(105, 19);
            this.labelAveragesCount.TabIndex = 7;
            this.labelAveragesCount.Text = CommonStringUtil.NODENAME_AVERAGINGSIZE;
            // 
            // textBoxAveragesCount
            // 
            this.textBoxAveragesCount.Location = new System.Drawing.Point(188, 115);
            this.textBoxAveragesCount.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxAveragesCount.Name = "textBoxAveragesCount";
            this.textBoxAveragesCount.Size = new System.Drawing.Size(73, 27);
            this.textBoxAveragesCount.TabIndex = 8;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(322, 90);
            this.btnReset.Margin = new System.Windows.Forms.Padding(4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(108, 39);
            this.btnReset.TabIndex = 9;
            this.btnReset.Text = ConfigStringUtil.RESET;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // checkBoxLogShow
            // 
            this.checkBoxLogShow.AutoSize = true;
            this.checkBoxLogShow.Location = new System.Drawing.Point(13, 73);
            this.checkBoxLogShow.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxLogShow.Name = "checkBoxLogShow";
            this.checkBoxLogShow.Size = new System.Drawing.Size(104, 23);
            this.checkBoxLogShow.TabIndex = 10;
            this.checkBoxLogShow.Text = CommonStringUtil.NODENAME_LOGSHOWCHECK;
            this.checkBoxLogShow.UseVisualStyleBackColor = true;
            this.checkBoxLogShow.Visible = false;
            this.checkBoxLogShow.CheckedChanged += new System.EventHandler(this.checkBoxLogShow_CheckedChanged);
            // 
            // labelNoiseThreshold
            // 
            this.labelNoiseThreshold.AutoSize = true;
            this.labelNoiseThreshold.Location = new System.Drawing.Point(30, 210);
            this.labelNoiseThreshold.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNoiseThreshold.Name = "labelNoiseThreshold";
            this.labelNoiseThreshold.Size = new System.Drawing.Size(145, 19);
            this.labelNoiseThreshold.TabIndex = 11;
            this.labelNoiseThreshold.Text = ConfigStringUtil.NOISE_THRESHOLD_LABEL;
            // 
            // textBoxNoiseThreshold
            // 
            this.textBoxNoiseThreshold.Location = new System.Drawing.Point(188, 204);
            this.textBoxNoiseThreshold.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxNoiseThreshold.Name = "textBoxNoiseThreshold";
            this.textBoxNoiseThreshold.Size = new System.Drawing.Size(73, 27);
            this.textBoxNoiseThreshold.TabIndex = 12;
            // 
            // labelRev
            // 
            this.labelRev.AutoSize = true;
            this.labelRev.Font = new System.Drawing.Font(ConfigStringUtil.FONT_NAME, 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRev.Location = new System.Drawing.Point(318, 41);
            this.labelRev.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRev.Name = "labelRev";
            this.labelRev.Size = new System.Drawing.Size(76, 17);
            this.labelRev.TabIndex = 13;
            this.labelRev.Text = ConfigStringUtil.REVISION_LABEL;
            // 
            // DataAnalysisConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(478, 256);
            this.Controls.Add(this.labelRev);
            this.Controls.Add(this.textBoxNoiseThreshold);
            this.Controls.Add(this.labelNoiseThreshold);
            this.Controls.Add(this.checkBoxLogShow);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.textBoxAveragesCount);
            this.Controls.Add(this.labelAveragesCount);
            this.Controls.Add(this.comboBoxSmooth);
            this.Controls.Add(this.labelSmooth);
            this.Controls.Add(this.labelPercent);
            this.Controls.Add(this.textBoxDiagDist);
            this.Controls.Add(this.textBoxSigThreshold);
            this.Controls.Add(this.labelDiagDist);
            this.Controls.Add(this.labelSigThreshold);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Font = new System.Drawing.Font(ConfigStringUtil.FONT_NAME, 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "DataAnalysisConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ConfigStringUtil.CONFIG_TITLE;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
