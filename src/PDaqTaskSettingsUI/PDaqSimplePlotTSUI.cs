/*
 * Edits a Plot and Store task's settings: the run time, the plot column count, which configured
 * sensors the operator sees, and the plot options for each sensor. The constructor fills the
 * controls from the settings before attaching the tick handler. After that, each tick, and each
 * number accepted on Validating, is written into the settings right away. The options button is
 * enabled only while a sensor is selected, and either the button or a double-click opens that
 * sensor's dialog through ShowPlotOptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using UIHelpers;
using PDaqTest.PDaqUI;
using static PDaqTest.PDaqTaskSettingsUI.TSUIHelpers;

namespace PDaqTest.PDaqTaskSettingsUI
{
    /// <summary>
    /// "Task Specific" page of a Plot and Store task: the run time, the sensors plotted for the
    /// operator and the plot columns, and each sensor's plot options through the options dialog
    /// that PlotOptionsBase picks for it. Every control writes straight into the
    /// PDaqSimplePlotTaskSettings (the options into its PerSensorData).
    /// </summary>
    public class PDaqSimplePlotTSUI : UserControl
    {
        private PDaqTestMain mMainTest;
        private PDaqSimplePlotTaskSettings mSettings;

        public PDaqSimplePlotTSUI(PDaqTestMain mainTest, PDaqSimplePlotTaskSettings settings)
        {
            InitializeComponent();
            mMainTest = mainTest;
            mSettings = settings;

            textBoxRunTime.Text = settings.RunTime.ToString();
            textBoxColumns.Text = settings.OperatorPlotColumns.ToString();

            // The handler is attached after the boxes are ticked, so opening the page changes
            // nothing.
            checkedListBoxOperator.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mainTest))
            {
                checkedListBoxOperator.Items.Add(sensor, ContainsSensor(settings.SensorsForOperator, sensor));
            }
            checkedListBoxOperator.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxOperator_ItemCheck);
            // The button starts disabled because the list has no selection yet, and
            // SelectedIndexChanged enables it.
            buttonPlotOptions.Enabled = false;
        }

        private void checkedListBoxOperator_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The list is created on the first tick when the settings had none.
            if (mSettings.SensorsForOperator == null)
                mSettings.SensorsForOperator = new SensorList();
            // ItemCheck fires before the box changes, so the new state exists only in e, which is
            // passed along.
            TickedSensors(checkedListBoxOperator, e, mSettings.SensorsForOperator);
        }

        private void checkedListBoxOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonPlotOptions.Enabled = checkedListBoxOperator.SelectedIndex != -1;
        }

        private void checkedListBoxOperator_DoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, ShowPlotOptions returns at once.
            ShowPlotOptions();
        }

        private void buttonPlotOptions_Click(object sender, EventArgs e)
        {
            ShowPlotOptions();
        }

        /// <summary>
        /// Opens the options dialog for the selected sensor. The dialog edits the sensor's entry
        /// in PerSensorData (keyed by its user-assigned name) in place; the entry is made here if
        /// it is missing.
        /// </summary>
        private void ShowPlotOptions()
        {
            SensorBase sensor = checkedListBoxOperator.SelectedItem as SensorBase;
            if (sensor == null)
                return;

            if (mSettings.PerSensorData == null)
                mSettings.PerSensorData = new SensorSettingsDictionary();
            // Sensors without a name all share the empty key, so their options form one entry.
            string key = sensor.UserAssignedName ?? "";
            PerSensorSettingsDictionary perSensor;
            if (!mSettings.PerSensorData.TryGetValue(key, out perSensor))
            {
                perSensor = new PerSensorSettingsDictionary();
                // The entry is stored before the dialog opens, so it stays, possibly empty, even
                // if the dialog is cancelled.
                mSettings.PerSensorData[key] = perSensor;
            }

            Form dialog = null;
            try
            {
                // The chooser only picks and builds the dialog, and it is disposed straight away
                // while the form it returned lives on.
                using (PlotOptionsBase chooser = new PlotOptionsBase())
                {
                    dialog = ((ISetOptionForm)chooser).GetOptionBox(sensor);
                }
                // A dialog that does not take a sensor is shown without being bound to one.
                ISetSensorInterface setSensor = dialog as ISetSensorInterface;
                if (setSensor != null)
                    setSensor.SetSensor(sensor, perSensor);
            }
            catch (Exception ex)
            {
                // A dialog built before the failure is disposed here, because the using block
                // below is never reached.
                if (dialog != null)
                    dialog.Dispose();
                Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Can't show the plot options for " + sensor.UserAssignedName + ": " + ex.Message);
                return;
            }
            using (dialog)
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                // FindForm gives null while the page is not on a form, and the dialog is then
                // shown without an owner.
                Form owner = this.FindForm();
                if (owner != null)
                    dialog.ShowDialog(owner);
                else
                    dialog.ShowDialog();
            }
        }

        private void textBoxRunTime_Validating(object sender, CancelEventArgs e)
        {
            // Zero is accepted here; the workflow's validation reports it.
            int value;
            // The run time ranges from 0 to 36000 seconds: 600 is stored and 40000 is refused.
            if (ValidateInt(textBoxRunTime, 0, 36000, e, out value))
                mSettings.RunTime = value;
        }

        private void textBoxColumns_Validating(object sender, CancelEventArgs e)
        {
            int value;
            // The column count ranges from 1 to 16, and refused text keeps the stored count.
            if (ValidateInt(textBoxColumns, 1, 16, e, out value))
                mSettings.OperatorPlotColumns = value;
        }

        #region Layout

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Timing
            this.groupBoxTiming = MakeGroup("groupBoxTiming", "Timing", 3, 3, 414, 52, 0);
            this.labelRunTime = MakeLabel("labelRunTime", "Run time (sec)", 6, 22);
            this.textBoxRunTime = MakeTextBox("textBoxRunTime", 130, 19, 80, 1, this.textBoxRunTime_Validating);
            this.groupBoxTiming.Controls.AddRange(new Control[] { this.labelRunTime, this.textBoxRunTime });
            // Operator plot
            this.groupBoxOperator = MakeGroup("groupBoxOperator", "Operator Plot", 3, 61, 414, 206, 1);
            this.labelOperator = MakeLabel("labelOperator", "Sensors to plot", 6, 18);
            this.checkedListBoxOperator = MakeCheckedList("checkedListBoxOperator", 9, 36, 240, 160, 2);
            this.checkedListBoxOperator.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxOperator_SelectedIndexChanged);
            this.checkedListBoxOperator.DoubleClick += new System.EventHandler(this.checkedListBoxOperator_DoubleClick);
            this.buttonPlotOptions = new Button();
            this.buttonPlotOptions.Location = new System.Drawing.Point(258, 36);
            this.buttonPlotOptions.Name = "buttonPlotOptions";
            this.buttonPlotOptions.Size = new System.Drawing.Size(146, 23);
            this.buttonPlotOptions.TabIndex = 3;
            this.buttonPlotOptions.Text = "Plot Options...";
            this.buttonPlotOptions.UseVisualStyleBackColor = true;
            this.buttonPlotOptions.Click += new System.EventHandler(this.buttonPlotOptions_Click);
            this.labelColumns = MakeLabel("labelColumns", "Plot columns", 258, 76);
            this.textBoxColumns = MakeTextBox("textBoxColumns", 258, 94, 80, 4, this.textBoxColumns_Validating);
            this.groupBoxOperator.Controls.AddRange(new Control[] { this.labelOperator, this.checkedListBoxOperator, this.buttonPlotOptions, this.labelColumns, this.textBoxColumns });
            // PDaqSimplePlotTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTiming);
            this.Controls.Add(this.groupBoxOperator);
            this.Name = "PDaqSimplePlotTSUI";
            this.Size = new System.Drawing.Size(420, 272);
            this.ResumeLayout(false);
        }

        #endregion

        private GroupBox groupBoxTiming;
        private Label labelRunTime;
        private TextBox textBoxRunTime;
        private GroupBox groupBoxOperator;
        private Label labelOperator;
        private CheckedListBox checkedListBoxOperator;
        private Button buttonPlotOptions;
        private Label labelColumns;
        private TextBox textBoxColumns;
    }
}
