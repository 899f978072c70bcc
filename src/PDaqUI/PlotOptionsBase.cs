/*
 * Picks the plot-options dialog for a sensor by testing its type in a fixed order, returning a new
 * form on each call; the base form itself only sets up its component container and title.
 */
using System.Windows.Forms;
using System.ComponentModel;
using UIHelpers;
using DF;
using Base;

namespace PDaqTest.PDaqUI {
    public class PlotOptionsBase : Form, ISetOptionForm {
        private SensorBase m_Sensor;

        /// <summary>
        /// The first matching test wins, so a SensorTrigno with IsBtGenSensor set gets the type-14
        /// dialog before later checks run. A null sensor fails every `is` test and falls through to
        /// PlotOptionsDialog.
        /// </summary>
        Form ISetOptionForm.GetOptionBox(SensorBase sensor) {

            if ((sensor is SensorTrigno) && ((SensorTrigno)sensor).IsBtGenSensor) {
                return new PlotOptionsDialogType14();
            } else if (sensor is SensorTrignoIMU) {
                return new PlotOptionsDialogImu();
            } else if (sensor is SensorTrignoDefault ||
                    (sensor is SensorTrignoMiniHead) ||
                    (sensor is SensorTrignoEKG) ||
                    (sensor is SensorTrignoSnapLead) ||
                    (sensor is SensorTrignoSpringContact)) {
                return new PlotOptionsHybrid();
            } else {
                return new PlotOptionsDialog();
            }
        }

        private PerSensorSettingsDictionary m_settingsmap;

        private IContainer components;

        public PlotOptionsBase() {
            InitializeComponent();
        }

        /// <summary>
        /// Components are released only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "PlotOptionsBase";
        }
    }
}
