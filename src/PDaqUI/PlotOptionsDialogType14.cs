/*
 * Lets the user choose, for one sensor, which channel groups (EMG, Acc, Gyro, Orientation) to plot
 * and whether to use RMS overlay and audio playback, keeping the choices in a per-sensor settings
 * map under string keys. SetSensor must run first. It stores the sensor and map, seeds any missing
 * key from the checkbox states, and calls UpdateCheckboxes, which copies the map into the boxes
 * and hides plot boxes whose channel type has no active channel. Each checkbox handler writes box
 * states into the map and calls UpdateCheckboxes again. The three preset buttons set the four plot
 * boxes in one batch with handlers detached, then write only the four plot keys. Any handler
 * running before SetSensor would hit a null map.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Base;
using DF;
using DF.Trigno;
using UIHelpers;

namespace PDaqTest.PDaqUI
{
    public partial class PlotOptionsDialogType14 : PlotOptionsBase, ISetSensorInterface
    {  
        /// <summary>
        /// Sensor whose Chans list decides which plot boxes are visible; set only by SetSensor.
        /// </summary>
        private SensorBase m_Sensor;
        /// <summary>
        /// Settings map received by SetSensor; every read and write in this class goes through its
        /// six keys: AudioOutput, RmsOverlay, EmgOnly, AccOnly, GyOnly and MagOnly.
        /// </summary>
        private PerSensorSettingsDictionary m_settingsmap;

        public PlotOptionsDialogType14()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keys already in the map keep their values, so earlier choices are restored. Only absent
        /// keys take the current box state, which on a fresh dialog is true for the four plot boxes
        /// and false for RMS overlay and audio playback.
        /// </summary>
        void ISetSensorInterface.SetSensor(SensorBase sensor, PerSensorSettingsDictionary settingsmap)
        {
            m_Sensor = sensor;
            m_settingsmap = settingsmap;
            if (!m_settingsmap.ContainsKey("AudioOutput"))
            {
                m_settingsmap.Add("AudioOutput", checkBoxAudioPlayback.Checked);
            }
            if (!m_settingsmap.ContainsKey("RmsOverlay"))
            {
                m_settingsmap.Add("RmsOverlay", checkBoxRMSoverlay.Checked);
            }
            if (!m_settingsmap.ContainsKey("EmgOnly")) { m_settingsmap.Add("EmgOnly", checkBoxEmgOnly.Checked); }
            if (!m_settingsmap.ContainsKey("AccOnly")) { m_settingsmap.Add("AccOnly", checkBoxAccOnly.Checked); }
            if (!m_settingsmap.ContainsKey("GyOnly")) { m_settingsmap.Add("GyOnly", checkBoxGyroOnly.Checked); }
            if (!m_settingsmap.ContainsKey("MagOnly")) { m_settingsmap.Add("MagOnly", checkBoxMagOnly.Checked); }
            // The cast requires the sensor to also implement IEMGSnapIn; any other sensor throws
            // InvalidCastException here, after the map has already been seeded.
            pictureBox1.Image = ((IEMGSnapIn)sensor).Description.Icon;
            labelSensor.Text = sensor.UserAssignedName;
            // Runs last so the boxes and their visibility reflect the map, including values that
            // were stored before this call.
            UpdateCheckboxes();
        }

        /// <summary>
        /// Pushes the map into the six boxes, then sets each plot box's visibility from the
        /// sensor's active channels. Stored values must be bool, because the unboxing casts throw
        /// otherwise.
        /// </summary>
        private void UpdateCheckboxes()
        {
            // Handlers are detached first because assigning Checked raises CheckedChanged, and
            // every handler writes the map and calls this method again. Without this, loading
            // audio playback would fire change_checkbox, copy the boxes not yet loaded back over
            // the map, and recurse.
            checkBoxEmgOnly.CheckedChanged -= new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged -= new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged -= new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged -= new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged -= new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged -= new EventHandler(change_checkbox);

            checkBoxAudioPlayback.Checked = (bool)m_settingsmap["AudioOutput"];
            checkBoxRMSoverlay.Checked = (bool)m_settingsmap["RmsOverlay"];
            checkBoxEmgOnly.Checked = (bool)m_settingsmap["EmgOnly"];
            checkBoxAccOnly.Checked = (bool)m_settingsmap["AccOnly"];
            checkBoxGyroOnly.Checked = (bool)m_settingsmap["GyOnly"];
            checkBoxMagOnly.Checked = (bool)m_settingsmap["MagOnly"];

            // Reattached before the visibility checks, since changing Visible does not raise
            // CheckedChanged.
            checkBoxEmgOnly.CheckedChanged += new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged += new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged += new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged += new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged += new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged += new EventHandler(change_checkbox);

            // The EMG box stays visible when the sensor has at least one active EMG or
            // EVRELIX_EMG channel, and is hidden only when it has neither.
            if (m_Sensor.Chans.Where(x => x.Type == ChannelTypes.EMG).Where(x => x.Active).Count() <= 0)
            {
                if (m_Sensor.Chans.Where(x => x.Type == ChannelTypes.EVRELIX_EMG).Where(x => x.Active).Count() <= 0)
                {
                    checkBoxEmgOnly.Visible = false;
                }
                else { checkBoxEmgOnly.Visible = true; }
            }
            else { checkBoxEmgOnly.Visible = true; }

            // Acc, Gyro and Orientation follow one rule each: the box is hidden when no channel of
            // that type is active. Hiding a box leaves its Checked value and map entry unchanged.
            if (m_Sensor.Chans.Where(x => x.Type == ChannelTypes.ACC).Where(x => x.Active).Count() <= 0)
            {
                checkBoxAccOnly.Visible = false;
            }
            else { checkBoxAccOnly.Visible = true; }
            if (m_Sensor.Chans.Where(x => x.Type == ChannelTypes.GYRO).Where(x => x.Active).Count() <= 0)
            {
                checkBoxGyroOnly.Visible = false;
            }
            else { checkBoxGyroOnly.Visible = true; }
            // The early return in the hidden case only skips the final line; both branches end the
            // method.
            if (m_Sensor.Chans.Where(x => x.Type == ChannelTypes.MAG).Where(x => x.Active).Count() <= 0)
            {
                checkBoxMagOnly.Visible = false;
                return;
            }
            checkBoxMagOnly.Visible = true;
        }

        /// <summary>
        /// Shared handler for RMS overlay and audio playback. It writes all six keys, not just the
        /// changed one, then calls UpdateCheckboxes, which reloads the same values and refreshes
        /// visibility.
        /// </summary>
        void change_checkbox(object sender, EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            m_settingsmap["RmsOverlay"] = checkBoxRMSoverlay.Checked;
            m_settingsmap["AudioOutput"] = checkBoxAudioPlayback.Checked;
            UpdateCheckboxes();
        }

        private void linkLabelDx_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.microsoft.com/en-us/download/details.aspx?id=35");
        }

        /// <summary>
        /// Audio playback stays enabled only while the EMG box is checked. For example, unchecking
        /// EMG greys out audio playback but leaves its checked state and AudioOutput entry as they
        /// were. Only this handler changes that Enabled state, so UpdateCheckboxes and the preset
        /// buttons leave it alone.
        /// </summary>
        private void checkBoxEmgOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEmgOnly.Checked)
            {
                checkBoxAudioPlayback.Enabled = true;
            }

            if (!checkBoxEmgOnly.Checked)
            {
                checkBoxAudioPlayback.Enabled = false;
            }

            // Only the four plot keys are written here. RMS overlay and audio keep their stored
            // values, which UpdateCheckboxes then reloads into their boxes.
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;

            UpdateCheckboxes();  
        }

        /// <summary>
        /// The Acc, Gyro and Orientation handlers are alike: they copy the four plot boxes into the
        /// map, then refresh through UpdateCheckboxes.
        /// </summary>
        private void checkBoxAccOnly_CheckedChanged(object sender, EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;

            UpdateCheckboxes();
        }

        private void checkBoxGyroOnly_CheckedChanged(object sender, EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;

            UpdateCheckboxes();
        }

        private void checkBoxMagOnly_CheckedChanged(object sender, EventArgs e)
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
            UpdateCheckboxes();
        }

        /// <summary>
        /// Writes only the four plot keys. The preset buttons call it after their batch change,
        /// because their handlers were detached and did not record the change.
        /// </summary>
        private void updateSettingsMapFromCheckboxes()
        {
            m_settingsmap["EmgOnly"] = checkBoxEmgOnly.Checked;
            m_settingsmap["AccOnly"] = checkBoxAccOnly.Checked;
            m_settingsmap["GyOnly"] = checkBoxGyroOnly.Checked;
            m_settingsmap["MagOnly"] = checkBoxMagOnly.Checked;
        }

        /// <summary>
        /// Clears all four plot boxes. The chained assignment gives each box the value false
        /// itself, not a value read back from the next box. Unlike the checkbox handlers, it does
        /// not call UpdateCheckboxes, so visibility and audio playback's Enabled state stay as they
        /// were.
        /// </summary>
        private void btnLogAll_Click(object sender, EventArgs e)
        {
            checkBoxEmgOnly.CheckedChanged -= new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged -= new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged -= new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged -= new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged -= new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged -= new EventHandler(change_checkbox);

            checkBoxEmgOnly.Checked = checkBoxAccOnly.Checked = checkBoxGyroOnly.Checked = checkBoxMagOnly.Checked = false;

            checkBoxEmgOnly.CheckedChanged += new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged += new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged += new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged += new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged += new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged += new EventHandler(change_checkbox);

            // Runs after the handlers are reattached; it only writes the map, so no handler fires
            // from it.
            updateSettingsMapFromCheckboxes();
        }

        /// <summary>
        /// Checks all four plot boxes in the same detached batch as btnLogAll_Click, then stores
        /// them in the map.
        /// </summary>
        private void btnPlotAll_Click(object sender, EventArgs e)
        {
            checkBoxEmgOnly.CheckedChanged -= new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged -= new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged -= new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged -= new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged -= new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged -= new EventHandler(change_checkbox);

            checkBoxEmgOnly.Checked = checkBoxAccOnly.Checked = checkBoxGyroOnly.Checked = checkBoxMagOnly.Checked = true;

            checkBoxEmgOnly.CheckedChanged += new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged += new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged += new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged += new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged += new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged += new EventHandler(change_checkbox);

            updateSettingsMapFromCheckboxes();
        }

        /// <summary>
        /// Checks EMG and clears the other three plot boxes. For example, EmgOnly ends true and
        /// AccOnly, GyOnly and MagOnly end false, with the RMS overlay and audio keys untouched.
        /// The EMG box is checked even when it is hidden because the sensor has no active EMG
        /// channels.
        /// </summary>
        private void btnEmgOnly_Click(object sender, EventArgs e)
        {
            checkBoxEmgOnly.CheckedChanged -= new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged -= new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged -= new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged -= new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged -= new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged -= new EventHandler(change_checkbox);

            checkBoxEmgOnly.Checked = true;
            checkBoxAccOnly.Checked = checkBoxGyroOnly.Checked = checkBoxMagOnly.Checked = false;

            checkBoxEmgOnly.CheckedChanged += new EventHandler(checkBoxEmgOnly_CheckedChanged);
            checkBoxAccOnly.CheckedChanged += new EventHandler(checkBoxAccOnly_CheckedChanged);
            checkBoxGyroOnly.CheckedChanged += new EventHandler(checkBoxGyroOnly_CheckedChanged);
            checkBoxMagOnly.CheckedChanged += new EventHandler(checkBoxMagOnly_CheckedChanged);
            checkBoxRMSoverlay.CheckedChanged += new EventHandler(change_checkbox);
            checkBoxAudioPlayback.CheckedChanged += new EventHandler(change_checkbox);

            updateSettingsMapFromCheckboxes();
        }
    }
}
