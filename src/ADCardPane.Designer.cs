namespace PDaqTest
{
    partial class ADCardPane
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (mTrignoSettings != null)
            {
                mTrignoSettings.Dispose();
                mTrignoSettings = null;

                if (!((EW4App.MainForm)Base.Sysout.MF).DoingExit)
                {
                    foreach (var ss in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                    {
                        if (ss is DF.TrignoAInSS)
                        {
                            ((DF.TrignoAInSS)ss).HWControl.CloseConfigControl();
                        }
                    }
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.adSelectorInput = new UIHelpers.ADSelector();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.listViewChannelAlloc = new UIHelpers.EXListView();
            this.columnHeader1 = new UIHelpers.EXColumnHeader();
            this.columnHeader3 = new UIHelpers.EXColumnHeader();
            this.columnHeader4 = new UIHelpers.EXEditableColumnHeader();
            this.columnHeader5 = new UIHelpers.EXBoolColumnHeader();
            this.columnHeader6 = new UIHelpers.EXBoolColumnHeader();
            this.columnHeader7 = new UIHelpers.EXBoolColumnHeader();
            this.informationFlyout1 = new UIHelpers.InformationFlyout();
            this.groupBoxAdSettings = new System.Windows.Forms.GroupBox();
            this.comboBoxSampleRate = new System.Windows.Forms.ComboBox();
            this.checkBoxUpsample = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.allFiltersOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aCCouplingOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseRejectionOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allMotionArtifactSuppressionOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 3;
            // 
            // adSelectorInput
            // 
            this.adSelectorInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adSelectorInput.Location = new System.Drawing.Point(201, 23);
            this.adSelectorInput.Name = "adSelectorInput";
            this.adSelectorInput.SelectedAD = null;
            this.adSelectorInput.Size = new System.Drawing.Size(357, 43);
            this.adSelectorInput.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(23, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "A/D Device";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(23, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(172, 27);
            this.label3.TabIndex = 4;
            this.label3.Text = "Desired Sample Rate (Hz/channel)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 344F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.adSelectorInput, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewChannelAlloc, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.informationFlyout1, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxAdSettings, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSampleRate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxUpsample, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(20);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(967, 478);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label4, 3);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(23, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(611, 22);
            this.label4.TabIndex = 9;
            this.label4.Text = "A/D Channel Allocation";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listViewChannelAlloc
            // 
            this.listViewChannelAlloc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.tableLayoutPanel1.SetColumnSpan(this.listViewChannelAlloc, 3);
            this.listViewChannelAlloc.ControlPadding = 4;
            this.listViewChannelAlloc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewChannelAlloc.FullRowSelect = true;
            this.listViewChannelAlloc.Location = new System.Drawing.Point(23, 85);
            this.listViewChannelAlloc.MultiSelect = false;
            this.listViewChannelAlloc.Name = "listViewChannelAlloc";
            this.listViewChannelAlloc.OwnerDraw = true;
            this.listViewChannelAlloc.Size = new System.Drawing.Size(611, 370);
            this.listViewChannelAlloc.TabIndex = 10;
            this.listViewChannelAlloc.UseCompatibleStateImageBehavior = false;
            this.listViewChannelAlloc.View = System.Windows.Forms.View.Details;
            this.listViewChannelAlloc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewChannelAlloc_MouseClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Hardware Channel";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Sensor Name";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Gain (V/V)";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Editable = true;
            this.columnHeader5.FalseImage = global::PDaqTest.Properties.Resources.ac_coupled_off;
            this.columnHeader5.Text = "Remove Mean";
            this.columnHeader5.TrueImage = global::PDaqTest.Properties.Resources.ac_coupled_on;
            this.columnHeader5.Width = 75;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Editable = true;
            this.columnHeader6.FalseImage = global::PDaqTest.Properties.Resources.noise_suppress_off;
            this.columnHeader6.Text = "Noise Rejection";
            this.columnHeader6.TrueImage = global::PDaqTest.Properties.Resources.noise_suppress_on;
            this.columnHeader6.Width = 90;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Editable = true;
            this.columnHeader7.FalseImage = global::PDaqTest.Properties.Resources.motion_artifact_off;
            this.columnHeader7.Text = "Motion Artifact Supression";
            this.columnHeader7.TrueImage = global::PDaqTest.Properties.Resources.motion_artifact_on;
            this.columnHeader7.Width = 150;
            // 
            // informationFlyout1
            // 
            this.informationFlyout1.FlyoutText = "";
            this.informationFlyout1.Location = new System.Drawing.Point(640, 63);
            this.informationFlyout1.Name = "informationFlyout1";
            this.informationFlyout1.Size = new System.Drawing.Size(16, 16);
            this.informationFlyout1.TabIndex = 15;
            // 
            // groupBoxAdSettings
            // 
            this.groupBoxAdSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxAdSettings.Location = new System.Drawing.Point(662, 23);
            this.groupBoxAdSettings.Name = "groupBoxAdSettings";
            this.tableLayoutPanel1.SetRowSpan(this.groupBoxAdSettings, 4);
            this.groupBoxAdSettings.Size = new System.Drawing.Size(282, 432);
            this.groupBoxAdSettings.TabIndex = 16;
            this.groupBoxAdSettings.TabStop = false;
            this.groupBoxAdSettings.Text = "A/D Settings";
            // 
            // comboBoxSampleRate
            // 
            this.comboBoxSampleRate.FormattingEnabled = true;
            this.comboBoxSampleRate.Items.AddRange(new object[] {
            "1000",
            "1926",
            "2000",
            "4000",
            "10000",
            "20000"});
            this.comboBoxSampleRate.Location = new System.Drawing.Point(201, 36);
            this.comboBoxSampleRate.Name = "comboBoxSampleRate";
            this.comboBoxSampleRate.Size = new System.Drawing.Size(118, 21);
            this.comboBoxSampleRate.TabIndex = 12;
            this.comboBoxSampleRate.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxSampleRate_Validating);
            // 
            // checkBoxUpsample
            // 
            this.checkBoxUpsample.AutoSize = true;
            this.checkBoxUpsample.Location = new System.Drawing.Point(545, 36);
            this.checkBoxUpsample.Name = "checkBoxUpsample";
            this.checkBoxUpsample.Size = new System.Drawing.Size(89, 17);
            this.checkBoxUpsample.TabIndex = 17;
            this.checkBoxUpsample.Text = "Resample  EMG to 2000Hz";
            this.checkBoxUpsample.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allFiltersOffToolStripMenuItem,
            this.aCCouplingOffToolStripMenuItem,
            this.noiseRejectionOffToolStripMenuItem,
            this.allMotionArtifactSuppressionOffToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(260, 92);
            // 
            // allFiltersOffToolStripMenuItem
            // 
            this.allFiltersOffToolStripMenuItem.Name = "allFiltersOffToolStripMenuItem";
            this.allFiltersOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
            this.allFiltersOffToolStripMenuItem.Text = "All Filters Off";
            this.allFiltersOffToolStripMenuItem.Click += new System.EventHandler(this.allFiltersOffToolStripMenuItem_Click);
            // 
            // aCCouplingOffToolStripMenuItem
            // 
            this.aCCouplingOffToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.ac_coupled_on;
            this.aCCouplingOffToolStripMenuItem.Name = "aCCouplingOffToolStripMenuItem";
            this.aCCouplingOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
            this.aCCouplingOffToolStripMenuItem.Text = "All AC Coupling Off";
            this.aCCouplingOffToolStripMenuItem.Click += new System.EventHandler(this.aCCouplingOffToolStripMenuItem_Click);
            // 
            // noiseRejectionOffToolStripMenuItem
            // 
            this.noiseRejectionOffToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.noise_suppress_on;
            this.noiseRejectionOffToolStripMenuItem.Name = "noiseRejectionOffToolStripMenuItem";
            this.noiseRejectionOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
            this.noiseRejectionOffToolStripMenuItem.Text = "All Noise Rejection Off";
            this.noiseRejectionOffToolStripMenuItem.Click += new System.EventHandler(this.noiseRejectionOffToolStripMenuItem_Click);
            // 
            // allMotionArtifactSuppressionOffToolStripMenuItem
            // 
            this.allMotionArtifactSuppressionOffToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.motion_artifact_on;
            this.allMotionArtifactSuppressionOffToolStripMenuItem.Name = "allMotionArtifactSuppressionOffToolStripMenuItem";
            this.allMotionArtifactSuppressionOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
            this.allMotionArtifactSuppressionOffToolStripMenuItem.Text = "All Motion Artifact Suppression Off";
            this.allMotionArtifactSuppressionOffToolStripMenuItem.Click += new System.EventHandler(this.allMotionArtifactSuppressionOffToolStripMenuItem_Click);
            // 
            // ADCardPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "ADCardPane";
            this.Size = new System.Drawing.Size(967, 478);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private UIHelpers.ADSelector adSelectorInput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label4;
        private UIHelpers.EXListView listViewChannelAlloc;
        private UIHelpers.EXColumnHeader columnHeader1;
        private UIHelpers.EXColumnHeader columnHeader3;
        private UIHelpers.EXEditableColumnHeader columnHeader4;
        private UIHelpers.EXBoolColumnHeader columnHeader5;
        private UIHelpers.EXBoolColumnHeader columnHeader6;
        private UIHelpers.EXBoolColumnHeader columnHeader7;
        private System.Windows.Forms.ComboBox comboBoxSampleRate;
        private UIHelpers.InformationFlyout informationFlyout1;
        private System.Windows.Forms.GroupBox groupBoxAdSettings;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem allFiltersOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aCCouplingOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noiseRejectionOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allMotionArtifactSuppressionOffToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxUpsample;
    }
}
