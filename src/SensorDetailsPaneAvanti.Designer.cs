namespace PDaqTest
{
    partial class SensorDetailsPaneAvanti
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonRemoveSensor = new System.Windows.Forms.Button();
            this.listBoxChannels = new System.Windows.Forms.ListBox();
            this.reassignChansButton = new System.Windows.Forms.Button();
            this.comboBoxCalibrations = new UIHelpers.TwoLineComboBox();
            this.buttonCalibrateSensor = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelType = new System.Windows.Forms.Label();
            this.panelSensorIcon = new System.Windows.Forms.Panel();
            this.configTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonChooseColor = new System.Windows.Forms.Button();
            this.btn_ApplyToAll = new System.Windows.Forms.Button();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoScrollMinSize = new System.Drawing.Size(0, 280);
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.buttonRemoveSensor, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.listBoxChannels, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.reassignChansButton, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxCalibrations, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonCalibrateSensor, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.configTableLayoutPanel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBoxName, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 8);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(898, 709);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(6, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(615, 26);
            this.label1.TabIndex = 2;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(629, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 39);
            this.label4.TabIndex = 5;
            this.label4.Text = "Calibration";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(629, 178);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 444);
            this.label6.TabIndex = 10;
            this.label6.Text = "Channels";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonRemoveSensor
            // 
            this.buttonRemoveSensor.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRemoveSensor.Image = global::PDaqTest.Properties.Resources.delete_test_config;
            this.buttonRemoveSensor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRemoveSensor.Location = new System.Drawing.Point(691, 665);
            this.buttonRemoveSensor.Name = "buttonRemoveSensor";
            this.buttonRemoveSensor.Size = new System.Drawing.Size(201, 34);
            this.buttonRemoveSensor.TabIndex = 8;
            this.buttonRemoveSensor.Text = "Remove Sensor";
            this.buttonRemoveSensor.UseVisualStyleBackColor = true;
            this.buttonRemoveSensor.Click += new System.EventHandler(this.buttonRemoveSensor_Click);
            // 
            // listBoxChannels
            // 
            this.listBoxChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxChannels.FormattingEnabled = true;
            this.listBoxChannels.Location = new System.Drawing.Point(691, 181);
            this.listBoxChannels.Name = "listBoxChannels";
            this.listBoxChannels.ScrollAlwaysVisible = true;
            this.listBoxChannels.Size = new System.Drawing.Size(201, 438);
            this.listBoxChannels.TabIndex = 7;
            // 
            // reassignChansButton
            // 
            this.reassignChansButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.reassignChansButton.Location = new System.Drawing.Point(691, 625);
            this.reassignChansButton.Name = "reassignChansButton";
            this.reassignChansButton.Size = new System.Drawing.Size(201, 34);
            this.reassignChansButton.TabIndex = 18;
            this.reassignChansButton.Text = "Reassign Channels...";
            this.reassignChansButton.UseVisualStyleBackColor = true;
            this.reassignChansButton.Click += new System.EventHandler(this.reassignChansButton_Click);
            // 
            // comboBoxCalibrations
            // 
            this.comboBoxCalibrations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCalibrations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCalibrations.Location = new System.Drawing.Point(691, 100);
            this.comboBoxCalibrations.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.comboBoxCalibrations.Name = "comboBoxCalibrations";
            this.comboBoxCalibrations.Size = new System.Drawing.Size(201, 21);
            this.comboBoxCalibrations.TabIndex = 19;
            // 
            // buttonCalibrateSensor
            // 
            this.buttonCalibrateSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCalibrateSensor.Location = new System.Drawing.Point(691, 142);
            this.buttonCalibrateSensor.Name = "buttonCalibrateSensor";
            this.buttonCalibrateSensor.Size = new System.Drawing.Size(201, 33);
            this.buttonCalibrateSensor.TabIndex = 4;
            this.buttonCalibrateSensor.Text = "New calibration...";
            this.buttonCalibrateSensor.UseVisualStyleBackColor = true;
            this.buttonCalibrateSensor.Click += new System.EventHandler(this.buttonCalibrateSensor_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 72);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(892, 2);
            this.panel1.TabIndex = 21;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(624, 74);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.tableLayoutPanel1.SetRowSpan(this.panel2, 7);
            this.panel2.Size = new System.Drawing.Size(2, 630);
            this.panel2.TabIndex = 22;
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(2, 630);
            this.panel4.TabIndex = 23;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelType);
            this.panel3.Controls.Add(this.panelSensorIcon);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(6, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(615, 63);
            this.panel3.TabIndex = 35;
            // 
            // labelType
            // 
            this.labelType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelType.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelType.Location = new System.Drawing.Point(81, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(534, 63);
            this.labelType.TabIndex = 18;
            this.labelType.Text = "label2";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelSensorIcon
            // 
            this.panelSensorIcon.BackgroundImage = global::PDaqTest.Properties.Resources.emg_icon;
            this.panelSensorIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelSensorIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSensorIcon.Location = new System.Drawing.Point(0, 0);
            this.panelSensorIcon.Name = "panelSensorIcon";
            this.panelSensorIcon.Size = new System.Drawing.Size(81, 63);
            this.panelSensorIcon.TabIndex = 17;
            // 
            // configTableLayoutPanel
            // 
            this.configTableLayoutPanel.AutoScroll = true;
            this.configTableLayoutPanel.AutoSize = true;
            this.configTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.configTableLayoutPanel.ColumnCount = 1;
            this.configTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.configTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configTableLayoutPanel.Location = new System.Drawing.Point(6, 181);
            this.configTableLayoutPanel.Name = "configTableLayoutPanel";
            this.configTableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel1.SetRowSpan(this.configTableLayoutPanel, 4);
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.configTableLayoutPanel.Size = new System.Drawing.Size(615, 520);
            this.configTableLayoutPanel.TabIndex = 34;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.buttonChooseColor, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_ApplyToAll, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 142);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(615, 33);
            this.tableLayoutPanel2.TabIndex = 37;
            // 
            // buttonChooseColor
            // 
            this.buttonChooseColor.AutoSize = true;
            this.buttonChooseColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonChooseColor.Image = global::PDaqTest.Properties.Resources.change_color;
            this.buttonChooseColor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonChooseColor.Location = new System.Drawing.Point(3, 3);
            this.buttonChooseColor.Name = "buttonChooseColor";
            this.buttonChooseColor.Size = new System.Drawing.Size(301, 27);
            this.buttonChooseColor.TabIndex = 6;
            this.buttonChooseColor.Text = "Change color...";
            this.buttonChooseColor.UseVisualStyleBackColor = true;
            this.buttonChooseColor.Click += new System.EventHandler(this.buttonChooseColor_Click);
            // 
            // btn_ApplyToAll
            // 
            this.btn_ApplyToAll.AutoSize = true;
            this.btn_ApplyToAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_ApplyToAll.Location = new System.Drawing.Point(310, 3);
            this.btn_ApplyToAll.Name = "btn_ApplyToAll";
            this.btn_ApplyToAll.Size = new System.Drawing.Size(302, 27);
            this.btn_ApplyToAll.TabIndex = 36;
            this.btn_ApplyToAll.Text = "Apply Configuration Mode to All";
            this.btn_ApplyToAll.UseVisualStyleBackColor = true;
            this.btn_ApplyToAll.Click += new System.EventHandler(this.btn_ApplyToAll_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.Location = new System.Drawing.Point(6, 108);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(615, 22);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxName_Validating);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel1.SetColumnSpan(this.panel5, 4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(6, 707);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(886, 1);
            this.panel5.TabIndex = 38;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(112, 443);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(387, 79);
            this.flowLayoutPanel1.TabIndex = 32;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDescription.Location = new System.Drawing.Point(112, 356);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(387, 81);
            this.textBoxDescription.TabIndex = 3;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.Location = new System.Drawing.Point(0, 0);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxMode.TabIndex = 0;
            // 
            // colorDialog1
            // 
            this.colorDialog1.FullOpen = true;
            // 
            // SensorDetailsPaneAvanti
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SensorDetailsPaneAvanti";
            this.Size = new System.Drawing.Size(898, 992);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonChooseColor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Panel panelSensorIcon;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ListBox listBoxChannels;
        private System.Windows.Forms.Button buttonCalibrateSensor;
        private UIHelpers.TwoLineComboBox comboBoxCalibrations;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox comboBoxMode;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Button reassignChansButton;
        private System.Windows.Forms.TableLayoutPanel configTableLayoutPanel;
        private System.Windows.Forms.Button btn_ApplyToAll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button buttonRemoveSensor;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
    }
}
