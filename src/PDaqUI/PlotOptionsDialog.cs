/*
 * A modal options dialog shows one sensor's icon and name and edits that sensor's plotting flags
 * in a shared settings dictionary. SetSensor must be called first: it stores the sensor and
 * dictionary, fills in missing defaults, then calls UpdateCheckboxes. UpdateCheckboxes enables or
 * disables checkboxes by sensor type, forces disallowed flags to false, and copies the flags into
 * the checkboxes. Each checkbox change writes all flags back and runs UpdateCheckboxes again, so
 * the rules for each sensor type hold after every click.
 */
using Base;
using DF;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UIHelpers;

namespace PDaqTest.PDaqUI
{
	public class PlotOptionsDialog : PlotOptionsBase, ISetSensorInterface
	{
		private IContainer components;

		private CheckBox checkBoxRMSoverlay;

		private Button buttonOK;

		private Label labelSensor;

		private PictureBox pictureBox1;

		private CheckBox checkBoxEkgHeartRate;

		private CheckBox checkBoxAudioPlayback;

		private LinkLabel linkLabelDx;

		private CheckBox checkBoxLogOnly;

		private SensorBase m_Sensor;

		/// <summary>
		/// Owned by the caller and changed in place, so the edits are visible after the dialog
		/// closes.
		/// </summary>
		private PerSensorSettingsDictionary m_settingsmap;

		public PlotOptionsDialog()
		{
			InitializeComponent();
		}

		void ISetSensorInterface.SetSensor(SensorBase sensor, PerSensorSettingsDictionary settingsmap)
		{
			m_Sensor = sensor;
			m_settingsmap = settingsmap;
			// Only missing keys get defaults, so existing values survive. PlotAll starts true and
			// the other four flags start false.
			if (!m_settingsmap.ContainsKey("AudioOutput"))
			{
				m_settingsmap.Add("AudioOutput", false);
			}
			if (!m_settingsmap.ContainsKey("EKGHeartRate"))
			{
				m_settingsmap.Add("EKGHeartRate", false);
			}
			if (!m_settingsmap.ContainsKey("RmsOverlay"))
			{
				m_settingsmap.Add("RmsOverlay", false);
			}
			if (!m_settingsmap.ContainsKey("PlotAll"))
			{
				m_settingsmap.Add("PlotAll", true);
			}
			if (!m_settingsmap.ContainsKey("LogOnly"))
			{
				m_settingsmap.Add("LogOnly", false);
			}
			// The sensor must implement IEMGSnapIn; otherwise the cast yields null and reading
			// Description throws.
			pictureBox1.Image = (sensor as Base.IEMGSnapIn).Description.Icon;
			labelSensor.Text = sensor.UserAssignedName;
			UpdateCheckboxes();
		}

