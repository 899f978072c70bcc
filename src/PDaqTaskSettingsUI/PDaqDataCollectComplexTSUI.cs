/*
 * Gives a Profile Tracking task the shared subject-feedback page plus a trajectory group, and
 * routes the shared settings into PDaqDataCollectComplexTaskSettings. The trajectory path reaches
 * the settings in two ways: typed into the box and checked on Validating, or picked with the
 * Browse dialog. Both accept a file only when SyntheticWaveformDescriptor.ReadFromFile reads it.
 * On failure, both show the exception message in the status label and flash the box. The base
 * constructor runs AddTaskControls before mSettings is set, and LoadSettings follows once it is
 * set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using static PDaqTest.PDaqTaskSettingsUI.TSUIHelpers;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// "Task Specific" page of a Profile Tracking task: what PDaqSubjectFeedbackTSUI shows, and the
    /// trajectory file the subject follows. Every control writes straight into the
    /// PDaqDataCollectComplexTaskSettings.
    /// </summary>
    public class PDaqDataCollectComplexTSUI : PDaqSubjectFeedbackTSUI
    {
        private PDaqDataCollectComplexTaskSettings mSettings;

        public PDaqDataCollectComplexTSUI(PDaqTestMain mainTest, PDaqDataCollectComplexTaskSettings settings)
            : base(mainTest)
        {
            mSettings = settings;
            LoadSettings();
            // A null file shows as an empty box, and setting Text here does not run the Validating
            // check.
            textBoxTrajectory.Text = settings.TrajectoryFile ?? "";
        }

        protected override int RunTime { get { return mSettings.RunTime; } set { mSettings.RunTime = value; } }
        protected override int InitialDelaySec { get { return mSettings.InitialDelaySec; } set { mSettings.InitialDelaySec = value; } }
        protected override int OperatorPlotColumns { get { return mSettings.OperatorPlotColumns; } set { mSettings.OperatorPlotColumns = value; } }
        protected override SensorList SensorsForOperator { get { return mSettings.SensorsForOperator; } set { mSettings.SensorsForOperator = value; } }
        protected override SubjectSensorSettingsList SensorSettingsForSubject { get { return mSettings.SensorSettingsForSubject; } set { mSettings.SensorSettingsForSubject = value; } }
        protected override Utilities.YAxisSettings SubjectAxisSettings { get { return mSettings.SubjectAxisSettings; } set { mSettings.SubjectAxisSettings = value; } }

        #region Trajectory

        // The check the task's validation makes: the file is one that
        // SyntheticWaveformDescriptor.ReadFromFile reads without an exception.
        private static bool IsTrajectoryFile(string path, out string error)
        {
            try
            {
                // The descriptor that is read is thrown away, since only whether the read throws
                // matters, and the whole file is read again on every check.
                SyntheticWaveformDescriptor.ReadFromFile(path);
                error = null;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception counts as not a trajectory file, so an unreadable file is refused
                // in the same way as a malformed one, and its message is what the user sees.
                error = ex.Message;
                return false;
            }
        }

        private void textBoxTrajectory_Validating(object sender, CancelEventArgs e)
        {
            // Surrounding spaces are dropped, and once the path is accepted the box is rewritten
            // with the trimmed path.
            string path = textBoxTrajectory.Text.Trim();
            // Blank clears the file (the workflow's validation then asks for one). The stored
            // path is accepted again unread, so a file that went missing since does not hold the
            // focus here; the workflow's validation reports it.
            if (path.Length == 0)
            {
                mSettings.TrajectoryFile = null;
                labelTrajectoryStatus.Text = "";
                textBoxTrajectory.Text = "";
                return;
            }
            if (path == mSettings.TrajectoryFile)
                return;
            string error;
            if (IsTrajectoryFile(path, out error))
            {
                mSettings.TrajectoryFile = path;
                labelTrajectoryStatus.Text = "";
                textBoxTrajectory.Text = path;
            }
            else
            {
                labelTrajectoryStatus.Text = "Not a trajectory file: " + error;
                Sysout.FlashControl(textBoxTrajectory);
                // Cancelling keeps the focus in the box until it holds a readable file or is
                // blanked, and the stored path stays as it was.
                e.Cancel = true;
            }
        }

        private void buttonBrowseTrajectory_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Choose the trajectory file";
                dialog.Filter = "Trajectory files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*";
                dialog.CheckFileExists = true;
                if (!string.IsNullOrEmpty(mSettings.TrajectoryFile))
                {
                    try
                    {
                        // The dialog opens in the stored file's folder only when that folder still
                        // exists. A path that the Path methods reject with ArgumentException
                        // leaves both the folder and the file name at the dialog's defaults.
                        string dir = System.IO.Path.GetDirectoryName(mSettings.TrajectoryFile);
                        if (System.IO.Directory.Exists(dir))
                            dialog.InitialDirectory = dir;
                        dialog.FileName = System.IO.Path.GetFileName(mSettings.TrajectoryFile);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                // Cancelling the dialog changes nothing, and the status label keeps whatever it
                // showed.
                if (dialog.ShowDialog(this.FindForm()) != DialogResult.OK)
                    return;
                // A file that can't be read as a trajectory is refused and the stored one kept.
                string error;
                // Unlike the box check, a refused file here neither moves nor holds the focus, and
                // the box keeps its former text.
                if (IsTrajectoryFile(dialog.FileName, out error))
                {
                    mSettings.TrajectoryFile = dialog.FileName;
                    textBoxTrajectory.Text = dialog.FileName;
                    labelTrajectoryStatus.Text = "";
                }
                else
                {
                    labelTrajectoryStatus.Text = "Not a trajectory file: " + error;
                    Sysout.FlashControl(textBoxTrajectory);
                }
            }
        }

        #endregion


        protected override void AddTaskControls()
        {
            // This runs during the base layout, before mSettings exists. AddUnderTiming replaces
            // the group's location with a spot just below the timing group and shrinks the
            // operator plot by the group's height plus 6; for a group 80 high, the sensor list
            // loses 86 pixels.
            this.groupBoxTrajectory = MakeGroup("groupBoxTrajectory", "Trajectory", 3, 88, 250, 80, 1);
            this.textBoxTrajectory = MakeTextBox("textBoxTrajectory", 9, 19, 232, 3, this.textBoxTrajectory_Validating);
            this.buttonBrowseTrajectory = new Button();
            this.buttonBrowseTrajectory.Location = new System.Drawing.Point(9, 45);
            this.buttonBrowseTrajectory.Name = "buttonBrowseTrajectory";
            this.buttonBrowseTrajectory.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseTrajectory.TabIndex = 4;
            this.buttonBrowseTrajectory.Text = "Browse...";
            this.buttonBrowseTrajectory.UseVisualStyleBackColor = true;
            this.buttonBrowseTrajectory.Click += new System.EventHandler(this.buttonBrowseTrajectory_Click);
            this.labelTrajectoryStatus = new Label();
            this.labelTrajectoryStatus.AutoEllipsis = true;
            // AutoEllipsis cuts a long exception message so that it fits the label.
            this.labelTrajectoryStatus.ForeColor = System.Drawing.Color.Firebrick;
            this.labelTrajectoryStatus.Location = new System.Drawing.Point(90, 45);
            this.labelTrajectoryStatus.Name = "labelTrajectoryStatus";
            this.labelTrajectoryStatus.Size = new System.Drawing.Size(154, 30);
            this.groupBoxTrajectory.Controls.AddRange(new Control[] { this.textBoxTrajectory, this.buttonBrowseTrajectory, this.labelTrajectoryStatus });
            AddUnderTiming(this.groupBoxTrajectory);
            this.Name = "PDaqDataCollectComplexTSUI";
        }

        private GroupBox groupBoxTrajectory;
        private TextBox textBoxTrajectory;
        private Button buttonBrowseTrajectory;
        private Label labelTrajectoryStatus;
    }
}
