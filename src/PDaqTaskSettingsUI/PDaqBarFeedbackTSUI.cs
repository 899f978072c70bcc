/*
 * Gives a Bar Feedback task the shared subject-feedback page plus one box for the target
 * contraction, and routes the page's six shared settings into PDaqBarFeedbackTaskSettings. The
 * base constructor builds the layout and calls AddTaskControls before this constructor's body
 * runs, so the target row already exists while mSettings is still null. The body then stores the
 * settings, and LoadSettings fills the shared controls through the overridden properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DF;
using static PDaqTest.PDaqTaskSettingsUI.TSUIHelpers;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// "Task Specific" page of a Bar Feedback task: what PDaqSubjectFeedbackTSUI shows, and the
    /// target contraction. Every control writes straight into the PDaqBarFeedbackTaskSettings.
    /// </summary>
    public class PDaqBarFeedbackTSUI : PDaqSubjectFeedbackTSUI
    {
        private PDaqBarFeedbackTaskSettings mSettings;

        public PDaqBarFeedbackTSUI(PDaqTestMain mainTest, PDaqBarFeedbackTaskSettings settings)
            : base(mainTest)
        {
            // This must come before LoadSettings, because its reads of RunTime and the other
            // properties go through mSettings.
            mSettings = settings;
            LoadSettings();
            textBoxTargetContraction.Text = settings.TargetContraction.ToString();
        }

        protected override int RunTime { get { return mSettings.RunTime; } set { mSettings.RunTime = value; } }
        protected override int InitialDelaySec { get { return mSettings.InitialDelaySec; } set { mSettings.InitialDelaySec = value; } }
        protected override int OperatorPlotColumns { get { return mSettings.OperatorPlotColumns; } set { mSettings.OperatorPlotColumns = value; } }
        protected override SensorList SensorsForOperator { get { return mSettings.SensorsForOperator; } set { mSettings.SensorsForOperator = value; } }
        protected override SubjectSensorSettingsList SensorSettingsForSubject { get { return mSettings.SensorSettingsForSubject; } set { mSettings.SensorSettingsForSubject = value; } }
        protected override Utilities.YAxisSettings SubjectAxisSettings { get { return mSettings.SubjectAxisSettings; } set { mSettings.SubjectAxisSettings = value; } }

        /// <summary>
        /// Only a whole number from 1 to 100 reaches the settings: 40 is stored, while 0 or 150
        /// leaves TargetContraction as it was.
        /// </summary>
        private void textBoxTargetContraction_Validating(object sender, CancelEventArgs e)
        {
            // Percent of the MVC.
            int value;
            if (ValidateInt(textBoxTargetContraction, 1, 100, e, out value))
                mSettings.TargetContraction = value;
        }

        protected override void AddTaskControls()
        {
            // This runs from the base InitializeComponent, so it may touch only controls, never
            // mSettings. AddTimingRow grows the timing group by one row and shifts the operator
            // plot down to make room.
            this.labelTargetContraction = MakeLabel("labelTargetContraction", "Target contraction (%)", 6, 76);
            this.textBoxTargetContraction = MakeTextBox("textBoxTargetContraction", 150, 73, 90, 3, this.textBoxTargetContraction_Validating);
            AddTimingRow(this.labelTargetContraction, this.textBoxTargetContraction);
            this.Name = "PDaqBarFeedbackTSUI";
        }

        private Label labelTargetContraction;
        private TextBox textBoxTargetContraction;
    }
}
