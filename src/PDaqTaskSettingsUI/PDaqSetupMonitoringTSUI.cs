/*
 * Edits a Signal Preview task's settings: which configured sensor drives feedback, how the
 * operator plot draws (raw, RMS or overlaid), and the RMS window length and unit. The constructor
 * builds the controls, stores the settings and then shows them. Each control's handler writes its
 * value back into the settings at once, and EnableRmsControls keeps the window controls enabled
 * only for plot styles that use them.
 */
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
    /// "Task Specific" page of a Signal Preview task: the feedback sensor, the operator plot style
    /// and the RMS window. Every control writes straight into the PDaqSetupMonitoringTaskSettings.
    /// </summary>
    public class PDaqSetupMonitoringTSUI : UserControl
    {
        private PDaqTestMain mMainTest;
        private PDaqSetupMonitoringTaskSettings mSettings;

        public PDaqSetupMonitoringTSUI(PDaqTestMain mainTest, PDaqSetupMonitoringTaskSettings settings)
        {
            InitializeComponent();
            mMainTest = mainTest;
            // The settings are stored before any selection is set below, because the selection
            // handlers write into mSettings.
            mSettings = settings;

            // The feedback sensor is one of the configuration's sensors; a stored sensor that is
            // not among them leaves the combo empty (Validate then reports it).
            comboBoxFeedbackSensor.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mainTest))
            {
                // The items are the SensorBase objects themselves, shown by UserAssignedName
                // through DisplayMember.
                comboBoxFeedbackSensor.Items.Add(sensor);
            }
            comboBoxFeedbackSensor.SelectedIndex = IndexOfSensor(comboBoxFeedbackSensor.Items, settings.SensorForFeedback);

            // The combo order is the order of PlotStyle: Raw, RMS, Overlaid.
            comboBoxPlotStyle.SelectedIndex = (int)settings.OperatorPlotStyle;
            textBoxRMSwidth.Text = settings.RMSWindowLength.ToString();
            // The combo order is the order of TimeUnit: seconds, points.
            comboBoxWindowUnit.SelectedIndex = (int)settings.RMSWindowTimeUnit;
            // This is called once the stored style is shown, so the window controls match it from
            // the start.
            EnableRmsControls();
        }

        private void EnableRmsControls()
        {
            // The RMS window only affects the RMS and overlaid plots.
            bool rms = mSettings.OperatorPlotStyle != PDaqSetupMonitoringTaskSettings.PlotStyle.Raw;
            // Both window controls follow the stored style, so they are enabled for RMS and
            // Overlaid and disabled for Raw.
            textBoxRMSwidth.Enabled = rms;
            comboBoxWindowUnit.Enabled = rms;
        }

        private void comboBoxFeedbackSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection gives a null SelectedItem, which is stored as null.
            mSettings.SensorForFeedback = (SensorBase)comboBoxFeedbackSensor.SelectedItem;
        }

        private void comboBoxPlotStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no choice, and the cast would turn it into an undefined PlotStyle, so
            // the stored style is kept.
            if (comboBoxPlotStyle.SelectedIndex < 0)
                return;
            mSettings.OperatorPlotStyle = (PDaqSetupMonitoringTaskSettings.PlotStyle)comboBoxPlotStyle.SelectedIndex;
            // This runs after the store above because EnableRmsControls reads the style from
            // mSettings, not from the combo.
            EnableRmsControls();
        }

        private void textBoxRMSwidth_Validating(object sender, CancelEventArgs e)
        {
            // A number > 0.
            double width;
            // Refused text leaves RMSWindowLength as it was: 0.2 is stored, while 0 or -1 is not.
            if (ValidateDouble(textBoxRMSwidth, w => w > 0, e, out width))
                mSettings.RMSWindowLength = width;
        }

        private void comboBoxWindowUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxWindowUnit.SelectedIndex < 0)
                return;
            mSettings.RMSWindowTimeUnit = (PDaqTaskSettings.TimeUnit)comboBoxWindowUnit.SelectedIndex;
        }

        #region Layout

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Feedback sensor
            this.groupBoxFeedback = MakeGroup("groupBoxFeedback", "Feedback", 3, 3, 354, 55, 0);
            this.labelFeedbackSensor = MakeLabel("labelFeedbackSensor", "Feedback sensor", 6, 22);
            this.comboBoxFeedbackSensor = MakeCombo("comboBoxFeedbackSensor", 130, 19, 214, 1, this.comboBoxFeedbackSensor_SelectedIndexChanged);
            this.comboBoxFeedbackSensor.DisplayMember = "UserAssignedName";
            this.groupBoxFeedback.Controls.AddRange(new Control[] { this.labelFeedbackSensor, this.comboBoxFeedbackSensor });
            // Operator plot
            this.groupBoxPlot = MakeGroup("groupBoxPlot", "Operator Plot", 3, 64, 354, 106, 1);
            this.labelPlotStyle = MakeLabel("labelPlotStyle", "Plot style", 6, 22);
            this.comboBoxPlotStyle = MakeCombo("comboBoxPlotStyle", 130, 19, 214, 2, this.comboBoxPlotStyle_SelectedIndexChanged);
            this.comboBoxPlotStyle.Items.AddRange(new object[] { "Raw", "RMS", "Overlaid" });
            this.labelWindow = MakeLabel("labelWindow", "RMS Window", 6, 49);
            this.textBoxRMSwidth = MakeTextBox("textBoxRMSwidth", 130, 46, 214, 3, this.textBoxRMSwidth_Validating);
            this.labelWindowUnit = MakeLabel("labelWindowUnit", "RMS Window Unit", 6, 76);
            this.comboBoxWindowUnit = MakeCombo("comboBoxWindowUnit", 130, 73, 214, 4, this.comboBoxWindowUnit_SelectedIndexChanged);
            this.comboBoxWindowUnit.Items.AddRange(new object[] { "seconds", "points" });
            this.groupBoxPlot.Controls.AddRange(new Control[] { this.labelPlotStyle, this.comboBoxPlotStyle, this.labelWindow, this.textBoxRMSwidth, this.labelWindowUnit, this.comboBoxWindowUnit });
            // PDaqSetupMonitoringTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxFeedback);
            this.Controls.Add(this.groupBoxPlot);
            this.Name = "PDaqSetupMonitoringTSUI";
            this.Size = new System.Drawing.Size(360, 175);
            this.ResumeLayout(false);
        }

        #endregion

        private GroupBox groupBoxFeedback;
        private Label labelFeedbackSensor;
        private ComboBox comboBoxFeedbackSensor;
        private GroupBox groupBoxPlot;
        private Label labelPlotStyle;
        private ComboBox comboBoxPlotStyle;
        private Label labelWindow;
        private TextBox textBoxRMSwidth;
        private Label labelWindowUnit;
        private ComboBox comboBoxWindowUnit;
    }
}
