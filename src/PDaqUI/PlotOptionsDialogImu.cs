/*
 * Edits the plot options of one IMU sensor (which of its EMG, accelerometer, gyro and magnetometer
 * channels are drawn, plus an RMS overlay and audio playback) in a settings map the caller passes
 * in. SetSensor must be called before the dialog is used: it fills in any missing keys, shows the
 * sensor's icon and name, then loads the boxes from the map. Each checkbox handler writes the box
 * states straight into that shared map and calls UpdateCheckboxes to reload them, so the caller
 * sees every change at once. No step rolls a change back.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Base;
using UIHelpers;
using UIHelpersWpf;
using DF;


namespace PDaqTest.PDaqUI
{
    public class PlotOptionsDialogImu : PlotOptionsBase, ISetSensorInterface
    {
        private System.ComponentModel.IContainer components;

        private CheckBox checkBoxRMSoverlay;
        private Button buttonOK;
        private Label labelSensor;
        private PictureBox pictureBox1;
        private CheckBox checkBoxAudioPlayback;
        private LinkLabel linkLabelDx;
        /// <summary>
        /// Kept as given to SetSensor; no later method reads it.
        /// </summary>
        private DF.SensorBase m_Sensor;
        /// <summary>
        /// Owned by the caller; the handlers write into it, so this dialog and the caller share one
        /// map.
        /// </summary>
        private PerSensorSettingsDictionary m_settingsmap;
        private CheckBox checkBoxEmgOnly;
        private CheckBox checkBoxAccOnly;
        private CheckBox checkBoxGyroOnly;
        private CheckBox checkBoxMagOnly;
        private Label label1;

        public PlotOptionsDialogImu()
        {
            InitializeComponent();
        }

        #region ISetSensorInterface Members

        /// <summary>
        /// Keys already present keep their stored values; only missing ones are added, taken from
        /// the current boxes. On a fresh dialog that gives EmgOnly, AccOnly, GyOnly and MagOnly
        /// true, and RmsOverlay and AudioOutput false. The sensor must also be an IEMGSnapIn, since
        /// its description supplies the icon.
        /// </summary>
        void ISetSensorInterface.SetSensor(SensorBase sensor, PerSensorSettingsDictionary settingsmap)
        {
            m_Sensor = sensor;
            m_settingsmap = settingsmap;

            if (!m_settingsmap.ContainsKey("AudioOutput"))
            {
                m_settingsmap.Add("AudioOutput", checkBoxAudioPlayback.Checked);
            }

            if (!m_settingsmap.ContainsKey("RmsOverlay"))
            {
                m_settingsmap.Add("RmsOverlay", checkBoxRMSoverlay.Checked);
            }

            if (!m_settingsmap.ContainsKey("EmgOnly"))
            {
                m_settingsmap.Add("EmgOnly", checkBoxEmgOnly.Checked);
            }

            if (!m_settingsmap.ContainsKey("AccOnly"))
            {
                m_settingsmap.Add("AccOnly", checkBoxAccOnly.Checked);
            }

            if (!m_settingsmap.ContainsKey("GyOnly"))
            {
                m_settingsmap.Add("GyOnly", checkBoxGyroOnly.Checked);
            }

            if (!m_settingsmap.ContainsKey("MagOnly"))
            {
                m_settingsmap.Add("MagOnly", checkBoxMagOnly.Checked);
            }

            pictureBox1.Image =  (sensor as IEMGSnapIn).Description.Icon;
            labelSensor.Text = sensor.UserAssignedName;

            UpdateCheckboxes();
        }

        private void UpdateCheckboxes()
        {
            // Handlers are detached because setting Checked below raises CheckedChanged. Without
            // this, loading EmgOnly would run its handler, which writes the not-yet-loaded AccOnly
            // box over the stored AccOnly value and re-enters this method.
            checkBoxEmgOnly.CheckedChanged -= checkBoxEmgOnly_CheckedChanged;
            checkBoxAccOnly.CheckedChanged -= checkBoxAccOnly_CheckedChanged;
            checkBoxGyroOnly.CheckedChanged -= checkBoxGyroOnly_CheckedChanged;
            checkBoxMagOnly.CheckedChanged -= checkBoxMagOnly_CheckedChanged;
            // change_checkbox is also attached in the designer code. Removing it here and adding
            // it back at the end leaves exactly one subscription.
            checkBoxRMSoverlay.CheckedChanged-= change_checkbox;
            checkBoxAudioPlayback.CheckedChanged -= change_checkbox;

            // Each key must be present and hold a bool, or the lookup or cast throws; SetSensor's
            // seeding makes sure all six exist first.
            checkBoxAudioPlayback.Checked = (bool) m_settingsmap["AudioOutput"];
            checkBoxRMSoverlay.Checked = (bool) m_settingsmap["RmsOverlay"];
            checkBoxEmgOnly.Checked = (bool) m_settingsmap["EmgOnly"];
            checkBoxAccOnly.Checked = (bool) m_settingsmap["AccOnly"];
            checkBoxGyroOnly.Checked = (bool) m_settingsmap["GyOnly"];
            checkBoxMagOnly.Checked = (bool) m_settingsmap["MagOnly"];
            // Audio playback is offered only while EMG is plotted, whatever the stored values.
            checkBoxAudioPlayback.Enabled = checkBoxEmgOnly.Checked;

            linkLabelDx.Visible = false;

            checkBoxEmgOnly.CheckedChanged += checkBoxEmgOnly_CheckedChanged;
            checkBoxAccOnly.CheckedChanged += checkBoxAccOnly_CheckedChanged;
            checkBoxGyroOnly.CheckedChanged += checkBoxGyroOnly_CheckedChanged;
            checkBoxMagOnly.CheckedChanged += checkBoxMagOnly_CheckedChanged;

            checkBoxRMSoverlay.CheckedChanged += change_checkbox;
            checkBoxAudioPlayback.CheckedChanged += change_checkbox;
        }

        /// <summary>
        /// Serves the RMS-overlay and audio boxes and saves all six flags, then reloads the boxes
        /// so the audio box's enabled state follows the EMG value.
        /// </summary>
        private void change_checkbox(object sender, System.EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            m_settingsmap["RmsOverlay"] = checkBoxRMSoverlay.Checked;
            m_settingsmap["AudioOutput"] = checkBoxAudioPlayback.Checked;
            UpdateCheckboxes();
        }

        private void linkLabelDx_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.microsoft.com/en-us/download/details.aspx?id=35");
        
        }

        /// <summary>
        /// Audio playback is enabled only while EMG is plotted; loading the boxes applies the same rule.
        /// </summary>
        private void checkBoxEmgOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            if(checkBoxEmgOnly.Checked)
            {
                checkBoxAudioPlayback.Enabled = true;
            }
            if (!checkBoxEmgOnly.Checked)
            {
                checkBoxAudioPlayback.Enabled = false;
            }
            // Only the four channel flags are saved here. The audio flag keeps its stored value
            // while its box is disabled, so re-checking EMG brings it back as it was.
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            UpdateCheckboxes();
        }

        private void checkBoxAccOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            // The accelerometer, gyro and magnetometer handlers all do the same thing: save the
            // four channel flags, then reload the boxes.
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            UpdateCheckboxes();
        }

        private void checkBoxGyroOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            UpdateCheckboxes();
        }

        private void checkBoxMagOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            UpdateCheckboxes();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The sensor and settings map belong to
            // the caller and are left alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.checkBoxRMSoverlay = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSensor = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxAudioPlayback = new System.Windows.Forms.CheckBox();
            this.linkLabelDx = new System.Windows.Forms.LinkLabel();
            this.checkBoxEmgOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxAccOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxGyroOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxMagOnly = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxRMSoverlay
            // 
            this.checkBoxRMSoverlay.AutoSize = true;
            this.checkBoxRMSoverlay.Location = new System.Drawing.Point(12, 116);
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
            this.buttonOK.Location = new System.Drawing.Point(242, 241);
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
            this.checkBoxAudioPlayback.Location = new System.Drawing.Point(12, 139);
            this.checkBoxAudioPlayback.Name = "checkBoxAudioPlayback";
            this.checkBoxAudioPlayback.Size = new System.Drawing.Size(157, 17);
            this.checkBoxAudioPlayback.TabIndex = 1;
            this.checkBoxAudioPlayback.Text = "Audio Playback (EMG data)";
            this.checkBoxAudioPlayback.UseVisualStyleBackColor = true;
            this.checkBoxAudioPlayback.CheckedChanged += new System.EventHandler(this.change_checkbox);
            // 
            // linkLabelDx
            // 
            this.linkLabelDx.AutoSize = true;
            this.linkLabelDx.Location = new System.Drawing.Point(212, 209);
            this.linkLabelDx.Name = "linkLabelDx";
            this.linkLabelDx.Size = new System.Drawing.Size(108, 13);
            this.linkLabelDx.TabIndex = 7;
            this.linkLabelDx.TabStop = true;
            this.linkLabelDx.Text = "Get the latest DirectX";
            this.linkLabelDx.Visible = false;
            this.linkLabelDx.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDx_LinkClicked);
            // 
            // checkBoxEmgOnly
            // 
            this.checkBoxEmgOnly.AutoSize = true;
            this.checkBoxEmgOnly.Checked = true;
            this.checkBoxEmgOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmgOnly.Location = new System.Drawing.Point(25, 83);
            this.checkBoxEmgOnly.Name = "checkBoxEmgOnly";
            this.checkBoxEmgOnly.Size = new System.Drawing.Size(92, 17);
            this.checkBoxEmgOnly.TabIndex = 8;
            this.checkBoxEmgOnly.Text = "EMG (1 chan)";
            this.checkBoxEmgOnly.UseVisualStyleBackColor = true;
            this.checkBoxEmgOnly.CheckedChanged += new System.EventHandler(this.checkBoxEmgOnly_CheckedChanged);
            // 
            // checkBoxAccOnly
            // 
            this.checkBoxAccOnly.AutoSize = true;
            this.checkBoxAccOnly.Checked = true;
            this.checkBoxAccOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAccOnly.Location = new System.Drawing.Point(123, 83);
            this.checkBoxAccOnly.Name = "checkBoxAccOnly";
            this.checkBoxAccOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxAccOnly.TabIndex = 9;
            this.checkBoxAccOnly.Text = "ACC (3 chans)";
            this.checkBoxAccOnly.UseVisualStyleBackColor = true;
            this.checkBoxAccOnly.CheckedChanged += new System.EventHandler(this.checkBoxAccOnly_CheckedChanged);
            // 
            // checkBoxGyroOnly
            // 
            this.checkBoxGyroOnly.AutoSize = true;
            this.checkBoxGyroOnly.Checked = true;
            this.checkBoxGyroOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGyroOnly.Location = new System.Drawing.Point(215, 83);
            this.checkBoxGyroOnly.Name = "checkBoxGyroOnly";
            this.checkBoxGyroOnly.Size = new System.Drawing.Size(95, 17);
            this.checkBoxGyroOnly.TabIndex = 10;
            this.checkBoxGyroOnly.Text = "Gyro (3 chans)";
            this.checkBoxGyroOnly.UseVisualStyleBackColor = true;
            this.checkBoxGyroOnly.CheckedChanged += new System.EventHandler(this.checkBoxGyroOnly_CheckedChanged);
            // 
            // checkBoxMagOnly
            // 
            this.checkBoxMagOnly.AutoSize = true;
            this.checkBoxMagOnly.Checked = true;
            this.checkBoxMagOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMagOnly.Location = new System.Drawing.Point(311, 83);
            this.checkBoxMagOnly.Name = "checkBoxMagOnly";
            this.checkBoxMagOnly.Size = new System.Drawing.Size(94, 17);
            this.checkBoxMagOnly.TabIndex = 11;
            this.checkBoxMagOnly.Text = "Mag (3 chans)";
            this.checkBoxMagOnly.UseVisualStyleBackColor = true;
            this.checkBoxMagOnly.CheckedChanged += new System.EventHandler(this.checkBoxMagOnly_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(231, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Choose which IM data to plot (all will be stored):";
            // 
            // PlotOptionsDialogImu
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(443, 271);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxMagOnly);
            this.Controls.Add(this.checkBoxGyroOnly);
            this.Controls.Add(this.checkBoxAccOnly);
            this.Controls.Add(this.checkBoxEmgOnly);
            this.Controls.Add(this.linkLabelDx);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelSensor);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxAudioPlayback);
            this.Controls.Add(this.checkBoxRMSoverlay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PlotOptionsDialogImu";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options...";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
