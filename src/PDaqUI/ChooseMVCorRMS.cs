/*
 * A control that edits one SubjectSensorSettings object in place. The second constructor copies
 * its values into the controls and fills the MVC list, and each event handler then writes one
 * control's value straight back to that shared object. The designer wires the handlers before the
 * constructor sets any control, so those initial assignments fire the handlers too. For that
 * reason mSettings is assigned before any control is touched.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using System.Drawing;

namespace PDaqTest.PDaqUI
{
	public class ChooseMVCorRMS : UserControl
	{
		private SubjectSensorSettings mSettings;

		public ChooseMVCorRMS()
		{
			InitializeComponent();
		}

		public ChooseMVCorRMS(SubjectSensorSettings inSettings, PDaqTaskSettingsList inPossibleMVCTasks)
		{
			InitializeComponent();
			mSettings = inSettings;
			// For these sensor types the RMS window inputs are hidden and the label is reused as a
			// notice, but the RMS values are still loaded below.
			if (inSettings.Sensor is DF.SensorForce || inSettings.Sensor is DF.SensorTetheredGoni || inSettings.Sensor is DF.SensorTrignoGoniometerAdapter || inSettings.Sensor is DF.SensorTrignoLoadCellAdapter || inSettings.Sensor is DF.SensorTrignoTriggerAdapter)
			{
				labelWindow.Text = "No RMS for this sensor type";
				textBoxRMSwidth.Visible = false;
				comboBoxWindowUnit.Visible = false;
				labelWindowUnit.Visible = false;

			}
			checkableGroupBoxUseNormalization.Checked = inSettings.UseNormalization;
			checkableGroupBoxNoNormalization.Checked = !inSettings.UseNormalization;
			cb_doAcRms.Checked = inSettings.doAcRms;

			comboBoxMVCFrom.Items.Clear();
			// Only MVC acquisition tasks whose feedback sensor has the same user-assigned name as
			// this sensor are offered; other task types and tasks with no feedback sensor are
			// skipped.
			foreach (PDaqTaskSettings sett in inPossibleMVCTasks) {
				PDaqAcquireMvcTaskSettings ps = sett as PDaqAcquireMvcTaskSettings;
				if (ps != null) {
					if (ps.SensorForFeedback != null  && ps.SensorForFeedback.SameUserAssignedNameAs(inSettings.Sensor)) {
						comboBoxMVCFrom.Items.Add(ps);
					}
				}
			}

			if (inSettings.MVCSettings != null) {
				comboBoxMVCFrom.SelectedItem = inSettings.MVCSettings;
			}

			textBoxRMSwidth.Text = inSettings.RMSWindowLength.ToString();
			// The list index doubles as the TimeUnit value, so the item order set in the designer
			// must match the enum order.
			comboBoxWindowUnit.SelectedIndex = (int)inSettings.RMSWindowTimeUnit;
		}

		private void comboBoxMVCFrom_SelectedIndexChanged(object sender, EventArgs e)
		{
			mSettings.MVCSettings  = (PDaqAcquireMvcTaskSettings)comboBoxMVCFrom.SelectedItem;
		}

		/// <summary>
		/// Text that fails to parse or is zero or negative, such as "-1", flashes the box and
		/// cancels validation, leaving the stored length unchanged; "0.25" would be stored.
		/// </summary>
		private void textBoxRMSwidth_Validating(object sender, CancelEventArgs e)
		{
			try {
				double windowLength = Convert.ToDouble(textBoxRMSwidth.Text);
				if (windowLength > 0) {
					mSettings.RMSWindowLength = windowLength;
				} else {
					throw new System.ArgumentException();
				}
			} catch (Exception ) {
				Sysout.FlashControl(textBoxRMSwidth);
				e.Cancel = true;
			}
		}

		private void comboBoxWindowUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			mSettings.RMSWindowTimeUnit = (PDaqTaskSettings.TimeUnit)comboBoxWindowUnit.SelectedIndex;
		}

		/// <summary>
		/// Both group boxes raise this handler, and it always reads the Use Normalization box.
		/// </summary>
		private void checkableGroupBoxUseNormalization_CheckedChanged(object sender, EventArgs e)
		{
			mSettings.UseNormalization = checkableGroupBoxUseNormalization.Checked;
		}

        private void cb_doAcRms_CheckedChanged(object sender, EventArgs e)
        {
			mSettings.doAcRms = cb_doAcRms.Checked;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.checkableGroupBoxUseNormalization = new UIHelpers.CheckableGroupBox();
			this.comboBoxMVCFrom = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkableGroupBoxNoNormalization = new UIHelpers.CheckableGroupBox();
			this.cb_doAcRms = new System.Windows.Forms.CheckBox();
			this.textBoxRMSwidth = new System.Windows.Forms.TextBox();
			this.labelWindow = new System.Windows.Forms.Label();
			this.comboBoxWindowUnit = new System.Windows.Forms.ComboBox();
			this.labelWindowUnit = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.checkableGroupBoxUseNormalization.SuspendLayout();
			this.checkableGroupBoxNoNormalization.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.checkableGroupBoxUseNormalization, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.checkableGroupBoxNoNormalization, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 150);
			this.tableLayoutPanel1.TabIndex = 1;
			this.checkableGroupBoxUseNormalization.CheckableType = UIHelpers.CheckableType.RadioButton;
			this.checkableGroupBoxUseNormalization.Controls.Add(this.comboBoxMVCFrom);
			this.checkableGroupBoxUseNormalization.Controls.Add(this.label1);
			this.checkableGroupBoxUseNormalization.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkableGroupBoxUseNormalization.Location = new System.Drawing.Point(3, 3);
			this.checkableGroupBoxUseNormalization.Name = "checkableGroupBoxUseNormalization";
			this.checkableGroupBoxUseNormalization.Size = new System.Drawing.Size(205, 144);
			this.checkableGroupBoxUseNormalization.TabIndex = 0;
			this.checkableGroupBoxUseNormalization.TabStop = false;
			this.checkableGroupBoxUseNormalization.Text = "Use Normalization";
			this.checkableGroupBoxUseNormalization.CheckedChanged += new System.EventHandler(this.checkableGroupBoxUseNormalization_CheckedChanged);
			this.comboBoxMVCFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxMVCFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMVCFrom.FormattingEnabled = true;
			this.comboBoxMVCFrom.Location = new System.Drawing.Point(71, 19);
			this.comboBoxMVCFrom.Name = "comboBoxMVCFrom";
			this.comboBoxMVCFrom.Size = new System.Drawing.Size(128, 21);
			this.comboBoxMVCFrom.TabIndex = 2;
			this.comboBoxMVCFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxMVCFrom_SelectedIndexChanged);
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "MVC From";
			this.checkableGroupBoxNoNormalization.CheckableType = UIHelpers.CheckableType.RadioButton;
			this.checkableGroupBoxNoNormalization.Controls.Add(this.cb_doAcRms);
			this.checkableGroupBoxNoNormalization.Controls.Add(this.textBoxRMSwidth);
			this.checkableGroupBoxNoNormalization.Controls.Add(this.labelWindow);
			this.checkableGroupBoxNoNormalization.Controls.Add(this.comboBoxWindowUnit);
			this.checkableGroupBoxNoNormalization.Controls.Add(this.labelWindowUnit);
			this.checkableGroupBoxNoNormalization.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkableGroupBoxNoNormalization.Location = new System.Drawing.Point(214, 3);
			this.checkableGroupBoxNoNormalization.Name = "checkableGroupBoxNoNormalization";
			this.checkableGroupBoxNoNormalization.Size = new System.Drawing.Size(206, 144);
			this.checkableGroupBoxNoNormalization.TabIndex = 1;
			this.checkableGroupBoxNoNormalization.TabStop = false;
			this.checkableGroupBoxNoNormalization.Text = "No Normalization";
			this.checkableGroupBoxNoNormalization.CheckedChanged += new System.EventHandler(this.checkableGroupBoxUseNormalization_CheckedChanged);
			this.cb_doAcRms.AutoSize = true;
			this.cb_doAcRms.Location = new System.Drawing.Point(85, 20);
			this.cb_doAcRms.Name = "cb_doAcRms";
			this.cb_doAcRms.Size = new System.Drawing.Size(103, 17);
			this.cb_doAcRms.TabIndex = 6;
			this.cb_doAcRms.Text = "Perform ACRMS";
			this.cb_doAcRms.UseVisualStyleBackColor = true;
			this.cb_doAcRms.CheckedChanged += new System.EventHandler(this.cb_doAcRms_CheckedChanged);
			this.textBoxRMSwidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxRMSwidth.Location = new System.Drawing.Point(85, 40);
			this.textBoxRMSwidth.Name = "textBoxRMSwidth";
			this.textBoxRMSwidth.Size = new System.Drawing.Size(114, 20);
			this.textBoxRMSwidth.TabIndex = 4;
			this.textBoxRMSwidth.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRMSwidth_Validating);
			this.labelWindow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelWindow.AutoSize = true;
			this.labelWindow.Location = new System.Drawing.Point(6, 43);
			this.labelWindow.Name = "labelWindow";
			this.labelWindow.Size = new System.Drawing.Size(73, 13);
			this.labelWindow.TabIndex = 2;
			this.labelWindow.Text = "RMS Window";
			this.comboBoxWindowUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxWindowUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWindowUnit.FormattingEnabled = true;
			this.comboBoxWindowUnit.Items.AddRange(new object[] {
			"seconds",
			"points"});
			this.comboBoxWindowUnit.Location = new System.Drawing.Point(107, 66);
			this.comboBoxWindowUnit.Name = "comboBoxWindowUnit";
			this.comboBoxWindowUnit.Size = new System.Drawing.Size(92, 21);
			this.comboBoxWindowUnit.TabIndex = 5;
			this.comboBoxWindowUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowUnit_SelectedIndexChanged);
			this.labelWindowUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelWindowUnit.AutoSize = true;
			this.labelWindowUnit.Location = new System.Drawing.Point(6, 69);
			this.labelWindowUnit.Name = "labelWindowUnit";
			this.labelWindowUnit.Size = new System.Drawing.Size(95, 13);
			this.labelWindowUnit.TabIndex = 3;
			this.labelWindowUnit.Text = "RMS Window Unit";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ChooseMVCorRMS";
			this.Size = new System.Drawing.Size(423, 150);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.checkableGroupBoxUseNormalization.ResumeLayout(false);
			this.checkableGroupBoxUseNormalization.PerformLayout();
			this.checkableGroupBoxNoNormalization.ResumeLayout(false);
			this.checkableGroupBoxNoNormalization.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private UIHelpers.CheckableGroupBox checkableGroupBoxUseNormalization;
		private ComboBox comboBoxMVCFrom;
		private Label label1;
		private UIHelpers.CheckableGroupBox checkableGroupBoxNoNormalization;
		private Label labelWindow;
		private TextBox textBoxRMSwidth;
		private ComboBox comboBoxWindowUnit;
		private Label labelWindowUnit;
		private CheckBox cb_doAcRms;
    }
}
