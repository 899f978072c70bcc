/*
 * A fixed dialog that edits plot options for one sensor through a string-keyed settings map shared
 * with the caller. SetSensor seeds any missing keys from the checkboxes' current states, shows the
 * sensor's name and icon, then calls UpdateCheckboxes. UpdateCheckboxes enables options by sensor
 * type, forces unsupported options false in the map, and copies the map back onto the checkboxes.
 * Each checkbox change copies all five boxes into the map and re-runs UpdateCheckboxes, so the map
 * is the store that the boxes mirror.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Base;
using DF;

namespace PDaqTest.PDaqUI
{
	public class PlotOptionsHybrid : PlotOptionsBase, UIHelpers.ISetSensorInterface
	{
		SensorBase m_Sensor = null;
		PerSensorSettingsDictionary m_settingsmap = null;
		void UIHelpers.ISetSensorInterface.SetSensor(SensorBase sensor, PerSensorSettingsDictionary settingsmap)
		{
			m_Sensor = sensor;
			m_settingsmap = settingsmap;

			// add keys if they don't exist
			if (!m_settingsmap.ContainsKey("AudioOutput")) {
				m_settingsmap.Add("AudioOutput", checkBoxAudioPlayback.Checked);
			}
			if (!m_settingsmap.ContainsKey("EKGHeartRate")) {
				m_settingsmap.Add("EKGHeartRate", checkBoxEkgHeartRate.Checked);
			}
			if (!m_settingsmap.ContainsKey("RmsOverlay")) {
				m_settingsmap.Add("RmsOverlay", checkBoxRMSoverlay.Checked);
			}
			if (!m_settingsmap.ContainsKey("EmgOnly")) {
				m_settingsmap.Add("EmgOnly", checkBoxEmgOnly.Checked);
			}
			if (!m_settingsmap.ContainsKey("AccOnly")) {
				m_settingsmap.Add("AccOnly", checkBoxAccOnly.Checked);
			}

			// The sensor must also implement IEMGSnapIn, or this cast throws.
			pictureBox1.Image = ((IEMGSnapIn)sensor).Description.Icon;
			labelSensor.Text = sensor.UserAssignedName;

			UpdateCheckboxes();
		}

		private void UpdateCheckboxes()
		{
			// Detaching first stops the Checked assignments below from re-entering
			// checkBox_CheckedChanged, which itself calls this method.
			checkBoxEmgOnly.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxAccOnly.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxRMSoverlay.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxEkgHeartRate.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxAudioPlayback.CheckedChanged -= checkBox_CheckedChanged;


			linkLabelDx.Visible = false;
			// Non-EMG sensor types: only the EMG and ACC choices stay available. The other options
			// are cleared in the map, along with AccAngle and AccImpact, which this dialog never
			// seeds or shows.
			if (m_Sensor is SensorForce || m_Sensor is SensorTetheredGoni || m_Sensor is SensorTrignoGoniometerAdapter || m_Sensor is SensorTrignoLoadCellAdapter || m_Sensor is SensorTrignoFSR) {
				checkBoxEmgOnly.Enabled = true;
				checkBoxAccOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = false;
				checkBoxEkgHeartRate.Enabled = false;
				checkBoxAudioPlayback.Enabled = false;

				m_settingsmap["RmsOverlay"] = false;
				m_settingsmap["AccAngle"] = false;
				m_settingsmap["AccImpact"] = false;
				m_settingsmap["EKGHeartRate"] = false;
				m_settingsmap["AudioOutput"] = false;


			}
			else if (m_Sensor is SensorTetheredHybrid || m_Sensor is SensorTrignoDefault || m_Sensor is SensorTrignoSnapLead || m_Sensor is SensorTrignoMiniHead || m_Sensor is SensorTrignoSpringContact)
			{
				// EMG-capable types: every option except heart rate is available, and heart rate
				// is cleared.
				checkBoxEmgOnly.Enabled = true;
				checkBoxAccOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = true;
				checkBoxAudioPlayback.Enabled = true;

				if ((bool)m_settingsmap["EmgOnly"]) {
					checkBoxEmgOnly.Checked = true;
				}

				if ((bool)m_settingsmap["AccOnly"]) {
					checkBoxAccOnly.Checked = true;
				}

				checkBoxEkgHeartRate.Enabled = false;

				m_settingsmap["EKGHeartRate"] = false;
			}
			else if (m_Sensor is SensorTrignoEKG)
			{
				// EKG sensors get heart rate but lose RMS overlay and audio, which are cleared.
				checkBoxEkgHeartRate.Enabled = true;
				checkBoxEmgOnly.Enabled = true;
				checkBoxAccOnly.Enabled = true;

				if ((bool)m_settingsmap["EmgOnly"]) {
					checkBoxEmgOnly.Checked = true;
				}

				if ((bool)m_settingsmap["AccOnly"]) {
					checkBoxAccOnly.Checked = true;
				}
				checkBoxRMSoverlay.Enabled = false;
				checkBoxAudioPlayback.Enabled = false;

				m_settingsmap["RmsOverlay"] = false;
				m_settingsmap["AudioOutput"] = false;
			}


			// Runs for every sensor, including types matching no branch above, whose enabled
			// states are left as they were. Because disabled options were forced false, their
			// boxes end up unchecked.
			checkBoxEmgOnly.Checked = (bool)m_settingsmap["EmgOnly"];
			checkBoxAccOnly.Checked = (bool)m_settingsmap["AccOnly"];
			checkBoxRMSoverlay.Checked = (bool)m_settingsmap["RmsOverlay"];
			checkBoxEkgHeartRate.Checked = (bool)m_settingsmap["EKGHeartRate"];
			checkBoxAudioPlayback.Checked = (bool)m_settingsmap["AudioOutput"];

			checkBoxEmgOnly.CheckedChanged += checkBox_CheckedChanged;
			checkBoxAccOnly.CheckedChanged += checkBox_CheckedChanged;
			checkBoxRMSoverlay.CheckedChanged += checkBox_CheckedChanged;
			checkBoxEkgHeartRate.CheckedChanged += checkBox_CheckedChanged;
			checkBoxAudioPlayback.CheckedChanged += checkBox_CheckedChanged;

		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// For example, unchecking EMG on a force sensor stores EmgOnly=false, and the update
			// that follows keeps the disabled options false.
			m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
			m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
			m_settingsmap["RmsOverlay"] = checkBoxRMSoverlay.Checked;
			m_settingsmap["EKGHeartRate"] = checkBoxEkgHeartRate.Checked;
			m_settingsmap["AudioOutput"] = checkBoxAudioPlayback.Checked;
			UpdateCheckboxes();
		}

		private void linkLabelDx_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the link target through the shell, normally in the default browser.
			Process.Start(@"http://www.microsoft.com/en-us/download/details.aspx?id=35");
		}

		public PlotOptionsHybrid()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxEmgOnly = new System.Windows.Forms.CheckBox();
			this.checkBoxRMSoverlay = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelSensor = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.checkBoxEkgHeartRate = new System.Windows.Forms.CheckBox();
			this.checkBoxAudioPlayback = new System.Windows.Forms.CheckBox();
			this.linkLabelDx = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxAccOnly = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			this.checkBoxEmgOnly.AutoSize = true;
			this.checkBoxEmgOnly.Checked = true;
			this.checkBoxEmgOnly.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxEmgOnly.Location = new System.Drawing.Point(28, 65);
			this.checkBoxEmgOnly.Name = "checkBoxEmgOnly";
			this.checkBoxEmgOnly.Size = new System.Drawing.Size(92, 17);
			this.checkBoxEmgOnly.TabIndex = 0;
			this.checkBoxEmgOnly.Text = "EMG (1 chan)";
			this.checkBoxEmgOnly.UseVisualStyleBackColor = true;
			this.checkBoxEmgOnly.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.checkBoxRMSoverlay.AutoSize = true;
			this.checkBoxRMSoverlay.Location = new System.Drawing.Point(15, 88);
			this.checkBoxRMSoverlay.Name = "checkBoxRMSoverlay";
			this.checkBoxRMSoverlay.Size = new System.Drawing.Size(144, 17);
			this.checkBoxRMSoverlay.TabIndex = 1;
			this.checkBoxRMSoverlay.Text = "RMS overlay (EMG data)";
			this.checkBoxRMSoverlay.UseVisualStyleBackColor = true;
			this.checkBoxRMSoverlay.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(245, 231);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.labelSensor.AutoSize = true;
			this.labelSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSensor.Location = new System.Drawing.Point(50, 24);
			this.labelSensor.Name = "labelSensor";
			this.labelSensor.Size = new System.Drawing.Size(57, 20);
			this.labelSensor.TabIndex = 4;
			this.labelSensor.Text = "label1";
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			this.checkBoxEkgHeartRate.AutoSize = true;
			this.checkBoxEkgHeartRate.Location = new System.Drawing.Point(15, 134);
			this.checkBoxEkgHeartRate.Name = "checkBoxEkgHeartRate";
			this.checkBoxEkgHeartRate.Size = new System.Drawing.Size(206, 17);
			this.checkBoxEkgHeartRate.TabIndex = 6;
			this.checkBoxEkgHeartRate.Text = "Filter EKG as real-time heart rate (bpm)";
			this.checkBoxEkgHeartRate.UseVisualStyleBackColor = true;
			this.checkBoxEkgHeartRate.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.checkBoxAudioPlayback.AutoSize = true;
			this.checkBoxAudioPlayback.Location = new System.Drawing.Point(15, 111);
			this.checkBoxAudioPlayback.Name = "checkBoxAudioPlayback";
			this.checkBoxAudioPlayback.Size = new System.Drawing.Size(157, 17);
			this.checkBoxAudioPlayback.TabIndex = 1;
			this.checkBoxAudioPlayback.Text = "Audio Playback (EMG data)";
			this.checkBoxAudioPlayback.UseVisualStyleBackColor = true;
			this.checkBoxAudioPlayback.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.linkLabelDx.AutoSize = true;
			this.linkLabelDx.Location = new System.Drawing.Point(212, 205);
			this.linkLabelDx.Name = "linkLabelDx";
			this.linkLabelDx.Size = new System.Drawing.Size(108, 13);
			this.linkLabelDx.TabIndex = 7;
			this.linkLabelDx.TabStop = true;
			this.linkLabelDx.Text = "Get the latest DirectX";
			this.linkLabelDx.Visible = false;
			this.linkLabelDx.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDx_LinkClicked);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 49);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Choose which data to plot (all will be stored):";
			this.checkBoxAccOnly.AutoSize = true;
			this.checkBoxAccOnly.Checked = true;
			this.checkBoxAccOnly.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAccOnly.Location = new System.Drawing.Point(126, 65);
			this.checkBoxAccOnly.Name = "checkBoxAccOnly";
			this.checkBoxAccOnly.Size = new System.Drawing.Size(94, 17);
			this.checkBoxAccOnly.TabIndex = 15;
			this.checkBoxAccOnly.Text = "ACC (3 chans)";
			this.checkBoxAccOnly.UseVisualStyleBackColor = true;
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(329, 265);
			this.ControlBox = false;
			this.Controls.Add(this.checkBoxAccOnly);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.linkLabelDx);
			this.Controls.Add(this.checkBoxEkgHeartRate);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelSensor);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxAudioPlayback);
			this.Controls.Add(this.checkBoxRMSoverlay);
			this.Controls.Add(this.checkBoxEmgOnly);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PlotOptionsHybrid";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options...";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private CheckBox checkBoxEmgOnly;
		private CheckBox checkBoxRMSoverlay;
		private Button buttonOK;
		private IContainer components;
		private Label labelSensor;
		private PictureBox pictureBox1;
		private CheckBox checkBoxEkgHeartRate;
		private CheckBox checkBoxAudioPlayback;
		private LinkLabel linkLabelDx;
		private Label label1;
		private CheckBox checkBoxAccOnly;
	}
}