		private void UpdateCheckboxes()
		{
			// Handlers are detached while Checked is set in code, because otherwise
			// checkBox_CheckedChanged would fire and call back into this method. The matching +=
			// at the end keeps exactly one subscription per checkbox.
			checkBoxLogOnly.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxRMSoverlay.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxEkgHeartRate.CheckedChanged -= checkBox_CheckedChanged;
			checkBoxAudioPlayback.CheckedChanged -= checkBox_CheckedChanged;
			linkLabelDx.Visible = false;
			if (m_Sensor is SensorForce || m_Sensor is SensorTetheredGoni || m_Sensor is SensorTrignoGoniometerAdapter || m_Sensor is SensorTrignoLoadCellAdapter || m_Sensor is SensorTrignoFSR || m_Sensor is SensorTrignoTriggerAdapter)
			{
				// For these sensor types only log-only can be chosen, and the RMS, EKG, audio and
				// accelerometer flags are always cleared. Writing AccAngle and AccImpact through
				// the indexer adds those keys if they are missing.
				checkBoxLogOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = false;
				checkBoxEkgHeartRate.Enabled = false;
				checkBoxAudioPlayback.Enabled = false;
				m_settingsmap["RmsOverlay"] = false;
				m_settingsmap["AccAngle"] = false;
				m_settingsmap["AccImpact"] = false;
				m_settingsmap["EKGHeartRate"] = false;
				m_settingsmap["AudioOutput"] = false;
			}
			else if (m_Sensor is SensorEMG || m_Sensor is SensorTrignoEmg || m_Sensor is SensorUserDefined || m_Sensor is SensorTrignoDR || m_Sensor is SensorTrignoAvanti || m_Sensor is SensorTrignoGalileo || m_Sensor is SensorTrignoQuattro || m_Sensor is SensorTrignoBtEKG || m_Sensor is SensorTrignoBtMiniHead || m_Sensor is SensorTrignoBtSnapLead || m_Sensor is SensorTrignoBtSpringContact)
			{
				checkBoxLogOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = true;
				checkBoxAudioPlayback.Enabled = true;
				// Log-only overrides the other options. For example, LogOnly true gives PlotAll
				// false, clears RmsOverlay and AudioOutput, and greys out both of their boxes.
				if ((bool)m_settingsmap["LogOnly"])
				{
					m_settingsmap["PlotAll"] = false;
					checkBoxLogOnly.Checked = true;
					checkBoxRMSoverlay.Enabled = false;
					m_settingsmap["RmsOverlay"] = false;
					checkBoxAudioPlayback.Enabled = false;
					m_settingsmap["AudioOutput"] = false;
				}
				checkBoxEkgHeartRate.Enabled = false;
				m_settingsmap["AccAngle"] = false;
				m_settingsmap["AccImpact"] = false;
				m_settingsmap["EKGHeartRate"] = false;
			}
			else if (m_Sensor is SensorTrignoAcc)
			{
				// For accelerometer sensors the AccAngle and AccImpact flags are left unchanged.
				checkBoxLogOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = false;
				checkBoxEkgHeartRate.Enabled = false;
				checkBoxAudioPlayback.Enabled = false;
				m_settingsmap["RmsOverlay"] = false;
				m_settingsmap["EKGHeartRate"] = false;
				m_settingsmap["AudioOutput"] = false;
			}
			else if (m_Sensor is SensorTetheredHybrid || m_Sensor is SensorTrignoDefault || m_Sensor is SensorTrignoSnapLead || m_Sensor is SensorTrignoMiniHead || m_Sensor is SensorTrignoSpringContact)
			{
				checkBoxLogOnly.Enabled = true;
				checkBoxRMSoverlay.Enabled = true;
				checkBoxAudioPlayback.Enabled = true;
				if ((bool)m_settingsmap["LogOnly"])
				{
					m_settingsmap["PlotAll"] = false;
					checkBoxLogOnly.Checked = true;
					checkBoxRMSoverlay.Enabled = false;
					m_settingsmap["RmsOverlay"] = false;
					checkBoxAudioPlayback.Enabled = false;
					m_settingsmap["AudioOutput"] = false;
				}
				checkBoxEkgHeartRate.Enabled = false;
				m_settingsmap["EKGHeartRate"] = false;
			}
			else if (m_Sensor is SensorTrignoEKG)
			{
				// EKG is the only branch that enables the heart-rate box, and log-only disables it
				// the same way it disables RMS and audio elsewhere.
				checkBoxLogOnly.Enabled = true;
				checkBoxEkgHeartRate.Enabled = true;
				if ((bool)m_settingsmap["LogOnly"])
				{
					m_settingsmap["PlotAll"] = false;
					checkBoxLogOnly.Checked = true;
					checkBoxEkgHeartRate.Enabled = false;
					m_settingsmap["EKGHeartRate"] = false;
				}
				checkBoxRMSoverlay.Enabled = false;
				checkBoxAudioPlayback.Enabled = false;
				m_settingsmap["RmsOverlay"] = false;
				m_settingsmap["AudioOutput"] = false;
			}
			// A sensor type that matches no branch falls through to here, keeping its previous
			// enabled states while its checkboxes are still synced to the flags.
			checkBoxLogOnly.Checked = (bool)m_settingsmap["LogOnly"];
			checkBoxRMSoverlay.Checked = (bool)m_settingsmap["RmsOverlay"];
			checkBoxEkgHeartRate.Checked = (bool)m_settingsmap["EKGHeartRate"];
			checkBoxAudioPlayback.Checked = (bool)m_settingsmap["AudioOutput"];
			checkBoxLogOnly.CheckedChanged += checkBox_CheckedChanged;
			checkBoxRMSoverlay.CheckedChanged += checkBox_CheckedChanged;
			checkBoxEkgHeartRate.CheckedChanged += checkBox_CheckedChanged;
			checkBoxAudioPlayback.CheckedChanged += checkBox_CheckedChanged;
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			m_settingsmap["LogOnly"] = checkBoxLogOnly.Checked;
			// PlotAll is always the inverse of log-only. Unchecking log-only sets PlotAll true.
			m_settingsmap["PlotAll"] = !checkBoxLogOnly.Checked;
			m_settingsmap["RmsOverlay"] = checkBoxRMSoverlay.Checked;
			m_settingsmap["EKGHeartRate"] = checkBoxEkgHeartRate.Checked;
			m_settingsmap["AudioOutput"] = checkBoxAudioPlayback.Checked;
			// The flags are re-validated here, so a box disabled by the new state also has its
			// flag cleared.
			UpdateCheckboxes();
		}

