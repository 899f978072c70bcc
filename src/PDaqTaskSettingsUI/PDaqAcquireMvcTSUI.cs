using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using static PDaqTest.PDaqTaskSettingsUI.TSUIHelpers;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// "Task Specific" page of the three MVC tasks. All of them choose the feedback sensor. Max Ref
    /// (Force) and MVC (EMG RMS) also choose the channel and set the attempts, attempt time and rest
    /// time; EMG adds the RMS window. Fixed Target Force has no acquisition: its run asks for the target.
    /// Every control writes straight into the PDaqAcquireMvcTaskSettings.
    /// </summary>
    public class PDaqAcquireMvcTSUI : UserControl
    {
        public enum MvcSensorType
        {
            Fixed, EMG, Force
        }

        private PDaqTestMain mMainTest;
        private PDaqAcquireMvcTaskSettings mSettings;
        private MvcSensorType mType;
        // Set while the constructor loads the settings, so that filling the channel combo keeps
        // the stored channel instead of starting at the first one.
        private bool mLoading;

        public PDaqAcquireMvcTSUI(PDaqTestMain mainTest, PDaqAcquireMvcTaskSettings settings, MvcSensorType type)
        {
            mMainTest = mainTest;
            mSettings = settings;
            mType = type;
            // Lays out the groups for the type too, before the control is scaled to its font.
            InitializeComponent();

            mLoading = true;
            comboBoxFeedbackSensor.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mainTest))
            {
                comboBoxFeedbackSensor.Items.Add(sensor);
            }
            comboBoxFeedbackSensor.SelectedIndex = IndexOfSensor(comboBoxFeedbackSensor.Items, settings.SensorForFeedback);
            FillChannels();

            textBoxAttempts.Text = settings.NumberOfAttempts.ToString();
            textBoxAttemptTime.Text = settings.AttemptTime.ToString();
            textBoxRestTime.Text = settings.RestTimeMin.ToString();

            PDaqAcquireMvcRmsTaskSettings rmsSettings = settings as PDaqAcquireMvcRmsTaskSettings;
            if (rmsSettings != null)
            {
                textBoxRMSwidth.Text = rmsSettings.RMSWindowLength.ToString();
                // The combo order is the order of TimeUnit: seconds, points.
                comboBoxWindowUnit.SelectedIndex = (int)rmsSettings.RMSWindowTimeUnit;
            }
            mLoading = false;
        }

        // Shows the groups this type needs, one under the other, and sizes the control to them.
        private void ArrangeForType()
        {
            bool rms = mType == MvcSensorType.EMG && mSettings is PDaqAcquireMvcRmsTaskSettings;
            bool acquire = mType != MvcSensorType.Fixed;

            // The channel is only read by the acquisition run.
            labelChannel.Visible = acquire;
            comboBoxChannel.Visible = acquire;
            groupBoxFeedback.Height = acquire ? 82 : 55;

            groupBoxAttempts.Visible = acquire;
            groupBoxRMS.Visible = rms;

            // (Visible reads false until the control is shown, so the flags are used instead.)
            int y = groupBoxFeedback.Bottom + 6;
            GroupBox[] boxes = { groupBoxAttempts, groupBoxRMS };
            bool[] shown = { acquire, rms };
            for (int i = 0; i < boxes.Length; i++)
            {
                if (!shown[i])
                    continue;
                boxes[i].Top = y;
                y = boxes[i].Bottom + 6;
            }
            this.Size = new System.Drawing.Size(groupBoxFeedback.Right + 3, y);
        }

        /// <summary>
        /// Lists the active channels of the feedback sensor. The run counts chanIdex among the
        /// active channels only, so the combo index is chanIdex.
        /// </summary>
        private void FillChannels()
        {
            comboBoxChannel.Items.Clear();
            SensorBase sensor = comboBoxFeedbackSensor.SelectedItem as SensorBase;
            if (sensor != null && sensor.Chans != null)
            {
                for (int i = 0; i < sensor.Chans.Count; i++)
                {
                    DF.Trigno.Channel chan = sensor.Chans[i];
                    if (chan == null || !chan.Active)
                        continue;
                    comboBoxChannel.Items.Add(string.IsNullOrEmpty(chan.Name) ? "Channel " + (i + 1) : chan.Name);
                }
            }
            if (comboBoxChannel.Items.Count == 0)
                return;
            // While loading, the stored channel is kept when the sensor still has it; a newly
            // chosen sensor starts at its first active channel.
            if (mLoading && mSettings.chanIdex >= 0 && mSettings.chanIdex < comboBoxChannel.Items.Count)
                comboBoxChannel.SelectedIndex = mSettings.chanIdex;
            else
                comboBoxChannel.SelectedIndex = 0;
        }

        private void comboBoxFeedbackSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSettings.SensorForFeedback = (SensorBase)comboBoxFeedbackSensor.SelectedItem;
            FillChannels();
        }

        private void comboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxChannel.SelectedIndex < 0)
                return;
            mSettings.chanIdex = comboBoxChannel.SelectedIndex;
        }

        // Validating handlers: a value out of range or not a number flashes the box and keeps the
        // focus there; a good one is stored and written back in its plain form.

        private void textBoxAttempts_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (mType != MvcSensorType.Fixed && ValidateInt(textBoxAttempts, 1, 100, e, out value))
                mSettings.NumberOfAttempts = value;
        }

        private void textBoxAttemptTime_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (mType != MvcSensorType.Fixed && ValidateInt(textBoxAttemptTime, 1, 3600, e, out value))
                mSettings.AttemptTime = value;
        }

        private void textBoxRestTime_Validating(object sender, CancelEventArgs e)
        {
            double value;
            if (mType != MvcSensorType.Fixed && ValidateDouble(textBoxRestTime, v => v >= 0 && v <= 60, e, out value))
                mSettings.RestTimeMin = value;
        }

        private void textBoxRMSwidth_Validating(object sender, CancelEventArgs e)
        {
            PDaqAcquireMvcRmsTaskSettings rmsSettings = mSettings as PDaqAcquireMvcRmsTaskSettings;
            double width;
            if (rmsSettings != null && ValidateDouble(textBoxRMSwidth, w => w > 0, e, out width))
                rmsSettings.RMSWindowLength = width;
        }

        private void comboBoxWindowUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            PDaqAcquireMvcRmsTaskSettings rmsSettings = mSettings as PDaqAcquireMvcRmsTaskSettings;
            if (rmsSettings == null || comboBoxWindowUnit.SelectedIndex < 0)
                return;
            rmsSettings.RMSWindowTimeUnit = (PDaqTaskSettings.TimeUnit)comboBoxWindowUnit.SelectedIndex;
        }

        #region Layout

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Feedback sensor and channel
            this.groupBoxFeedback = MakeGroup("groupBoxFeedback", "Feedback", 3, 3, 354, 82, 0);
            this.labelFeedbackSensor = MakeLabel("labelFeedbackSensor", "Feedback sensor", 6, 22);
            this.comboBoxFeedbackSensor = MakeCombo("comboBoxFeedbackSensor", 150, 19, 194, 1, this.comboBoxFeedbackSensor_SelectedIndexChanged);
            this.comboBoxFeedbackSensor.DisplayMember = "UserAssignedName";
            this.labelChannel = MakeLabel("labelChannel", "Channel", 6, 49);
            this.comboBoxChannel = MakeCombo("comboBoxChannel", 150, 46, 194, 2, this.comboBoxChannel_SelectedIndexChanged);
            this.groupBoxFeedback.Controls.AddRange(new Control[] { this.labelFeedbackSensor, this.comboBoxFeedbackSensor, this.labelChannel, this.comboBoxChannel });
            // Attempts
            this.groupBoxAttempts = MakeGroup("groupBoxAttempts", "Attempts", 3, 3, 354, 106, 1);
            this.labelAttempts = MakeLabel("labelAttempts", "Number of attempts", 6, 22);
            this.textBoxAttempts = MakeTextBox("textBoxAttempts", 150, 19, 120, 3, this.textBoxAttempts_Validating);
            this.labelAttemptTime = MakeLabel("labelAttemptTime", "Attempt time (sec)", 6, 49);
            this.textBoxAttemptTime = MakeTextBox("textBoxAttemptTime", 150, 46, 120, 4, this.textBoxAttemptTime_Validating);
            this.labelRestTime = MakeLabel("labelRestTime", "Rest time (min)", 6, 76);
            this.textBoxRestTime = MakeTextBox("textBoxRestTime", 150, 73, 120, 5, this.textBoxRestTime_Validating);
            this.groupBoxAttempts.Controls.AddRange(new Control[] { this.labelAttempts, this.textBoxAttempts, this.labelAttemptTime, this.textBoxAttemptTime, this.labelRestTime, this.textBoxRestTime });
            // RMS window (EMG)
            this.groupBoxRMS = MakeGroup("groupBoxRMS", "RMS", 3, 3, 354, 79, 2);
            this.labelWindow = MakeLabel("labelWindow", "RMS Window", 6, 22);
            this.textBoxRMSwidth = MakeTextBox("textBoxRMSwidth", 150, 19, 120, 6, this.textBoxRMSwidth_Validating);
            this.labelWindowUnit = MakeLabel("labelWindowUnit", "RMS Window Unit", 6, 49);
            this.comboBoxWindowUnit = MakeCombo("comboBoxWindowUnit", 150, 46, 194, 7, this.comboBoxWindowUnit_SelectedIndexChanged);
            this.comboBoxWindowUnit.Items.AddRange(new object[] { "seconds", "points" });
            this.groupBoxRMS.Controls.AddRange(new Control[] { this.labelWindow, this.textBoxRMSwidth, this.labelWindowUnit, this.comboBoxWindowUnit });
            // PDaqAcquireMvcTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxFeedback);
            this.Controls.Add(this.groupBoxAttempts);
            this.Controls.Add(this.groupBoxRMS);
            this.Name = "PDaqAcquireMvcTSUI";
            this.Size = new System.Drawing.Size(360, 300);
            ArrangeForType();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox groupBoxFeedback;
        private Label labelFeedbackSensor;
        private ComboBox comboBoxFeedbackSensor;
        private Label labelChannel;
        private ComboBox comboBoxChannel;
        private GroupBox groupBoxAttempts;
        private Label labelAttempts;
        private TextBox textBoxAttempts;
        private Label labelAttemptTime;
        private TextBox textBoxAttemptTime;
        private Label labelRestTime;
        private TextBox textBoxRestTime;
        private GroupBox groupBoxRMS;
        private Label labelWindow;
        private TextBox textBoxRMSwidth;
        private Label labelWindowUnit;
        private ComboBox comboBoxWindowUnit;
    }
}
