/*
 * Shows and edits one sensor's setup in a pane of the test config editor. The constructor picks a
 * config view from the sensor's class and type code, fills it with the visible channels' names,
 * units, colours, rates and active flags, and hosts it. Its three events feed changes back: active
 * flags and scale limits go onto the sensor's channels, and mode and digital-output changes go
 * into both the sensor and the per-base settings store. A mode change releases the sensor's
 * hardware channels, writes the new values and then calls UpdateSensorAlloc, which reallocates
 * them, rebuilds the editor's sensor list and refreshes the scales. Name, description, colour and
 * calibration edits are written straight to the sensor. Apply-to-all pushes this sensor's mode
 * onto every other sensor of the same type code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base;
using DF.Trigno;
using Infragistics.Win;
using EW4App;
using UIHelpers;
using DF;
using UIHelpersWpf;
using Color = System.Windows.Media.Color;


namespace PDaqTest
{
    public partial class SensorDetailsPaneAvanti : UserControl
    {   private TCESensorNode m_node;
        /// <summary>
        /// Owner of the hardware config (TCD.PCC) and the config editor, which this pane refreshes
        /// after most changes.
        /// </summary>
        private PDaqTestMain mMainTest;

        /// <summary>
        /// The hosted config view. ElementHost.Child accepts it, so it is a WPF element. It is
        /// chosen once in the constructor and kept for the life of the pane.
        /// </summary>
        public BaseConfigClass iConfig;
        /// <summary>
        /// Index of the settings block that holds this sensor. Sensor numbers 1–16 give 0 and 17–32
        /// give 1. Within a block, the sensor's slot is Number - 1 - baseNum * 16.
        /// </summary>
        public int baseNum = 0;
        /// <summary>
        /// The five arrays below are parallel. Entry i describes the i-th channel in Chans that is
        /// not HideFromUser. The same array objects are handed to the config view, and
        /// UpdateUIFromSensor refills and passes them again.
        /// </summary>
        private Color[] chanColors;
        private string[] chanUnits;
        private string[] chanNames;
        private string[] chanRates;
        public bool[] chanActiveFlags;

        /// <summary>
        /// InitializeComponent has to run before the designer controls are touched. The config view
        /// has to exist before UpdateUIFromSensor, which calls into it.
        /// </summary>
        public SensorDetailsPaneAvanti(PDaqTestMain mainTest, TCESensorNode node)
        {   mMainTest = mainTest;
            m_node = node;
            
            InitializeComponent();
            
            // Example: sensor number 20 gives (20 - 1) / 16 = 1 in integer division, so it uses
            // block 1, slot 3.
            baseNum = (int)((m_node.Sensor.Number - 1) / 16);
                                    
            int selectedSensorType = SensorBase.GetTrignoSensorType(m_node.Sensor);

            // Only channels shown to the user are counted, so the arrays can be shorter than Chans
            // when some channels are hidden.
            int numChannels = m_node.Sensor.Chans.Where(y => !y.HideFromUser).Count();

            chanColors = new Color[numChannels];
            chanUnits = new string[numChannels];
            chanNames = new string[numChannels];
            chanRates = new string[numChannels];
            chanActiveFlags = new bool[numChannels];

            int current = 0;
            foreach(var chan in m_node.Sensor.Chans.Where(x=>!x.HideFromUser))
            {
                // The sensor's colour is a System.Drawing colour. The view uses the WPF Color
                // aliased at the top, so the four components are copied over one by one.
                var dnColor = m_node.Sensor.ColorForChannel(chan.chanIndex);
                chanColors[current] = Color.FromArgb(dnColor.A, dnColor.R, dnColor.G, dnColor.B);
                chanUnits[current] = chan.Unit;
                chanNames[current] = chan.Name;
                chanActiveFlags[current] = chan.Active;
                // Example: a rate of 1925.93 is rounded to 1926 and stored as "~1926". The
                // post-increment moves to the next slot only after all five arrays are written.
                chanRates[current++] = "~" + ((int)Math.Round(chan.Fs)).ToString();
            }
            // The sensor's class is checked before the type code. Any of these six classes gets
            // the plain user-defined view, whatever its type code is.
            if(m_node.Sensor is SensorUserDefined || m_node.Sensor is SensorEMG || m_node.Sensor is SensorTetheredGoni || m_node.Sensor is SensorTetheredHybrid 
                || m_node.Sensor is SensorForce || m_node.Sensor is SensorDecomp)
            {
                iConfig = new UserDefinedConfig(chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
            }
            else
            {
                var thesettings = WSSettingsManager.Get().Settings[this.baseNum];
                switch(selectedSensorType)
                {
                    //DualRangeEmg configs
                    case 0:
                    case 1:
                    case 2:
                    case 5:
                    case 9:
                        // The sensor-options table comes from the editor's data set and is always
                        // read as its first table. DoConfig is called before IsStartup is set to
                        // false.
                        iConfig = new DualRangeEmgConfig(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_2, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        ((DualRangeEmgConfig)iConfig).DoConfig();
                        ((DualRangeEmgConfig)iConfig).IsStartup = false;
                        break;
                    //QuadRangeEMG configs
                    case 3:
                        iConfig = new QuadRangeEmgConfig(m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        ((QuadRangeEmgConfig)iConfig).DoConfig();//do this to set the visibility of the ComboBoxes properly, first time we create this class
                        ((QuadRangeEmgConfig)iConfig).IsStartup = false;
                        break;
                    //FSR
                    case 4:
                        // Like the analog and trigger cases below, this view receives only the
                        // channel arrays and none of the sensor's mode or digital-output values.
                        iConfig = new FsrAdapterConfig(chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    //Load cell
                    case 6:
                        iConfig = new LoadCellConfig(m_node.Sensor.SensorSamplingMode, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        ((LoadCellConfig)iConfig).DoConfig();
                        ((LoadCellConfig)iConfig).IsStartup = false;
                        break;
                        //NUAnalog
                    case 10:
                        iConfig = new AnalogAdapterConfig(chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                        //Generic Trigger
                    case 13:
                        iConfig = new TriggerAdapterConfig(chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    //gonio
                    case 7:
                        // This view takes all three digital outputs, while the dual-range case
                        // takes only the second.
                        iConfig = new GoniConfigControl(m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        ((GoniConfigControl)iConfig).DoConfig();
                        ((GoniConfigControl)iConfig).IsStartup = false;
                        break;
                    // IMU configs
                    case 11:
                        iConfig = new ClassicImuConfig(m_node.Sensor.SensorSamplingMode, selectedSensorType, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    // Flex config
                    case 12:
                        iConfig = new FlexConfig(m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        ((FlexConfig)iConfig).DoConfig();//do this to set the visibility of the ComboBoxes properly, first time we create this class
                        ((FlexConfig)iConfig).IsStartup = false;
                        break;

                    case 14://config 1
                    case 18://config 5
                    case 19://config 6
                    case 21: //humac knee config 8
                    case 24: //humac knee config 1-6
                        // Five type codes share this view. The type code itself is passed in so
                        // the view can tell them apart. PryEnabled is passed as well.
                        iConfig = new Type14Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    case 16://config 3
                    case 17://config 4
                        // The two codes here share one view, and the code is passed through as in
                        // the case above.
                        iConfig = new Type17Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    case 27:// humac knee config 2
                        iConfig = new Type27Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    case 30: // humac ankle config 25
                        iConfig = new Type30Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3);
                        break;
                    case 25: // humac ankle config 7
                        iConfig = new Type25Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    case 20: // humac ankle config 3
                        iConfig = new Type20Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    case 22://humac ankle config 1.2
                        iConfig = new Type22Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                   case 23://humac ankle config 26
                        iConfig = new Type23Config(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], m_node.Sensor.PryEnabled, chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                    default: //every other sensor type that doesn't have a specific config screen
                        // Any type code not listed above falls through to this view.
                        iConfig = new GenericConfig(selectedSensorType, m_node.Sensor.SensorSamplingMode, m_node.Sensor.dio_1, m_node.Sensor.dio_2, m_node.Sensor.dio_3, mMainTest.ConfigPane.ConfigEditor.dsSensorOptions.Tables[0], chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
                        break;
                }
            }

            // The handlers are attached before the scales are seeded and before the host is shown.
            // Every later edit in the view therefore reaches the sensor through these three
            // methods.
            iConfig.ConfigChanged += new EventHandler(sensorConfigChanged);
            iConfig.ScalesChanged += new EventHandler(yScalesChanged);
            iConfig.ActiveCheckedChanged += new EventHandler(DeactivateChannel);

            // The scales are seeded from every active channel, hidden ones included, using each
            // channel's own index and unit.
            foreach(var chan in m_node.Sensor.Chans)
            {
                if(chan.Active)
                {
                    iConfig.SetScales(chan.MinValue, chan.MaxValue, chan.chanIndex, chan.Unit);
                }
            }
            // UpdateYVals runs once, after all SetScales calls, so the view takes the collected
            // values together.
            iConfig.UpdateYVals();

            // ElementHost lets the WPF view sit inside this WinForms pane. It is docked at the top
            // and auto-sized so it takes the height the view asks for.
            var host = new System.Windows.Forms.Integration.ElementHost();
            host.Dock = DockStyle.Top;
            host.AutoSize = true;
            host.Child = iConfig;
            configTableLayoutPanel.Controls.Add(host);
            // UpdateUIFromSensor runs only after the host is in the layout. Invalidate and
            // UpdateLayout then make both the WinForms and the WPF side measure and draw with the
            // fresh data.
            UpdateUIFromSensor();
            host.Invalidate();
            iConfig.UpdateLayout();
        }

        /// <summary>
        /// The view raises this with an ActiveConfigs argument. chanNum is the position among the
        /// visible channels, the same order the constructor used to build the arrays, so the list
        /// is filtered the same way before it is indexed.
        /// </summary>
        private void DeactivateChannel(Object sender, EventArgs e)
        {
            var args = (ActiveConfigs)e;
            m_node.Sensor.Chans.Where(x => !x.HideFromUser).ToList()[args.chanNum].Active = args.isActive;
        }

        /// <summary>
        /// The view sends one min/max pair per slot. EMG, gyro and accel channels share slot 0,
        /// goniometer uses 1, tri-axis uses 2 and decomp trigger uses 3. Only active channels are
        /// changed, and channels of any other type keep their limits.
        /// </summary>
        private void yScalesChanged(Object sender, EventArgs e)
        {
            var settings = (ScaleConfigs)e;
            //adjust the max and min min for the appropriate sensor channels
            foreach(var chan in m_node.Sensor.Chans.Where(x=>x.Active))
            {
                switch (chan.Type)
                {
                    case ChannelTypes.EMG:
                    case ChannelTypes.Gyro:
                    case ChannelTypes.Accel:
                        chan.MaxValue = settings.maxs[0];
                        chan.MinValue = settings.mins[0];
                        break;
                    case ChannelTypes.Goniometer:
                        chan.MaxValue = settings.maxs[1];
                        chan.MinValue = settings.mins[1];
                        break;
                    case ChannelTypes.TriAxis:
                        chan.MaxValue = settings.maxs[2];
                        chan.MinValue = settings.mins[2];
                        break;
                    case ChannelTypes.DecompTrigger:
                        chan.MaxValue = settings.maxs[3];
                        chan.MinValue = settings.mins[3];
                        break;
                }
            }//foreach, TrignoChan chan
        }

        /// <summary>
        /// Pushes each active channel's limits back into the view, with the slot chosen by channel
        /// type as in yScalesChanged. It is called from UpdateUIFromSensor and after every
        /// reallocation.
        /// </summary>
        private void SetScaleControls(bool reset)
        {
            double tempCal;
            double tempRes;
            foreach(var channel in m_node.Sensor.Chans)
            {
                // The factor is fetched for every channel, but only active ones use it.
                m_node.Sensor.GetCalibrationFactor(channel.MinValue, channel.chanIndex, out tempCal, out tempRes);
                {
                    if (channel.Active)
                    {
                        switch (channel.Type)
                        {
                            //EMG y scales
                            case ChannelTypes.EMG:
                                iConfig.SetScales(channel.MinValue, channel.MaxValue, 0, channel.Unit);
                                break;
                            case ChannelTypes.Gyro:
                                // When the calibration factor is exactly 1.0, the raw limits are
                                // used. Otherwise each limit is scaled by factor / InternalGain.
                                // The minimum is always made negative from its absolute value.
                                // Example: limits -500..500 with factor 0.5 and gain 1 become
                                // -250..250.
                                iConfig.SetScales(Math.Abs((tempCal == 1.0) ? channel.MinValue : channel.MinValue * tempCal / channel.InternalGain) * -1.0, Math.Abs((tempCal == 1.0) ? channel.MaxValue : channel.MaxValue * tempCal / channel.InternalGain), 0, channel.Unit);
                                break;
                            case ChannelTypes.Goniometer:
                                // Same conversion as for gyro channels, but written to slot 1.
                                iConfig.SetScales(Math.Abs((tempCal == 1.0) ? channel.MinValue : channel.MinValue * tempCal / channel.InternalGain) * -1.0, Math.Abs((tempCal == 1.0) ? channel.MaxValue : channel.MaxValue * tempCal / channel.InternalGain), 1, channel.Unit);
                                break;
                            case ChannelTypes.TriAxis:
                                iConfig.SetScales(channel.MinValue, channel.MaxValue, 2, channel.Unit);
                                break;
                            case ChannelTypes.DecompTrigger:
                                iConfig.SetScales(channel.MinValue, channel.MaxValue, 3, channel.Unit);
                                break;
                        }
                    }
                }
            }
            iConfig.UpdateYVals();
        }

        /// <summary>
        /// Handles a mode change from the view. The order matters. The sensor's hardware channels
        /// are released first, then the new values go into both the sensor and its slot in this
        /// base's settings. UpdateSensorAlloc then allocates again under the new mode.
        /// </summary>
        private void sensorConfigChanged(Object sender, EventArgs e)
        {
            var settings = (SensorConfigs)e;
            var sett = WSSettingsManager.Get().Settings[this.baseNum];
            int selectedSensorType = SensorBase.GetTrignoSensorType(m_node.Sensor);

            // pryEnabled, orientationEnabled and the three dio fields are nullable and read with
            // .Value. Each must hold a value when the view raises this event, or an
            // InvalidOperationException is thrown.
            m_node.Sensor.PryEnabled = settings.pryEnabled.Value;
            m_node.Sensor.OrientationEnabled = settings.orientationEnabled.Value;
            mMainTest.TCD.PCC.DeAllocAllSensors(m_node.Sensor);
            // The chained assignment writes one value to both the sensor field and the settings
            // array. The slot follows the baseNum example, so sensor 20 writes index 3.
            sett.DigitalOutput1[(Int32)m_node.Sensor.Number - 1 - this.baseNum * 16] = m_node.Sensor.dio_1 = settings.dio1.Value;
            sett.DigitalOutput2[(Int32)m_node.Sensor.Number - 1 - this.baseNum * 16] = m_node.Sensor.dio_2 = settings.dio2.Value;
            sett.DigitalOutput3[(Int32)m_node.Sensor.Number - 1 - this.baseNum * 16] = m_node.Sensor.dio_3 = settings.dio3.Value;
            sett.SensorSampleMode[((Int32)m_node.Sensor.Number - 1 - this.baseNum * 16)] = m_node.Sensor.SensorSamplingMode = settings.samplingMode;

            // select is true here, so the editor is repopulated and set to show the reallocated
            // sensor.
            UpdateSensorAlloc(m_node.Sensor, true);
        }//sensorConfigChanged

        /// <summary>
        /// Passes the sensor to the hardware controller to reassign its channels and rebuilds the sensor list of the config editor.
        /// This does not affect anything about the overall settings of the current config. It only reassigns hardware channels where applicable
        /// </summary>
        public void UpdateSensorAlloc(SensorBase sen, bool select)
        {
            // The reallocated sensor that is returned is what PopulateUI shows below. The editor's
            // tree is rebuilt from PCC.Sensors right after.
            SensorBase newSen = mMainTest.TCD.PCC.PopulateSmartSensorsReAlloc(mMainTest.TCD.PrimaryInputSSName, sen);
            mMainTest.ConfigPane.ConfigEditor.sensors.Nodes.Clear();
            // A node built with no arguments is always added first, ahead of one node per hardware
            // sensor.
            mMainTest.ConfigPane.ConfigEditor.sensors.Nodes.Add(new TCESensorNode());

            foreach(SensorBase hwSen in mMainTest.TCD.PCC.Sensors)
            {
                mMainTest.ConfigPane.ConfigEditor.sensors.Nodes.Add(new TCESensorNode(hwSen));
            }
            if(select)
            {
                // The sensor is matched by its user-assigned name. If none matches, no sampling
                // mode is copied, but the editor is still populated with newSen.
                if(mMainTest.TCD.PCC.Sensors.Find(x=>x.UserAssignedName == sen.UserAssignedName) != null)
                    mMainTest.TCD.PCC.Sensors.Find(x => x.UserAssignedName == sen.UserAssignedName).SensorSamplingMode = sen.SensorSamplingMode;
                mMainTest.ConfigPane.ConfigEditor.PopulateUI(newSen);
                mMainTest.TCD.PCC.RefreshSensorRefs();
            }
            //reset the scales so the config pane will display the correct scale factors
            SetScaleControls(true);
        }//UpdateSensorAlloc

        /// <summary>
        /// Raises the <see cref='UserControl.Load'/> event.
        /// Overriding Windows Forms combo box properties that can't be changed in the Designer. Despite what the designer tells
        /// you, MSFT changed the ComboBox class so that the design-time changes wouldn't take hold.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // For CB_SETITEMHEIGHT, -1 addresses the combo's selection field. Setting ItemHeight
            // next gives the drop-down items the same 32-pixel height, so both parts are tall
            // enough for the two-line items.
            Utilities.Utilities.SendMessage(comboBoxCalibrations.Handle, Utilities.Utilities.CB_SETITEMHEIGHT, -1, 32);
            comboBoxCalibrations.ItemHeight = 32;
        }

        /// <summary>
        /// Refreshes every control from the sensor. It runs at construction, after a colour change
        /// and after each calibration change.
        /// </summary>
        private void UpdateUIFromSensor()
        {
            //set the title of the Sensor based on what type of sensor it is
            labelType.Text = m_node.Sensor.Name;
            textBoxName.Text = m_node.Sensor.UserAssignedName;
            textBoxDescription.Text = m_node.Sensor.Description;

            // The scales are pushed before the channel arrays are refreshed. The view then gets
            // names, units, colours and active flags again through UpdateChanInfo. The rates are
            // not rebuilt here and keep their values from construction.
            SetScaleControls(false);
            int current = 0;
            foreach(var chan in m_node.Sensor.Chans.Where(x=>!x.HideFromUser))
            {
                var dnColor = m_node.Sensor.ColorForChannel(chan.chanIndex);
                chanColors[current] = Color.FromArgb(dnColor.A, dnColor.R, dnColor.G, dnColor.B);
                chanUnits[current] = chan.Unit;
                chanActiveFlags[current] = chan.Active;
                chanNames[current++] = chan.Name;
            }
            iConfig.UpdateChanInfo(chanNames, chanUnits, chanColors, chanRates, chanActiveFlags);
            iConfig.SetConfigType();
            
            buttonChooseColor.BackColor = m_node.Sensor.ColorFamily;
            buttonChooseColor.ForeColor = Utilities.Utilities.CalcContrastingColor(m_node.Sensor.ColorFamily, 1d);

            // The cast needs the sensor to implement IEMGSnapIn. If it does not, an
            // InvalidCastException is thrown and the refresh stops here.
            panelSensorIcon.BackgroundImage = ((IEMGSnapIn)m_node.Sensor).Description.Icon;

            listBoxChannels.Items.Clear();
            current = 0;
            // The list shows every active channel, hidden ones included.
            foreach(var chan in m_node.Sensor.Chans.Where(x=> x.Active))
            {
                listBoxChannels.Items.Add(chan.Name);
            }
            //load possible calibrations
            comboBoxCalibrations.Items.Clear();
            // Index 0 is always the plain string "<Default>", not a TwoLineComboBoxItem. The
            // selection handler relies on this to map it to key -1.
            comboBoxCalibrations.Items.Add("<Default>");
            foreach (DBCalibrationItem dbCalItem in m_node.Sensor.AllowedCalibrations())
            {
                //put version description in calibration combo box 		
                TwoLineComboBoxItem newItem = new TwoLineComboBoxItem(dbCalItem,
                    "Created: " + dbCalItem.DateCreated.ToShortDateString() + " " + dbCalItem.DateCreated.ToShortTimeString() +
                    ", Modified: " + dbCalItem.DateModified.ToShortDateString() + " " + dbCalItem.DateModified.ToShortTimeString());
                comboBoxCalibrations.Items.Add(newItem);
            }

            // The handler is detached while the selection is set in code. It calls back into this
            // method, so leaving it attached would start the refresh again.
            comboBoxCalibrations.SelectedIndexChanged -= this.comboBoxCaibrations_SelectedIndexChanged;
            if (m_node.Sensor.CalibrationRecordKey != -1)
            {
                DBCalibrationItem cItem = new DBCalibrationItem(m_node.Sensor.CalibrationRecordKey);
                // The loop does not stop at a match, so if two items share the key the later one
                // is selected. If none matches, nothing is selected, because Items.Clear has
                // already reset the selection.
                for (int i = 1; i < comboBoxCalibrations.Items.Count; i++)//start with 1 because index 0 is the default
                {
                    TwoLineComboBoxItem item = (TwoLineComboBoxItem)comboBoxCalibrations.Items[i];
                    if (((DBCalibrationItem)item.Data).Key == m_node.Sensor.CalibrationRecordKey)
                    {
                        comboBoxCalibrations.SelectedItem = item;
                    }
                }
            }
            else//no index, set the calibration to default
                comboBoxCalibrations.SelectedIndex = 0;
            comboBoxCalibrations.SelectedIndexChanged += this.comboBoxCaibrations_SelectedIndexChanged;
        }


        private void textBoxName_Validating(object sender, CancelEventArgs e)
        {
            // RenameSensor decides the final name. Reading UserAssignedName back afterwards keeps
            // the tree node and the box in step with whatever name the sensor ended up with.
            // e.Cancel is never set, so focus can always leave the box.
            mMainTest.TCD.PCC.RenameSensor(m_node.Sensor.UserAssignedName, textBoxName.Text, m_node.Sensor);
            m_node.Text = m_node.Sensor.UserAssignedName;
            textBoxName.Text = m_node.Sensor.UserAssignedName;
        }

        public void buttonChooseColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour. Cancel leaves the sensor and every view
            // unchanged.
            colorDialog1.Color = m_node.Sensor.ColorFamily;
            if (colorDialog1.ShowDialog(Sysout.MF) == DialogResult.OK)
            {
                m_node.Sensor.ColorFamily = colorDialog1.Color;
                UpdateUIFromSensor();
                // The editor refreshes its own sensor colours after this pane has already redrawn
                // from the new colour.
                mMainTest.ConfigPane.ConfigEditor.RefreshSensorColors();
            }
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. It also runs when UpdateUIFromSensor fills the box, which
            // writes the same text back.
            m_node.Sensor.Description = textBoxDescription.Text;
        }
        
        /// <summary>
        /// Removes the sensor from the test and refreshes the config editor
        /// </summary>
        public void buttonRemoveSensor_Click(object sender, EventArgs e)
        {
            mMainTest.TCD.PCC.RemoveSensor(m_node.Sensor);
            // After the sensor is removed, the editor is repopulated with no sensor selected.
            mMainTest.ConfigPane.ConfigEditor.PopulateUI(null);
        }

        /// <summary>
        /// Handle calibration changes from the config editor
        /// </summary>
        private void comboBoxCaibrations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "<Default>" entry is a string, so the `as` cast gives null and the key is set to
            // -1. Any other entry supplies the key of its calibration record.
            TwoLineComboBoxItem selectedItem = comboBoxCalibrations.SelectedItem as TwoLineComboBoxItem;
            if (selectedItem == null)
            {
                m_node.Sensor.CalibrationRecordKey = -1;
            }
            else 
                m_node.Sensor.CalibrationRecordKey = ((DBCalibrationItem)selectedItem.Data).Key;
            // The refresh rebuilds the combo box itself, with this handler detached while it does
            // so.
            UpdateUIFromSensor();
        }//comboBoxCaibrations_SelectedIndexChanged
        
        /// <summary>
        /// Opens up the Calibrate Test and lets the user create a new Calibration for the currently selected sensor
        /// </summary>
        private void buttonCalibrateSensor_Click(object sender, EventArgs e)
        {
            // Only input subsystems of the TrignoAInSS type have their config control closed.
            // Other subsystems are left alone.
            foreach (InputSubsystemBase ss in DFController.Get().DFHardwareInputBlock.SubsystemList)
            {//close the trigno config dialogs, if they are up. We are talking directly with the trigno base and not using our wrapper classes for a few things
             //so we don't want to leave the trigno dialog window open while we are doing things. The window itself will automatically reopen the next time a test is run
                if (ss is TrignoAInSS) 
                    ((TrignoAInSS)ss).HWControl.CloseConfigControl();
            }
            //set all the sensors to DoingCalibration to false, then set it to true for this particular sensor only
            foreach (var sen in mMainTest.TCD.PCC.Sensors)
                sen.DoingCalibration = false;
            m_node.Sensor.DoingCalibration = true;
            //Call the calibration test
            Sysout.Get().DisplayUserMessage(EMessageSeverity.Info, "Calling the calibrate test to calibrate the sensors");
            // The test is looked up by its display name, so renaming that test would break this
            // lookup.
            TestDefinitionBase calTest = PlugInManager.Get().FindTest("Calibrate Sensors Test");
            // The editor's state is written into the TCD before the calibration test is launched
            // against it by key.
            mMainTest.ConfigPane.ConfigEditor.PopulateTCD(false);
            MainForm.Get().CallTest(calTest, mMainTest, mMainTest.TCD.ThisKey);
        }

        public void reassignChansButton_Click(object sender, EventArgs e)
        {
            var subsystem = DFController.Get().DFHardwareInputBlock.SSForName(m_node.Sensor.SSName);
            var dialog = new ReassignChanDialog(mMainTest.TCD.PCC, subsystem, m_node.Sensor);
            // The editor is repopulated only when the dialog returns OK. A cancelled dialog
            // changes nothing on screen.
            if (dialog.ShowDialog(Sysout.MF) == DialogResult.OK)
            {
                mMainTest.ConfigPane.ConfigEditor.PopulateUI();
            }
        }

        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Every child is stretched to the panel's full width each time the panel resizes, so
            // the children stack as full-width rows.
            foreach (var item in flowLayoutPanel1.Controls)
            {
                (item as Control).Width = flowLayoutPanel1.Width;
            }
        }

        /// <summary>
        /// Only sensors with the same Trigno type get the mode, and this sensor is skipped. Each of
        /// them is written to the settings of its own base, at its slot there.
        /// </summary>
        private void btn_ApplyToAll_Click(object sender, EventArgs e)
        {
            // The type code is computed once, from this pane's sensor, and compared with each
            // sensor in turn.
            int selectedSensorType = SensorBase.GetTrignoSensorType(m_node.Sensor);
            int numSens = mMainTest.TCD.PCC.Sensors.Count;
            for (int ct = 0; ct < numSens; ct++)
            {
                var sen = mMainTest.TCD.PCC.Sensors[ct];
                if (SensorBase.GetTrignoSensorType(sen) == selectedSensorType && sen.Number != m_node.Sensor.Number)
                {
                    // As in sensorConfigChanged, each target sensor's channels are released before
                    // its mode fields are overwritten. They are allocated again by
                    // UpdateSensorAlloc at the end of the block.
                    mMainTest.TCD.PCC.DeAllocAllSensors(sen);
                    sen.OrientationEnabled = m_node.Sensor.OrientationEnabled;
                    sen.PryEnabled = m_node.Sensor.PryEnabled;
                    sen.CurrentMode = m_node.Sensor.CurrentMode;
                    sen.UserSetUnits = m_node.Sensor.UserSetUnits;
                    sen.SensorSamplingMode = m_node.Sensor.SensorSamplingMode;
                    sen.dio_1 = m_node.Sensor.dio_1;
                    sen.dio_2 = m_node.Sensor.dio_2;
                    sen.dio_3 = m_node.Sensor.dio_3;
                    // The sensor's own base, found from its number as the constructor finds this pane's.
                    int senBase = (int)((sen.Number - 1) / 16);
                    var sett = WSSettingsManager.Get().Settings[senBase];
                    // Example: sensor 20 gives senBase 1 and slot 3, so its mode and outputs are
                    // written to index 3 of block 1's settings.
                    sett.SensorSampleMode[(Int32)sen.Number - 1 - senBase * 16] = m_node.Sensor.SensorSamplingMode;
                    sett.DigitalOutput1[((Int32)sen.Number - 1 - senBase * 16)] = m_node.Sensor.dio_1;
                    sett.DigitalOutput2[(Int32)sen.Number - 1 - senBase * 16] = m_node.Sensor.dio_2;
                    sett.DigitalOutput3[(Int32)sen.Number - 1 - senBase * 16] = m_node.Sensor.dio_3;
                    // select is false, so the editor is not repopulated for each sensor. The scale
                    // refresh inside still reads this pane's sensor, not the one just changed.
                    this.UpdateSensorAlloc(sen, false);
                }
            }
            // Sorting and the colour refresh run once, after every matching sensor has been
            // updated.
            mMainTest.TCD.PCC.SortSensors();
            mMainTest.ConfigPane.ConfigEditor.RefreshSensorColors();
        }
    }//end public class
}//end namespace
