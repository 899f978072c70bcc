using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;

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
            mSettings = settings;

            // The feedback sensor is one of the configuration's sensors; a stored sensor that is
            // not among them leaves the combo empty (Validate then reports it).
            comboBoxFeedbackSensor.Items.Clear();
            foreach (SensorBase sensor in ConfigSensors(mainTest))
            {
                comboBoxFeedbackSensor.Items.Add(sensor);
            }
            comboBoxFeedbackSensor.SelectedIndex = IndexOfSensor(comboBoxFeedbackSensor.Items, settings.SensorForFeedback);

            // The combo order is the order of PlotStyle: Raw, RMS, Overlaid.
            comboBoxPlotStyle.SelectedIndex = (int)settings.OperatorPlotStyle;
            textBoxRMSwidth.Text = settings.RMSWindowLength.ToString();
            // The combo order is the order of TimeUnit: seconds, points.
            comboBoxWindowUnit.SelectedIndex = (int)settings.RMSWindowTimeUnit;
            EnableRmsControls();
        }

        private static IEnumerable<SensorBase> ConfigSensors(PDaqTestMain mainTest)
        {
            if (mainTest == null || mainTest.TCD == null || mainTest.TCD.PCC == null || mainTest.TCD.PCC.Sensors == null)
                return new SensorBase[0];
            return mainTest.TCD.PCC.Sensors;
        }

        // The same object first; otherwise the sensor with the same user-assigned name.
        private static int IndexOfSensor(System.Collections.IList items, SensorBase sensor)
        {
            if (sensor == null)
                return -1;
            for (int i = 0; i < items.Count; i++)
                if (ReferenceEquals(items[i], sensor))
                    return i;
            for (int i = 0; i < items.Count; i++)
                if (((SensorBase)items[i]).SameUserAssignedNameAs(sensor))
                    return i;
            return -1;
        }

        private void EnableRmsControls()
        {
            // The RMS window only affects the RMS and overlaid plots.
            bool rms = mSettings.OperatorPlotStyle != PDaqSetupMonitoringTaskSettings.PlotStyle.Raw;
            textBoxRMSwidth.Enabled = rms;
            comboBoxWindowUnit.Enabled = rms;
        }

        private void comboBoxFeedbackSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSettings.SensorForFeedback = (SensorBase)comboBoxFeedbackSensor.SelectedItem;
        }

        private void comboBoxPlotStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxPlotStyle.SelectedIndex < 0)
                return;
            mSettings.OperatorPlotStyle = (PDaqSetupMonitoringTaskSettings.PlotStyle)comboBoxPlotStyle.SelectedIndex;
            EnableRmsControls();
        }

        private void textBoxRMSwidth_Validating(object sender, CancelEventArgs e)
        {
            // A number > 0; anything else flashes the box and keeps the focus there.
            double width;
            if (double.TryParse(textBoxRMSwidth.Text, out width) && width > 0)
            {
                mSettings.RMSWindowLength = width;
                textBoxRMSwidth.Text = width.ToString();
            }
            else
            {
                Sysout.FlashControl(textBoxRMSwidth);
                e.Cancel = true;
            }
        }

        private void comboBoxWindowUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxWindowUnit.SelectedIndex < 0)
                return;
            mSettings.RMSWindowTimeUnit = (PDaqTaskSettings.TimeUnit)comboBoxWindowUnit.SelectedIndex;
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
            this.groupBoxFeedback = new System.Windows.Forms.GroupBox();
            this.labelFeedbackSensor = new System.Windows.Forms.Label();
            this.comboBoxFeedbackSensor = new System.Windows.Forms.ComboBox();
            this.groupBoxPlot = new System.Windows.Forms.GroupBox();
            this.labelPlotStyle = new System.Windows.Forms.Label();
            this.comboBoxPlotStyle = new System.Windows.Forms.ComboBox();
            this.labelWindow = new System.Windows.Forms.Label();
            this.textBoxRMSwidth = new System.Windows.Forms.TextBox();
            this.labelWindowUnit = new System.Windows.Forms.Label();
            this.comboBoxWindowUnit = new System.Windows.Forms.ComboBox();
            this.groupBoxFeedback.SuspendLayout();
            this.groupBoxPlot.SuspendLayout();
            this.SuspendLayout();
            // groupBoxFeedback
            this.groupBoxFeedback.Controls.Add(this.labelFeedbackSensor);
            this.groupBoxFeedback.Controls.Add(this.comboBoxFeedbackSensor);
            this.groupBoxFeedback.Location = new System.Drawing.Point(3, 3);
            this.groupBoxFeedback.Name = "groupBoxFeedback";
            this.groupBoxFeedback.Size = new System.Drawing.Size(354, 55);
            this.groupBoxFeedback.TabIndex = 0;
            this.groupBoxFeedback.TabStop = false;
            this.groupBoxFeedback.Text = "Feedback";
            // labelFeedbackSensor
            this.labelFeedbackSensor.AutoSize = true;
            this.labelFeedbackSensor.Location = new System.Drawing.Point(6, 22);
            this.labelFeedbackSensor.Name = "labelFeedbackSensor";
            this.labelFeedbackSensor.Text = "Feedback sensor";
            // comboBoxFeedbackSensor
            this.comboBoxFeedbackSensor.DisplayMember = "UserAssignedName";
            this.comboBoxFeedbackSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFeedbackSensor.Location = new System.Drawing.Point(130, 19);
            this.comboBoxFeedbackSensor.Name = "comboBoxFeedbackSensor";
            this.comboBoxFeedbackSensor.Size = new System.Drawing.Size(214, 21);
            this.comboBoxFeedbackSensor.TabIndex = 1;
            this.comboBoxFeedbackSensor.SelectedIndexChanged += new System.EventHandler(this.comboBoxFeedbackSensor_SelectedIndexChanged);
            // groupBoxPlot
            this.groupBoxPlot.Controls.Add(this.labelPlotStyle);
            this.groupBoxPlot.Controls.Add(this.comboBoxPlotStyle);
            this.groupBoxPlot.Controls.Add(this.labelWindow);
            this.groupBoxPlot.Controls.Add(this.textBoxRMSwidth);
            this.groupBoxPlot.Controls.Add(this.labelWindowUnit);
            this.groupBoxPlot.Controls.Add(this.comboBoxWindowUnit);
            this.groupBoxPlot.Location = new System.Drawing.Point(3, 64);
            this.groupBoxPlot.Name = "groupBoxPlot";
            this.groupBoxPlot.Size = new System.Drawing.Size(354, 106);
            this.groupBoxPlot.TabIndex = 1;
            this.groupBoxPlot.TabStop = false;
            this.groupBoxPlot.Text = "Operator Plot";
            // labelPlotStyle
            this.labelPlotStyle.AutoSize = true;
            this.labelPlotStyle.Location = new System.Drawing.Point(6, 22);
            this.labelPlotStyle.Name = "labelPlotStyle";
            this.labelPlotStyle.Text = "Plot style";
            // comboBoxPlotStyle
            this.comboBoxPlotStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlotStyle.Items.AddRange(new object[] {
            "Raw",
            "RMS",
            "Overlaid"});
            this.comboBoxPlotStyle.Location = new System.Drawing.Point(130, 19);
            this.comboBoxPlotStyle.Name = "comboBoxPlotStyle";
            this.comboBoxPlotStyle.Size = new System.Drawing.Size(214, 21);
            this.comboBoxPlotStyle.TabIndex = 2;
            this.comboBoxPlotStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlotStyle_SelectedIndexChanged);
            // labelWindow
            this.labelWindow.AutoSize = true;
            this.labelWindow.Location = new System.Drawing.Point(6, 49);
            this.labelWindow.Name = "labelWindow";
            this.labelWindow.Text = "RMS Window";
            // textBoxRMSwidth
            this.textBoxRMSwidth.Location = new System.Drawing.Point(130, 46);
            this.textBoxRMSwidth.Name = "textBoxRMSwidth";
            this.textBoxRMSwidth.Size = new System.Drawing.Size(214, 20);
            this.textBoxRMSwidth.TabIndex = 3;
            this.textBoxRMSwidth.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRMSwidth_Validating);
            // labelWindowUnit
            this.labelWindowUnit.AutoSize = true;
            this.labelWindowUnit.Location = new System.Drawing.Point(6, 76);
            this.labelWindowUnit.Name = "labelWindowUnit";
            this.labelWindowUnit.Text = "RMS Window Unit";
            // comboBoxWindowUnit
            this.comboBoxWindowUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowUnit.Items.AddRange(new object[] {
            "seconds",
            "points"});
            this.comboBoxWindowUnit.Location = new System.Drawing.Point(130, 73);
            this.comboBoxWindowUnit.Name = "comboBoxWindowUnit";
            this.comboBoxWindowUnit.Size = new System.Drawing.Size(214, 21);
            this.comboBoxWindowUnit.TabIndex = 4;
            this.comboBoxWindowUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowUnit_SelectedIndexChanged);
            // PDaqSetupMonitoringTSUI
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxFeedback);
            this.Controls.Add(this.groupBoxPlot);
            this.Name = "PDaqSetupMonitoringTSUI";
            this.Size = new System.Drawing.Size(360, 175);
            this.groupBoxFeedback.ResumeLayout(false);
            this.groupBoxFeedback.PerformLayout();
            this.groupBoxPlot.ResumeLayout(false);
            this.groupBoxPlot.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components = null;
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