		private void linkLabelDx_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.microsoft.com/en-us/download/details.aspx?id=35");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OK button is both AcceptButton and CancelButton, so Enter and Escape both close the
		/// dialog with DialogResult.OK. ControlBox is false, so OK is the only way out.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxRMSoverlay = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelSensor = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.checkBoxEkgHeartRate = new System.Windows.Forms.CheckBox();
			this.checkBoxAudioPlayback = new System.Windows.Forms.CheckBox();
			this.linkLabelDx = new System.Windows.Forms.LinkLabel();
			this.checkBoxLogOnly = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxRMSoverlay
			// 
			this.checkBoxRMSoverlay.AutoSize = true;
			this.checkBoxRMSoverlay.Location = new System.Drawing.Point(12, 88);
			this.checkBoxRMSoverlay.Name = "checkBoxRMSoverlay";
			this.checkBoxRMSoverlay.Size = new System.Drawing.Size(144, 17);
			this.checkBoxRMSoverlay.TabIndex = 1;
			this.checkBoxRMSoverlay.Text = "RMS overlay (EMG data)";
			this.checkBoxRMSoverlay.UseVisualStyleBackColor = true;
			this.checkBoxRMSoverlay.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(242, 231);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// labelSensor
			// 
			this.labelSensor.AutoSize = true;
			this.labelSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,  0);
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
			// checkBoxEkgHeartRate
			// 
			this.checkBoxEkgHeartRate.AutoSize = true;
			this.checkBoxEkgHeartRate.Location = new System.Drawing.Point(12, 134);
			this.checkBoxEkgHeartRate.Name = "checkBoxEkgHeartRate";
			this.checkBoxEkgHeartRate.Size = new System.Drawing.Size(206, 17);
			this.checkBoxEkgHeartRate.TabIndex = 6;
			this.checkBoxEkgHeartRate.Text = "Filter EKG as real-time heart rate (bpm)";
			this.checkBoxEkgHeartRate.UseVisualStyleBackColor = true;
			this.checkBoxEkgHeartRate.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// checkBoxAudioPlayback
			// 
			this.checkBoxAudioPlayback.AutoSize = true;
			this.checkBoxAudioPlayback.Location = new System.Drawing.Point(12, 111);
			this.checkBoxAudioPlayback.Name = "checkBoxAudioPlayback";
			this.checkBoxAudioPlayback.Size = new System.Drawing.Size(157, 17);
			this.checkBoxAudioPlayback.TabIndex = 1;
			this.checkBoxAudioPlayback.Text = "Audio Playback (EMG data)";
			this.checkBoxAudioPlayback.UseVisualStyleBackColor = true;
			this.checkBoxAudioPlayback.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// linkLabelDx
			// 
			this.linkLabelDx.AutoSize = true;
			this.linkLabelDx.Location = new System.Drawing.Point(209, 205);
			this.linkLabelDx.Name = "linkLabelDx";
			this.linkLabelDx.Size = new System.Drawing.Size(108, 13);
			this.linkLabelDx.TabIndex = 7;
			this.linkLabelDx.TabStop = true;
			this.linkLabelDx.Text = "Get the latest DirectX";
			this.linkLabelDx.Visible = false;
			this.linkLabelDx.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDx_LinkClicked);
			// 
			// checkBoxLogOnly
			// 
			this.checkBoxLogOnly.AutoSize = true;
			this.checkBoxLogOnly.Location = new System.Drawing.Point(12, 65);
			this.checkBoxLogOnly.Name = "checkBoxLogOnly";
			this.checkBoxLogOnly.Size = new System.Drawing.Size(217, 17);
			this.checkBoxLogOnly.TabIndex = 0;
			this.checkBoxLogOnly.Text = "Log only (data are stored but not plotted)";
			this.checkBoxLogOnly.UseVisualStyleBackColor = true;
			this.checkBoxLogOnly.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// PlotOptionsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(329, 264);
			this.ControlBox = false;
			this.Controls.Add(this.linkLabelDx);
			this.Controls.Add(this.checkBoxEkgHeartRate);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelSensor);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxAudioPlayback);
			this.Controls.Add(this.checkBoxRMSoverlay);
			this.Controls.Add(this.checkBoxLogOnly);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PlotOptionsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options...";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
