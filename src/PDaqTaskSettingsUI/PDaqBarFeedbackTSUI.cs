using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using PDaqTest.PDaqUI;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// "Task Specific" page of a Bar Feedback task: run time, initial delay and target
    /// contraction; the sensors plotted for the operator and the plot columns; the sensors shown to
    /// the subject, each with its normalisation (ChooseMVCorRMS), and the subject axis.
    /// Every control writes straight into the PDaqBarFeedbackTaskSettings.
    /// </summary>
    public class PDaqBarFeedbackTSUI : UserControl
    {
        private PDaqTestMain mMainTest;
        private PDaqBarFeedbackTaskSettings mSettings;
        // Settings of subject sensors that were unticked while this page is open, so that ticking
        // one again brings its normalisation back.
        private Dictionary<SensorBase, SubjectSensorSettings> mUntickedSubjectSettings = new Dictionary<SensorBase, SubjectSensorSettings>();
        private ChooseMVCorRMS mNormalizationCtrl;

        public PDaqBarFeedbackTSUI(PDaqTestMain mainTest, PDaqBarFeedbackTaskSettings settings)
        {
            InitializeComponent();
            mMainTest = mainTest;
            mSettings = settings;

            textBoxRunTime.Text = settings.RunTime.ToString();
            textBoxInitialDelay.Text = settings.InitialDelaySec.ToString();
            textBoxTargetContraction.Text = settings.TargetContraction.ToString();
            textBoxColumns.Text = settings.OperatorPlotColumns.ToString();

            // The check handlers are attached after the boxes are ticked, so opening the page
            // changes nothing.
            checkedListBoxOperator.Items.Clear();
            checkedListBoxSubject.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mainTest))
            {
                checkedListBoxOperator.Items.Add(sensor, ContainsSensor(settings.SensorsForOperator, sensor));
                checkedListBoxSubject.Items.Add(sensor, FindSubjectSettings(sensor) != null);
            }
            checkedListBoxOperator.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxOperator_ItemCheck);
            checkedListBoxSubject.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxSubject_ItemCheck);

            Utilities.YAxisSettings axis = settings.SubjectAxisSettings ?? new Utilities.YAxisSettings();
            checkBoxAutoscale.Checked = axis.Autoscale;
            textBoxYMin.Text = axis.YMin.ToString();
            textBoxYMax.Text = axis.YMax.ToString();
            textBoxYMin.Enabled = !axis.Autoscale;
            textBoxYMax.Enabled = !axis.Autoscale;
            checkBoxAutoscale.CheckedChanged += new EventHandler(this.checkBoxAutoscale_CheckedChanged);

            ShowNormalization(null, false);
        }

        private static IEnumerable<SensorBase> ConfigSensors(PDaqTestMain mainTest)
        {
            if (mainTest == null || mainTest.TCD == null || mainTest.TCD.PCC == null || mainTest.TCD.PCC.Sensors == null)
                return new SensorBase[0];
            return mainTest.TCD.PCC.Sensors;
        }

        // The same object, or a sensor with the same user-assigned name.
        private static bool ContainsSensor(IEnumerable<SensorBase> list, SensorBase sensor)
        {
            if (list == null)
                return false;
            foreach (SensorBase s in list)
                if (ReferenceEquals(s, sensor))
                    return true;
            foreach (SensorBase s in list)
                if (s != null && s.SameUserAssignedNameAs(sensor))
                    return true;
            return false;
        }

        #region Operator plot

        private void checkedListBoxOperator_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the box changes, so the new state of e.Index is taken from
            // the event. The list is rebuilt in the configuration's order.
            if (mSettings.SensorsForOperator == null)
                mSettings.SensorsForOperator = new SensorList();
            mSettings.SensorsForOperator.Clear();
            for (int i = 0; i < checkedListBoxOperator.Items.Count; i++)
            {
                bool isChecked = (i == e.Index) ? e.NewValue == CheckState.Checked : checkedListBoxOperator.GetItemChecked(i);
                if (isChecked)
                    mSettings.SensorsForOperator.Add((SensorBase)checkedListBoxOperator.Items[i]);
            }
        }

        #endregion

        #region Subject feedback

        // The settings entry of a subject sensor: the same object first, then the same
        // user-assigned name, then one unticked while this page is open; null when there is none.
        private SubjectSensorSettings FindSubjectSettings(SensorBase sensor)
        {
            if (mSettings.SensorSettingsForSubject != null)
            {
                foreach (SubjectSensorSettings s in mSettings.SensorSettingsForSubject)
                    if (s != null && ReferenceEquals(s.Sensor, sensor))
                        return s;
                foreach (SubjectSensorSettings s in mSettings.SensorSettingsForSubject)
                    if (s != null && s.Sensor != null && s.Sensor.SameUserAssignedNameAs(sensor))
                        return s;
            }
            SubjectSensorSettings unticked;
            if (mUntickedSubjectSettings.TryGetValue(sensor, out unticked))
                return unticked;
            return null;
        }

        private void checkedListBoxSubject_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Rebuilt in the configuration's order; a newly ticked sensor starts without
            // normalisation.
            List<SubjectSensorSettings> ticked = new List<SubjectSensorSettings>();
            for (int i = 0; i < checkedListBoxSubject.Items.Count; i++)
            {
                SensorBase sensor = (SensorBase)checkedListBoxSubject.Items[i];
                bool isChecked = (i == e.Index) ? e.NewValue == CheckState.Checked : checkedListBoxSubject.GetItemChecked(i);
                SubjectSensorSettings s = FindSubjectSettings(sensor);
                if (isChecked)
                {
                    if (s == null)
                        s = new SubjectSensorSettings();
                    s.Sensor = sensor;
                    ticked.Add(s);
                    mUntickedSubjectSettings.Remove(sensor);
                }
                else if (s != null)
                {
                    mUntickedSubjectSettings[sensor] = s;
                }
            }
            if (mSettings.SensorSettingsForSubject == null)
                mSettings.SensorSettingsForSubject = new SubjectSensorSettingsList();
            mSettings.SensorSettingsForSubject.Clear();
            mSettings.SensorSettingsForSubject.AddRange(ticked);

            if (e.Index == checkedListBoxSubject.SelectedIndex)
                ShowNormalization((SensorBase)checkedListBoxSubject.Items[e.Index], e.NewValue == CheckState.Checked);
        }

        private void checkedListBoxSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = checkedListBoxSubject.SelectedIndex;
            if (index == -1)
                ShowNormalization(null, false);
            else
                ShowNormalization((SensorBase)checkedListBoxSubject.Items[index], checkedListBoxSubject.GetItemChecked(index));
        }

        /// <summary>
        /// Shows the normalisation editor of the selected subject sensor. ChooseMVCorRMS writes
        /// into its SubjectSensorSettings and offers the workflow's MVC tasks whose feedback sensor
        /// has the same name.
        /// </summary>
        private void ShowNormalization(SensorBase sensor, bool shownToSubject)
        {
            if (mNormalizationCtrl != null)
            {
                panelNormalization.Controls.Remove(mNormalizationCtrl);
                mNormalizationCtrl.Dispose();
                mNormalizationCtrl = null;
            }
            if (sensor == null)
            {
                labelNormalization.Text = "Select a subject sensor to set its normalisation.";
                return;
            }
            if (!shownToSubject)
            {
                labelNormalization.Text = sensor.UserAssignedName + " is not shown to the subject.";
                return;
            }
            SubjectSensorSettings settings = FindSubjectSettings(sensor);
            if (settings == null)
                return;
            PDaqTaskSettingsList tasks = (mMainTest != null && mMainTest.TCD != null && mMainTest.TCD.PDaqTasks != null)
                ? mMainTest.TCD.PDaqTasks : new PDaqTaskSettingsList();
            labelNormalization.Text = "Normalisation of " + sensor.UserAssignedName;
            mNormalizationCtrl = new ChooseMVCorRMS(settings, tasks);
            mNormalizationCtrl.Location = new System.Drawing.Point(0, 0);
            panelNormalization.Controls.Add(mNormalizationCtrl);
        }

        private Utilities.YAxisSettings SubjectAxis
        {
            get
            {
                if (mSettings.SubjectAxisSettings == null)
                    mSettings.SubjectAxisSettings = new Utilities.YAxisSettings();
                return mSettings.SubjectAxisSettings;
            }
        }

        private void checkBoxAutoscale_CheckedChanged(object sender, EventArgs e)
        {
            SubjectAxis.Autoscale = checkBoxAutoscale.Checked;
            textBoxYMin.Enabled = !checkBoxAutoscale.Checked;
            textBoxYMax.Enabled = !checkBoxAutoscale.Checked;
        }

        private void textBoxYMin_Validating(object sender, CancelEventArgs e)
        {
            // A fixed axis needs its minimum below its maximum.
            double value;
            if (double.TryParse(textBoxYMin.Text, out value) && (SubjectAxis.Autoscale || value < SubjectAxis.YMax))
            {
                SubjectAxis.YMin = value;
                textBoxYMin.Text = value.ToString();
            }
            else
            {
                Sysout.FlashControl(textBoxYMin);
                e.Cancel = true;
            }
        }

        private void textBoxYMax_Validating(object sender, CancelEventArgs e)
        {
            double value;
            if (double.TryParse(textBoxYMax.Text, out value) && (SubjectAxis.Autoscale || value > SubjectAxis.YMin))
            {
                SubjectAxis.YMax = value;
                textBoxYMax.Text = value.ToString();
            }
            else
            {
                Sysout.FlashControl(textBoxYMax);
                e.Cancel = true;
            }
        }

        #endregion

        #region Numbers

        // Validating handlers: a value out of range or not a number flashes the box and keeps the
        // focus there; a good one is stored and written back in its plain form.

        private static bool ValidateInt(TextBox box, int min, int max, CancelEventArgs e, out int value)
        {
            if (int.TryParse(box.Text, out value) && value >= min && value <= max)
            {
                box.Text = value.ToString();
                return true;
            }
            Sysout.FlashControl(box);
            e.Cancel = true;
            return false;
        }

        private void textBoxRunTime_Validating(object sender, CancelEventArgs e)
        {
            // Zero is accepted here; the workflow's validation reports it.
            int value;
            if (ValidateInt(textBoxRunTime, 0, 36000, e, out value))
                mSettings.RunTime = value;
        }

        private void textBoxInitialDelay_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (ValidateInt(textBoxInitialDelay, 0, 3600, e, out value))
                mSettings.InitialDelaySec = value;
        }

        private void textBoxTargetContraction_Validating(object sender, CancelEventArgs e)
        {
            // Percent of the MVC.
            int value;
            if (ValidateInt(textBoxTargetContraction, 1, 100, e, out value))
                mSettings.TargetContraction = value;
        }

        private void textBoxColumns_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (ValidateInt(textBoxColumns, 1, 16, e, out value))
                mSettings.OperatorPlotColumns = value;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Layout

        private static Label MakeLabel(string name, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Text = text;
            return label;
        }

        private static TextBox MakeTextBox(string name, int x, int y, int width, int tabIndex, CancelEventHandler validating)
        {
            TextBox box = new TextBox();
            box.Location = new System.Drawing.Point(x, y);
            box.Name = name;
            box.Size = new System.Drawing.Size(width, 20);
            box.TabIndex = tabIndex;
            box.Validating += validating;
            return box;
        }

        private static GroupBox MakeGroup(string name, string text, int x, int y, int width, int height, int tabIndex)
        {
            GroupBox box = new GroupBox();
            box.Location = new System.Drawing.Point(x, y);
            box.Name = name;
            box.Size = new System.Drawing.Size(width, height);
            box.TabIndex = tabIndex;
            box.TabStop = false;
            box.Text = text;
            return box;
        }

        private static CheckedListBox MakeCheckedList(string name, int x, int y, int width, int height, int tabIndex)
        {
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            list.DisplayMember = "UserAssignedName";
            list.IntegralHeight = false;
            list.Location = new System.Drawing.Point(x, y);
            list.Name = name;
            list.Size = new System.Drawing.Size(width, height);
            list.TabIndex = tabIndex;
            return list;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Timing
            this.groupBoxTiming = MakeGroup("groupBoxTiming", "Timing", 3, 3, 250, 106, 0);
            this.labelRunTime = MakeLabel("labelRunTime", "Run time (sec)", 6, 22);
            this.textBoxRunTime = MakeTextBox("textBoxRunTime", 150, 19, 90, 1, this.textBoxRunTime_Validating);
            this.labelInitialDelay = MakeLabel("labelInitialDelay", "Initial delay (sec)", 6, 49);
            this.textBoxInitialDelay = MakeTextBox("textBoxInitialDelay", 150, 46, 90, 2, this.textBoxInitialDelay_Validating);
            this.labelTargetContraction = MakeLabel("labelTargetContraction", "Target contraction (%)", 6, 76);
            this.textBoxTargetContraction = MakeTextBox("textBoxTargetContraction", 150, 73, 90, 3, this.textBoxTargetContraction_Validating);
            this.groupBoxTiming.Controls.AddRange(new Control[] { this.labelRunTime, this.textBoxRunTime, this.labelInitialDelay, this.textBoxInitialDelay, this.labelTargetContraction, this.textBoxTargetContraction });
            // Operator plot
            this.groupBoxOperator = MakeGroup("groupBoxOperator", "Operator Plot", 3, 115, 250, 290, 1);
            this.labelOperator = MakeLabel("labelOperator", "Sensors to plot", 6, 18);
            this.checkedListBoxOperator = MakeCheckedList("checkedListBoxOperator", 9, 36, 232, 212, 4);
            this.labelColumns = MakeLabel("labelColumns", "Plot columns", 6, 259);
            this.textBoxColumns = MakeTextBox("textBoxColumns", 150, 256, 90, 5, this.textBoxColumns_Validating);
            this.groupBoxOperator.Controls.AddRange(new Control[] { this.labelOperator, this.checkedListBoxOperator, this.labelColumns, this.textBoxColumns });
            // Subject feedback
            this.groupBoxSubject = MakeGroup("groupBoxSubject", "Subject Feedback", 259, 3, 440, 402, 2);
            this.labelSubject = MakeLabel("labelSubject", "Sensors shown to the subject", 6, 18);
            this.checkedListBoxSubject = MakeCheckedList("checkedListBoxSubject", 9, 36, 200, 170, 6);
            this.checkedListBoxSubject.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxSubject_SelectedIndexChanged);
            this.groupBoxAxis = MakeGroup("groupBoxAxis", "Subject Axis", 218, 30, 214, 106, 7);
            this.checkBoxAutoscale = new CheckBox();
            this.checkBoxAutoscale.AutoSize = true;
            this.checkBoxAutoscale.Location = new System.Drawing.Point(9, 20);
            this.checkBoxAutoscale.Name = "checkBoxAutoscale";
            this.checkBoxAutoscale.TabIndex = 8;
            this.checkBoxAutoscale.Text = "Autoscale";
            this.checkBoxAutoscale.UseVisualStyleBackColor = true;
            this.labelYMin = MakeLabel("labelYMin", "Minimum", 6, 49);
            this.textBoxYMin = MakeTextBox("textBoxYMin", 90, 46, 110, 9, this.textBoxYMin_Validating);
            this.labelYMax = MakeLabel("labelYMax", "Maximum", 6, 76);
            this.textBoxYMax = MakeTextBox("textBoxYMax", 90, 73, 110, 10, this.textBoxYMax_Validating);
            this.groupBoxAxis.Controls.AddRange(new Control[] { this.checkBoxAutoscale, this.labelYMin, this.textBoxYMin, this.labelYMax, this.textBoxYMax });
            this.labelNormalization = MakeLabel("labelNormalization", "", 6, 222);
            this.panelNormalization = new Panel();
            this.panelNormalization.Location = new System.Drawing.Point(9, 240);
            this.panelNormalization.Name = "panelNormalization";
            this.panelNormalization.Size = new System.Drawing.Size(425, 155);
            this.panelNormalization.TabIndex = 11;
            this.groupBoxSubject.Controls.AddRange(new Control[] { this.labelSubject, this.checkedListBoxSubject, this.groupBoxAxis, this.labelNormalization, this.panelNormalization });
            // PDaqBarFeedbackTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTiming);
            this.Controls.Add(this.groupBoxOperator);
            this.Controls.Add(this.groupBoxSubject);
            this.Name = "PDaqBarFeedbackTSUI";
            this.Size = new System.Drawing.Size(702, 408);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private GroupBox groupBoxTiming;
        private Label labelRunTime;
        private TextBox textBoxRunTime;
        private Label labelInitialDelay;
        private TextBox textBoxInitialDelay;
        private Label labelTargetContraction;
        private TextBox textBoxTargetContraction;
        private GroupBox groupBoxOperator;
        private Label labelOperator;
        private CheckedListBox checkedListBoxOperator;
        private Label labelColumns;
        private TextBox textBoxColumns;
        private GroupBox groupBoxSubject;
        private Label labelSubject;
        private CheckedListBox checkedListBoxSubject;
        private GroupBox groupBoxAxis;
        private CheckBox checkBoxAutoscale;
        private Label labelYMin;
        private TextBox textBoxYMin;
        private Label labelYMax;
        private TextBox textBoxYMax;
        private Label labelNormalization;
        private Panel panelNormalization;
    }
}
