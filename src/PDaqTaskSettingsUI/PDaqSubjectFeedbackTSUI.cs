/*
 * Lays out and runs the controls shared by two task pages, leaving each derived page to map six
 * abstract properties onto its own settings and to add its own controls. The order is fixed: the
 * constructor builds the layout, which calls AddTaskControls, and only then does the derived
 * constructor store its settings and call LoadSettings, which fills the controls and attaches the
 * change handlers. Subject sensors are kept as SubjectSensorSettings entries that are rebuilt on
 * every tick, with unticked entries parked in a dictionary. Selecting a ticked subject sensor
 * shows a ChooseMVCorRMS editor bound to its entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DF;
using PDaqTest.PDaqUI;
using static PDaqTest.PDaqTaskSettingsUI.TSUIHelpers;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// What the "Task Specific" pages of Bar Feedback and Profile Tracking share: run time and
    /// initial delay; the sensors plotted for the operator and the plot columns; the sensors shown
    /// to the subject, each with its normalisation (ChooseMVCorRMS), and the subject axis.
    /// Every control writes straight into the task's settings, through the properties a derived
    /// page maps to its settings class.
    /// </summary>
    public abstract class PDaqSubjectFeedbackTSUI : UserControl
    {
        private PDaqTestMain mMainTest;
        // Settings of subject sensors that were unticked while this page is open, so that ticking
        // one again brings its normalisation back.
        private Dictionary<SensorBase, SubjectSensorSettings> mUntickedSubjectSettings = new Dictionary<SensorBase, SubjectSensorSettings>();
        /// <summary>
        /// This holds the one normalisation editor on show, or null, and ShowNormalization disposes
        /// it before making the next one.
        /// </summary>
        private ChooseMVCorRMS mNormalizationCtrl;

        protected PDaqSubjectFeedbackTSUI(PDaqTestMain mainTest)
        {
            mMainTest = mainTest;
            // AddTaskControls is called from here, as a virtual call that runs before the derived
            // constructor's body. A derived page's settings are therefore not set yet, and only
            // the layout may be touched.
            InitializeComponent();
        }

        protected abstract int RunTime { get; set; }
        protected abstract int InitialDelaySec { get; set; }
        protected abstract int OperatorPlotColumns { get; set; }
        /// <summary>
        /// The list and axis setters run only to put a new object in place when the settings hold
        /// null, while the number setters run when a box passes validation.
        /// </summary>
        protected abstract SensorList SensorsForOperator { get; set; }
        protected abstract SubjectSensorSettingsList SensorSettingsForSubject { get; set; }
        protected abstract Utilities.YAxisSettings SubjectAxisSettings { get; set; }

        /// <summary>Adds the page's own controls; called while the layout is made.</summary>
        protected abstract void AddTaskControls();

        /// <summary>Puts a third row (label and box, at y 76 and 73) into the timing group.</summary>
        protected void AddTimingRow(Label label, TextBox box)
        {
            // Growing the group by 27 makes room for the row, and the operator plot then gives up
            // the same 27 pixels from its list.
            groupBoxTiming.Controls.AddRange(new Control[] { label, box });
            groupBoxTiming.Height += 27;
            MoveOperatorPlotDown(27);
        }

        /// <summary>Puts a group of the given height under the timing group.</summary>
        protected void AddUnderTiming(GroupBox group)
        {
            // The group's own location is replaced, 6 pixels below the timing group's current
            // bottom, so a timing row added first is taken into account.
            group.Location = new System.Drawing.Point(3, groupBoxTiming.Bottom + 6);
            this.Controls.Add(group);
            MoveOperatorPlotDown(group.Height + 6);
        }

        // The operator plot keeps its bottom; its sensor list gives up the room.
        private void MoveOperatorPlotDown(int dy)
        {
            // With dy 27, the group's top moves down 27 and its height shrinks by 27, so its
            // bottom stays put. The list loses 27 in height, and the column label and box move up
            // 27 inside the group, which leaves them at the same place on the page.
            groupBoxOperator.Top += dy;
            groupBoxOperator.Height -= dy;
            checkedListBoxOperator.Height -= dy;
            labelColumns.Top -= dy;
            textBoxColumns.Top -= dy;
        }

        /// <summary>Shows the settings; a derived page calls it once its settings are set.</summary>
        protected void LoadSettings()
        {
            // Every setting is read through the abstract properties, so the derived page's
            // settings must already be stored.
            textBoxRunTime.Text = RunTime.ToString();
            textBoxInitialDelay.Text = InitialDelaySec.ToString();
            textBoxColumns.Text = OperatorPlotColumns.ToString();

            // The check handlers are attached after the boxes are ticked, so opening the page
            // changes nothing.
            checkedListBoxOperator.Items.Clear();
            checkedListBoxSubject.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mMainTest))
            {
                checkedListBoxOperator.Items.Add(sensor, ContainsSensor(SensorsForOperator, sensor));
                checkedListBoxSubject.Items.Add(sensor, FindSubjectSettings(sensor) != null);
            }
            // Handlers are attached only here, so a second call would attach them again and every
            // change would be handled twice.
            checkedListBoxOperator.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxOperator_ItemCheck);
            checkedListBoxSubject.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxSubject_ItemCheck);

            // An axis object made here for null settings only feeds the display and is not stored;
            // SubjectAxis stores one on the first edit.
            Utilities.YAxisSettings axis = SubjectAxisSettings ?? new Utilities.YAxisSettings();
            checkBoxAutoscale.Checked = axis.Autoscale;
            textBoxYMin.Text = axis.YMin.ToString();
            textBoxYMax.Text = axis.YMax.ToString();
            textBoxYMin.Enabled = !axis.Autoscale;
            textBoxYMax.Enabled = !axis.Autoscale;
            checkBoxAutoscale.CheckedChanged += new EventHandler(this.checkBoxAutoscale_CheckedChanged);

            // Nothing is selected yet, so the panel shows the prompt text.
            ShowNormalization(null, false);
        }

        #region Operator plot

        private void checkedListBoxOperator_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (SensorsForOperator == null)
                SensorsForOperator = new SensorList();
            // ItemCheck fires before the box changes, so TickedSensors is given e to know the new
            // state.
            TickedSensors(checkedListBoxOperator, e, SensorsForOperator);
        }

        #endregion

        #region Subject feedback

        // The settings entry of a subject sensor: the same object first, then the same
        // user-assigned name, then one unticked while this page is open; null when there is none.
        private SubjectSensorSettings FindSubjectSettings(SensorBase sensor)
        {
            if (SensorSettingsForSubject != null)
            {
                foreach (SubjectSensorSettings s in SensorSettingsForSubject)
                    if (s != null && ReferenceEquals(s.Sensor, sensor))
                        return s;
                // The name pass lets an entry whose Sensor is a different object with the same
                // user-assigned name still count as this sensor's entry.
                foreach (SubjectSensorSettings s in SensorSettingsForSubject)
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
                // ItemCheck fires before the changed item's state is updated, so that item's new
                // state comes from e and the others' states come from the list.
                bool isChecked = (i == e.Index) ? e.NewValue == CheckState.Checked : checkedListBoxSubject.GetItemChecked(i);
                SubjectSensorSettings s = FindSubjectSettings(sensor);
                if (isChecked)
                {
                    if (s == null)
                        s = new SubjectSensorSettings();
                    // Rebinding the entry to the list's object lets the reference pass of
                    // FindSubjectSettings find it next time, even when it was first matched by
                    // name.
                    s.Sensor = sensor;
                    ticked.Add(s);
                    mUntickedSubjectSettings.Remove(sensor);
                }
                else if (s != null)
                {
                    // For example, untick A while it has a normalisation and then tick it again:
                    // FindSubjectSettings finds the entry in this dictionary, it rejoins the list
                    // and it leaves the dictionary.
                    mUntickedSubjectSettings[sensor] = s;
                }
            }
            if (SensorSettingsForSubject == null)
                SensorSettingsForSubject = new SubjectSensorSettingsList();
            // The list is cleared and refilled rather than replaced, so the settings keep the same
            // list object.
            SensorSettingsForSubject.Clear();
            SensorSettingsForSubject.AddRange(ticked);

            // Only the selected sensor's editor is on show, so a tick elsewhere needs no refresh,
            // and e.NewValue is used because the box still shows the old state.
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
                // The old editor is removed and disposed first, so at most one sits in the panel.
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
            // The entry comes from the settings list, which the tick handler has already updated,
            // so the editor writes into the entry the task keeps.
            SubjectSensorSettings settings = FindSubjectSettings(sensor);
            if (settings == null)
                return;
            // Without a main test or a task list, the editor gets an empty list and so has no
            // tasks to offer.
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
                // The axis object is created and stored on first use, so an edit always lands in
                // the task's settings.
                if (SubjectAxisSettings == null)
                    SubjectAxisSettings = new Utilities.YAxisSettings();
                return SubjectAxisSettings;
            }
        }

        private void checkBoxAutoscale_CheckedChanged(object sender, EventArgs e)
        {
            // The minimum and maximum boxes stay enabled only while the axis is fixed.
            SubjectAxis.Autoscale = checkBoxAutoscale.Checked;
            textBoxYMin.Enabled = !checkBoxAutoscale.Checked;
            textBoxYMax.Enabled = !checkBoxAutoscale.Checked;
        }

        private void textBoxYMin_Validating(object sender, CancelEventArgs e)
        {
            // A fixed axis needs its minimum below its maximum.
            double value;
            // The minimum is compared against the stored maximum: with YMax 10, a minimum of 12 is
            // refused unless Autoscale is on, in which case any number passes.
            if (ValidateDouble(textBoxYMin, v => SubjectAxis.Autoscale || v < SubjectAxis.YMax, e, out value))
                SubjectAxis.YMin = value;
        }

        private void textBoxYMax_Validating(object sender, CancelEventArgs e)
        {
            double value;
            // This mirrors the minimum check, so with YMin 0 a maximum of 0 or below is refused on
            // a fixed axis.
            if (ValidateDouble(textBoxYMax, v => SubjectAxis.Autoscale || v > SubjectAxis.YMin, e, out value))
                SubjectAxis.YMax = value;
        }

        #endregion

        #region Numbers

        private void textBoxRunTime_Validating(object sender, CancelEventArgs e)
        {
            // Zero is accepted here; the workflow's validation reports it.
            int value;
            if (ValidateInt(textBoxRunTime, 0, 36000, e, out value))
                RunTime = value;
        }

        private void textBoxInitialDelay_Validating(object sender, CancelEventArgs e)
        {
            int value;
            // The delay ranges from 0 to 3600 seconds, and refused text keeps the stored value.
            if (ValidateInt(textBoxInitialDelay, 0, 3600, e, out value))
                InitialDelaySec = value;
        }

        private void textBoxColumns_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (ValidateInt(textBoxColumns, 1, 16, e, out value))
                OperatorPlotColumns = value;
        }

        #endregion

        #region Layout

        /// <summary>
        /// AddTaskControls comes last, so the timing group, the operator plot and its list already
        /// exist for AddTimingRow and AddUnderTiming to move. It also runs inside the suspended
        /// layout, so the derived controls join a single layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Timing
            this.groupBoxTiming = MakeGroup("groupBoxTiming", "Timing", 3, 3, 250, 79, 0);
            this.labelRunTime = MakeLabel("labelRunTime", "Run time (sec)", 6, 22);
            this.textBoxRunTime = MakeTextBox("textBoxRunTime", 150, 19, 90, 1, this.textBoxRunTime_Validating);
            this.labelInitialDelay = MakeLabel("labelInitialDelay", "Initial delay (sec)", 6, 49);
            this.textBoxInitialDelay = MakeTextBox("textBoxInitialDelay", 150, 46, 90, 2, this.textBoxInitialDelay_Validating);
            this.groupBoxTiming.Controls.AddRange(new Control[] { this.labelRunTime, this.textBoxRunTime, this.labelInitialDelay, this.textBoxInitialDelay });
            // Operator plot
            this.groupBoxOperator = MakeGroup("groupBoxOperator", "Operator Plot", 3, 88, 250, 317, 2);
            this.labelOperator = MakeLabel("labelOperator", "Sensors to plot", 6, 18);
            this.checkedListBoxOperator = MakeCheckedList("checkedListBoxOperator", 9, 36, 232, 239, 5);
            this.labelColumns = MakeLabel("labelColumns", "Plot columns", 6, 286);
            this.textBoxColumns = MakeTextBox("textBoxColumns", 150, 283, 90, 6, this.textBoxColumns_Validating);
            this.groupBoxOperator.Controls.AddRange(new Control[] { this.labelOperator, this.checkedListBoxOperator, this.labelColumns, this.textBoxColumns });
            // Subject feedback
            this.groupBoxSubject = MakeGroup("groupBoxSubject", "Subject Feedback", 259, 3, 440, 402, 3);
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
            // PDaqSubjectFeedbackTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTiming);
            this.Controls.Add(this.groupBoxOperator);
            this.Controls.Add(this.groupBoxSubject);
            this.Size = new System.Drawing.Size(702, 408);
            AddTaskControls();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox groupBoxTiming;
        private Label labelRunTime;
        private TextBox textBoxRunTime;
        private Label labelInitialDelay;
        private TextBox textBoxInitialDelay;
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
