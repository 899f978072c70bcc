using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using UIHelpers;
using PDaqTest.PDaqUI;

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
            buttonPlotOptions.Enabled = false;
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

        private void checkedListBoxOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonPlotOptions.Enabled = checkedListBoxOperator.SelectedIndex != -1;
        }

        private void checkedListBoxOperator_DoubleClick(object sender, EventArgs e)
        {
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
            string key = sensor.UserAssignedName ?? "";
            PerSensorSettingsDictionary perSensor;
            if (!mSettings.PerSensorData.TryGetValue(key, out perSensor))
            {
                perSensor = new PerSensorSettingsDictionary();
                mSettings.PerSensorData[key] = perSensor;
            }

            Form dialog = null;
            try
            {
                using (PlotOptionsBase chooser = new PlotOptionsBase())
                {
                    dialog = ((ISetOptionForm)chooser).GetOptionBox(sensor);
                }
                ISetSensorInterface setSensor = dialog as ISetSensorInterface;
                if (setSensor != null)
                    setSensor.SetSensor(sensor, perSensor);
            }
            catch (Exception ex)
            {
                if (dialog != null)
                    dialog.Dispose();
                Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Can't show the plot options for " + sensor.UserAssignedName + ": " + ex.Message);
                return;
            }
            using (dialog)
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                Form owner = this.FindForm();
                if (owner != null)
                    dialog.ShowDialog(owner);
                else
                    dialog.ShowDialog();
            }
        }

        // Validating handlers: a value out of range or not a number flashes the box and keeps the
        // focus there; a good one is stored and written back in its plain form.

        private void textBoxRunTime_Validating(object sender, CancelEventArgs e)
        {
            // Zero is accepted here; the workflow's validation reports it.
            int value;
            if (int.TryParse(textBoxRunTime.Text, out value) && value >= 0 && value <= 36000)
            {
                mSettings.RunTime = value;
                textBoxRunTime.Text = value.ToString();
            }
            else
            {
                Sysout.FlashControl(textBoxRunTime);
                e.Cancel = true;
            }
        }

        private void textBoxColumns_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(textBoxColumns.Text, out value) && value >= 1 && value <= 16)
            {
                mSettings.OperatorPlotColumns = value;
                textBoxColumns.Text = value.ToString();
            }
            else
            {
                Sysout.FlashControl(textBoxColumns);
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Layout

        private void InitializeComponent()
        {
            this.groupBoxTiming = new System.Windows.Forms.GroupBox();
            this.labelRunTime = new System.Windows.Forms.Label();
            this.textBoxRunTime = new System.Windows.Forms.TextBox();
            this.groupBoxOperator = new System.Windows.Forms.GroupBox();
            this.labelOperator = new System.Windows.Forms.Label();
            this.checkedListBoxOperator = new System.Windows.Forms.CheckedListBox();
            this.buttonPlotOptions = new System.Windows.Forms.Button();
            this.labelColumns = new System.Windows.Forms.Label();
            this.textBoxColumns = new System.Windows.Forms.TextBox();
            this.groupBoxTiming.SuspendLayout();
            this.groupBoxOperator.SuspendLayout();
            this.SuspendLayout();
            // groupBoxTiming
            this.groupBoxTiming.Controls.Add(this.labelRunTime);
            this.groupBoxTiming.Controls.Add(this.textBoxRunTime);
            this.groupBoxTiming.Location = new System.Drawing.Point(3, 3);
            this.groupBoxTiming.Name = "groupBoxTiming";
            this.groupBoxTiming.Size = new System.Drawing.Size(414, 52);
            this.groupBoxTiming.TabIndex = 0;
            this.groupBoxTiming.TabStop = false;
            this.groupBoxTiming.Text = "Timing";
            // labelRunTime
            this.labelRunTime.AutoSize = true;
            this.labelRunTime.Location = new System.Drawing.Point(6, 22);
            this.labelRunTime.Name = "labelRunTime";
            this.labelRunTime.Text = "Run time (sec)";
            // textBoxRunTime
            this.textBoxRunTime.Location = new System.Drawing.Point(130, 19);
            this.textBoxRunTime.Name = "textBoxRunTime";
            this.textBoxRunTime.Size = new System.Drawing.Size(80, 20);
            this.textBoxRunTime.TabIndex = 1;
            this.textBoxRunTime.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRunTime_Validating);
            // groupBoxOperator
            this.groupBoxOperator.Controls.Add(this.labelOperator);
            this.groupBoxOperator.Controls.Add(this.checkedListBoxOperator);
            this.groupBoxOperator.Controls.Add(this.buttonPlotOptions);
            this.groupBoxOperator.Controls.Add(this.labelColumns);
            this.groupBoxOperator.Controls.Add(this.textBoxColumns);
            this.groupBoxOperator.Location = new System.Drawing.Point(3, 61);
            this.groupBoxOperator.Name = "groupBoxOperator";
            this.groupBoxOperator.Size = new System.Drawing.Size(414, 206);
            this.groupBoxOperator.TabIndex = 1;
            this.groupBoxOperator.TabStop = false;
            this.groupBoxOperator.Text = "Operator Plot";
            // labelOperator
            this.labelOperator.AutoSize = true;
            this.labelOperator.Location = new System.Drawing.Point(6, 18);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.Text = "Sensors to plot";
            // checkedListBoxOperator
            this.checkedListBoxOperator.CheckOnClick = true;
            this.checkedListBoxOperator.DisplayMember = "UserAssignedName";
            this.checkedListBoxOperator.IntegralHeight = false;
            this.checkedListBoxOperator.Location = new System.Drawing.Point(9, 36);
            this.checkedListBoxOperator.Name = "checkedListBoxOperator";
            this.checkedListBoxOperator.Size = new System.Drawing.Size(240, 160);
            this.checkedListBoxOperator.TabIndex = 2;
            this.checkedListBoxOperator.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxOperator_SelectedIndexChanged);
            this.checkedListBoxOperator.DoubleClick += new System.EventHandler(this.checkedListBoxOperator_DoubleClick);
            // buttonPlotOptions
            this.buttonPlotOptions.Location = new System.Drawing.Point(258, 36);
            this.buttonPlotOptions.Name = "buttonPlotOptions";
            this.buttonPlotOptions.Size = new System.Drawing.Size(146, 23);
            this.buttonPlotOptions.TabIndex = 3;
            this.buttonPlotOptions.Text = "Plot Options...";
            this.buttonPlotOptions.UseVisualStyleBackColor = true;
            this.buttonPlotOptions.Click += new System.EventHandler(this.buttonPlotOptions_Click);
            // labelColumns
            this.labelColumns.AutoSize = true;
            this.labelColumns.Location = new System.Drawing.Point(258, 76);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.Text = "Plot columns";
            // textBoxColumns
            this.textBoxColumns.Location = new System.Drawing.Point(258, 94);
            this.textBoxColumns.Name = "textBoxColumns";
            this.textBoxColumns.Size = new System.Drawing.Size(80, 20);
            this.textBoxColumns.TabIndex = 4;
            this.textBoxColumns.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxColumns_Validating);
            // PDaqSimplePlotTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTiming);
            this.Controls.Add(this.groupBoxOperator);
            this.Name = "PDaqSimplePlotTSUI";
            this.Size = new System.Drawing.Size(420, 272);
            this.groupBoxTiming.ResumeLayout(false);
            this.groupBoxTiming.PerformLayout();
            this.groupBoxOperator.ResumeLayout(false);
            this.groupBoxOperator.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components = null;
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
