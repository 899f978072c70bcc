namespace PDaqTest.PDaqUI
{
    partial class PlotOptionsDialogType14
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxRMSoverlay = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSensor = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxAudioPlayback = new System.Windows.Forms.CheckBox();
            this.checkBoxEmgOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxAccOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxGyroOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxMagOnly = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnEmgOnly = new System.Windows.Forms.Button();
            this.btnPlotAll = new System.Windows.Forms.Button();
            this.btnLogAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxRMSoverlay
            // 
            this.checkBoxRMSoverlay.AutoSize = true;
            this.checkBoxRMSoverlay.Location = new System.Drawing.Point(12, 161);
            this.checkBoxRMSoverlay.Name = "checkBoxRMSoverlay";
            this.checkBoxRMSoverlay.Size = new System.Drawing.Size(144, 17);
            this.checkBoxRMSoverlay.TabIndex = 1;
            this.checkBoxRMSoverlay.Text = "RMS overlay (EMG data)";
            this.checkBoxRMSoverlay.UseVisualStyleBackColor = true;
            this.checkBoxRMSoverlay.CheckedChanged += new System.EventHandler(this.change_checkbox);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(356, 236);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // labelSensor
            // 
            this.labelSensor.AutoSize = true;
            this.labelSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSensor.Location = new System.Drawing.Point(50, 24);
            this.labelSensor.Name = "labelSensor";
            this.labelSensor.Size = new System.Drawing.Size(57, 20);
            this.labelSensor.TabIndex = 4;
            this.labelSensor.Text = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxAudioPlayback
            // 
            this.checkBoxAudioPlayback.AutoSize = true;
            this.checkBoxAudioPlayback.Location = new System.Drawing.Point(12, 184);
            this.checkBoxAudioPlayback.Name = "checkBoxAudioPlayback";
            this.checkBoxAudioPlayback.Size = new System.Drawing.Size(157, 17);
            this.checkBoxAudioPlayback.TabIndex = 1;
            this.checkBoxAudioPlayback.Text = "Audio Playback (EMG data)";
            this.checkBoxAudioPlayback.UseVisualStyleBackColor = true;
            this.checkBoxAudioPlayback.CheckedChanged += new System.EventHandler(this.change_checkbox);
            // 
            // checkBoxEmgOnly
            // 
            this.checkBoxEmgOnly.Checked = true;
            this.checkBoxEmgOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmgOnly.Location = new System.Drawing.Point(37, 116);
            this.checkBoxEmgOnly.Name = "checkBoxEmgOnly";
            this.checkBoxEmgOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxEmgOnly.TabIndex = 8;
            this.checkBoxEmgOnly.Text = "EMG";
            this.checkBoxEmgOnly.UseVisualStyleBackColor = true;
            this.checkBoxEmgOnly.CheckedChanged += new System.EventHandler(this.checkBoxEmgOnly_CheckedChanged);
            // 
            // checkBoxAccOnly
            // 
            this.checkBoxAccOnly.Checked = true;
            this.checkBoxAccOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAccOnly.Location = new System.Drawing.Point(131, 116);
            this.checkBoxAccOnly.Name = "checkBoxAccOnly";
            this.checkBoxAccOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxAccOnly.TabIndex = 9;
            this.checkBoxAccOnly.Text = "Acc";
            this.checkBoxAccOnly.UseVisualStyleBackColor = true;
            this.checkBoxAccOnly.CheckedChanged += new System.EventHandler(this.checkBoxAccOnly_CheckedChanged);
            // 
            // checkBoxGyroOnly
            // 
            this.checkBoxGyroOnly.Checked = true;
            this.checkBoxGyroOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGyroOnly.Location = new System.Drawing.Point(225, 116);
            this.checkBoxGyroOnly.Name = "checkBoxGyroOnly";
            this.checkBoxGyroOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxGyroOnly.TabIndex = 10;
            this.checkBoxGyroOnly.Text = "Gyro";
            this.checkBoxGyroOnly.UseVisualStyleBackColor = true;
            this.checkBoxGyroOnly.CheckedChanged += new System.EventHandler(this.checkBoxGyroOnly_CheckedChanged);
            // 
            // checkBoxMagOnly
            // 
            this.checkBoxMagOnly.Checked = true;
            this.checkBoxMagOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMagOnly.Location = new System.Drawing.Point(319, 116);
            this.checkBoxMagOnly.Name = "checkBoxMagOnly";
            this.checkBoxMagOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxMagOnly.TabIndex = 11;
            this.checkBoxMagOnly.Text = "Orientation";
            this.checkBoxMagOnly.UseVisualStyleBackColor = true;
            this.checkBoxMagOnly.CheckedChanged += new System.EventHandler(this.checkBoxMagOnly_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Choose which data to plot (all will be stored):";
            // 
            // btnEmgOnly
            // 
            this.btnEmgOnly.Location = new System.Drawing.Point(112, 83);
            this.btnEmgOnly.Name = "btnEmgOnly";
            this.btnEmgOnly.Size = new System.Drawing.Size(76, 23);
            this.btnEmgOnly.TabIndex = 14;
            this.btnEmgOnly.Text = "EMG Only";
            this.btnEmgOnly.UseVisualStyleBackColor = true;
            this.btnEmgOnly.Click += new System.EventHandler(this.btnEmgOnly_Click);
            // 
            // btnPlotAll
            // 
            this.btnPlotAll.Location = new System.Drawing.Point(194, 83);
            this.btnPlotAll.Name = "btnPlotAll";
            this.btnPlotAll.Size = new System.Drawing.Size(76, 23);
            this.btnPlotAll.TabIndex = 15;
            this.btnPlotAll.Text = "Plot All";
            this.btnPlotAll.UseVisualStyleBackColor = true;
            this.btnPlotAll.Click += new System.EventHandler(this.btnPlotAll_Click);
            // 
            // btnLogAll
            // 
            this.btnLogAll.Location = new System.Drawing.Point(276, 83);
            this.btnLogAll.Name = "btnLogAll";
            this.btnLogAll.Size = new System.Drawing.Size(76, 23);
            this.btnLogAll.TabIndex = 16;
            this.btnLogAll.Text = "Log All";
            this.btnLogAll.UseVisualStyleBackColor = true;
            this.btnLogAll.Click += new System.EventHandler(this.btnLogAll_Click);
            // 
            // PlotOptionsDialogType14
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(443, 271);
            this.ControlBox = false;
            this.Controls.Add(this.btnLogAll);
            this.Controls.Add(this.btnPlotAll);
            this.Controls.Add(this.btnEmgOnly);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxMagOnly);
            this.Controls.Add(this.checkBoxGyroOnly);
            this.Controls.Add(this.checkBoxAccOnly);
            this.Controls.Add(this.checkBoxEmgOnly);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelSensor);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxAudioPlayback);
            this.Controls.Add(this.checkBoxRMSoverlay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PlotOptionsDialogType14";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options...";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxRMSoverlay;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelSensor;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox checkBoxAudioPlayback;
        private System.Windows.Forms.CheckBox checkBoxEmgOnly;
        private System.Windows.Forms.CheckBox checkBoxAccOnly;
        private System.Windows.Forms.CheckBox checkBoxGyroOnly;
        private System.Windows.Forms.CheckBox checkBoxMagOnly;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnEmgOnly;
        private System.Windows.Forms.Button btnPlotAll;
        private System.Windows.Forms.Button btnLogAll;
    }
}
