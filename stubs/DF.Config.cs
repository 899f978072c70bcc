// Stand-in for the host's test configuration descriptor and pipeline configuration.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base;
using DF.Trigno;
using UIHelpers;
using UIHelpersWpf;
using CommandManagement;
using EW4App;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DF
{
    /// <summary>A configuration's sensors and their allocation to input channels. The allocation is kept in the
    /// sensors (OwnedCDPDs, one per allocated channel) and mirrored on the live channels (InputBlockChannel.Sensor);
    /// RefreshSensorRefs makes the live channels show this configuration's allocation again (after a restore).</summary>
    [Serializable]
    public class PipelineConfigurationCollection
    {
        static readonly Color[] sPalette =
        {
            Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkViolet,
            Color.Goldenrod, Color.Teal, Color.Crimson, Color.SaddleBrown
        };

        public PipelineConfigurationCollection() { Sensors = new SensorList(); }

        public SensorList Sensors { get; set; }
        public string Name { get; set; }
        public long DBKey { get; set; }

        static DFHardwareInputBlock Hardware { get { return DFHardwareInputBlock.Live; } }

        /// <summary>Adds the sensor and allocates it the first numChannels free channels of subsystem ssName, and
        /// the lowest free slot there (its Number). A blank or taken name gets a unique one ("EMG 2"), a sensor
        /// with no colour gets one. Throws if the subsystem is unknown or has too few free channels.</summary>
        public void AddSensor(SensorBase sensor, string ssName, int numChannels)
        {
            if (sensor == null)
                throw new ArgumentNullException("sensor");
            if (Sensors.Contains(sensor))
                throw new InvalidOperationException("\"" + sensor.UserAssignedName + "\" is already in the configuration.");
            InputSubsystemBase ss = Hardware.SSForName(ssName);
            if (ss == null)
                throw new InvalidOperationException("There is no input device named \"" + ssName + "\".");
            CheckFreeChannels(ss, sensor, numChannels);
            sensor.Number = FreeSlot(ss, sensor);
            if (string.IsNullOrWhiteSpace(sensor.UserAssignedName))
                sensor.UserAssignedName = sensor.Name;
            sensor.UserAssignedName = UniqueName(sensor.UserAssignedName, sensor);
            if (sensor.ColorFamily.IsEmpty)
                sensor.ColorFamily = sPalette[Sensors.Count % sPalette.Length];
            Allocate(sensor, ss, numChannels);
            Sensors.Add(sensor);
        }

        /// <summary>Frees the sensor's channels and removes it.</summary>
        public void RemoveSensor(SensorBase sensor)
        {
            if (sensor == null)
                return;
            Release(sensor);
            Sensors.Remove(sensor);
        }

        /// <summary>Frees the sensor's channels (all sensors' when sensor is null); the sensors stay, with their Number.</summary>
        public void DeAllocAllSensors(SensorBase sensor)
        {
            foreach (SensorBase s in sensor != null ? new List<SensorBase> { sensor } : Sensors.ToList())
                Release(s);
        }

        /// <summary>Allocates the sensor's channels again (after a mode change) on subsystem ssName, keeping its slot
        /// when that is still free; a sensor not in the configuration is added. Returns the sensor.</summary>
        public SensorBase PopulateSmartSensorsReAlloc(string ssName, SensorBase sensor)
        {
            if (sensor == null)
                return null;
            if (!Sensors.Contains(sensor))
            {
                AddSensor(sensor, ssName, sensor.NumChannels);
                return sensor;
            }
            InputSubsystemBase ss = Hardware.SSForName(ssName ?? sensor.SSName);
            if (ss == null)
                throw new InvalidOperationException("There is no input device named \"" + ssName + "\".");
            CheckFreeChannels(ss, sensor, sensor.NumChannels);
            if (sensor.SSName != ss.Name || sensor.Number < 1 || SlotsOf(sensor, (int)sensor.Number).Any(UsedSlots(ss, sensor).Contains))
                sensor.Number = FreeSlot(ss, sensor);
            Allocate(sensor, ss, sensor.NumChannels);
            return sensor;
        }

        /// <summary>Moves the sensor's channels to the free channels from firstChannel on (on that channel's
        /// subsystem), keeping its slot when still free there.</summary>
        public void ReassignChannels(SensorBase sensor, InputBlockChannel firstChannel)
        {
            if (sensor == null || firstChannel == null || firstChannel.Subsystem == null || !Sensors.Contains(sensor))
                return;
            InputSubsystemBase ss = firstChannel.Subsystem;
            int n = sensor.NumChannels;
            List<InputBlockChannel> free = FreeChannels(ss, sensor).Where(c => c.Index >= firstChannel.Index).ToList();
            if (free.Count < n)
                throw new InvalidOperationException(ss.Name + " has " + free.Count + " free channel(s) from " + firstChannel.Label + "; \"" + sensor.UserAssignedName + "\" needs " + n + ".");
            if (sensor.SSName != ss.Name || SlotsOf(sensor, (int)sensor.Number).Any(UsedSlots(ss, sensor).Contains))
                sensor.Number = FreeSlot(ss, sensor);
            Release(sensor);
            for (int k = 0; k < n; k++)
            {
                free[k].AllocateTo(sensor, k);
                sensor.OwnedCDPDs.Add(NewCdpd(sensor, free[k]));
            }
            sensor.SSName = ss.Name;
        }

        /// <summary>Renames the sensor unless the new name is blank or another sensor has it.</summary>
        public void RenameSensor(string oldName, string newName, SensorBase sensor)
        {
            SensorBase s = sensor ?? Sensors.Find(x => x.UserAssignedName == oldName);
            string name = newName == null ? "" : newName.Trim();
            if (s == null || name.Length == 0 || Sensors.Any(x => x != s && x.UserAssignedName == name))
                return;
            s.UserAssignedName = name;
        }

        /// <summary>Orders the sensors by slot (Number).</summary>
        public void SortSensors()
        {
            List<SensorBase> sorted = Sensors.OrderBy(s => s.Number).ToList();
            Sensors.Clear();
            Sensors.AddRange(sorted);
        }

        /// <summary>One row per channel of ss: channel label, image (none), "sensor: channel" or "", colour, gain
        /// text, and the three filter flags.</summary>
        public IEnumerable<object[]> SensorsOnChannel(InputSubsystemBase ss)
        {
            List<object[]> rows = new List<object[]>();
            if (ss == null)
                return rows;
            foreach (InputBlockChannel ch in ss.MyChannels())
            {
                SensorBase owner = null;
                int k = -1;
                foreach (SensorBase s in Sensors)
                {
                    k = s.OwnedCDPDs.FindIndex(d => d != null && d.IChan == ch);
                    if (k >= 0)
                    {
                        owner = s;
                        break;
                    }
                }
                rows.Add(new object[]
                {
                    ch.Label, null, owner != null ? owner.ChannelDisplayName(k) : "", owner != null ? owner.ColorForChannel(k) : Color.White,
                    ch.ExternalGain.ToString(), ch.AcCouple, ch.LineNoiseReject, ch.MotionArtifactSupress
                });
            }
            return rows;
        }

        /// <summary>Makes the live channels show this configuration's allocation: every channel is freed, then each
        /// sensor's channels (its OwnedCDPDs' IChan, which reading a stored configuration turns into the live
        /// channels) are marked as its own.</summary>
        public void RefreshSensorRefs()
        {
            if (Sensors == null)
                Sensors = new SensorList();
            foreach (InputSubsystemBase ss in Hardware.SubsystemList)
                foreach (InputBlockChannel ch in ss.Channels)
                    ch.Release();
            foreach (SensorBase s in Sensors)
            {
                if (s.OwnedCDPDs == null)
                    s.OwnedCDPDs = new List<CDPDescription>();
                for (int k = 0; k < s.OwnedCDPDs.Count; k++)
                {
                    InputBlockChannel ch = s.OwnedCDPDs[k] != null ? s.OwnedCDPDs[k].IChan : null;
                    if (ch == null)
                        continue;
                    ch.AllocateTo(s, k);
                    if (ch.Subsystem != null)
                        s.SSName = ch.Subsystem.Name;
                }
            }
        }

        /// <summary>No output mappings are kept in this collection.</summary>
        public void ClearAllOutputMappings() { }

        /// <summary>The sensors' modes would be sent to the device here; there is no device.</summary>
        public void UpdateCurrentMode(string ssName) { }

        // Allocation helpers.

        static CDPDescription NewCdpd(SensorBase sensor, InputBlockChannel ch)
        {
            return new CDPDescription { IChan = ch };
        }

        /// <summary>The sensor of this configuration that owns the channel, or null.</summary>
        SensorBase OwnerOf(InputBlockChannel ch)
        {
            return Sensors.FirstOrDefault(s => s.OwnedCDPDs.Any(d => d != null && d.IChan == ch));
        }

        List<InputBlockChannel> FreeChannels(InputSubsystemBase ss, SensorBase forSensor)
        {
            return ss.MyChannels().Where(c => { SensorBase o = OwnerOf(c); return o == null || o == forSensor; }).ToList();
        }

        void CheckFreeChannels(InputSubsystemBase ss, SensorBase sensor, int numChannels)
        {
            int free = FreeChannels(ss, sensor).Count;
            if (free < numChannels)
                throw new InvalidOperationException(ss.Name + " has " + free + " free channel(s); \"" + sensor.UserAssignedName + "\" needs " + numChannels + ".");
        }

        void Allocate(SensorBase sensor, InputSubsystemBase ss, int numChannels)
        {
            List<InputBlockChannel> free = FreeChannels(ss, sensor);
            Release(sensor);
            for (int k = 0; k < numChannels && k < free.Count; k++)
            {
                free[k].AllocateTo(sensor, k);
                sensor.OwnedCDPDs.Add(NewCdpd(sensor, free[k]));
            }
            sensor.SSName = ss.Name;
        }

        static void Release(SensorBase sensor)
        {
            foreach (CDPDescription d in sensor.OwnedCDPDs)
                if (d != null && d.IChan != null && d.IChan.Sensor == sensor)
                    d.IChan.Release();
            foreach (InputSubsystemBase ss in Hardware.SubsystemList)
                foreach (InputBlockChannel ch in ss.Channels)
                    if (ch.Sensor == sensor)
                        ch.Release();
            sensor.OwnedCDPDs = new List<CDPDescription>();
        }

        static IEnumerable<int> SlotsOf(SensorBase s, int first)
        {
            return s.SlotCount == 4 ? new[] { first, first + 4, first + 8, first + 12 } : new[] { first };
        }

        HashSet<int> UsedSlots(InputSubsystemBase ss, SensorBase except)
        {
            HashSet<int> used = new HashSet<int>();
            foreach (SensorBase s in Sensors)
                if (s != except && s.SSName == ss.Name && s.Number >= 1)
                    used.UnionWith(SlotsOf(s, (int)s.Number));
            return used;
        }

        /// <summary>The lowest slot (from 1) whose slots are all free; a four-slot sensor needs a first slot of 1-4.</summary>
        int FreeSlot(InputSubsystemBase ss, SensorBase sensor)
        {
            HashSet<int> used = UsedSlots(ss, sensor);
            int last = sensor.SlotCount == 4 ? 4 : WSSettings.SlotCount;
            for (int n = 1; n <= last; n++)
                if (!SlotsOf(sensor, n).Any(used.Contains))
                    return n;
            throw new InvalidOperationException(ss.Name + " has no free slot for \"" + sensor.UserAssignedName + "\".");
        }

        string UniqueName(string name, SensorBase sensor)
        {
            string candidate = name;
            for (int i = 2; Sensors.Any(s => s != sensor && s.UserAssignedName == candidate); i++)
                candidate = name + " " + i;
            return candidate;
        }
    }

    [Serializable]
    public class TestConfigurationDescriptor
    {
        public TestConfigurationDescriptor() { PCC = new PipelineConfigurationCollection(); MetaTags = new List<string>(); SampleRate = 2000; PrimaryInputSSName = DFHardwareInputBlock.DaqName; }
        public string Name { get; set; }
        public int SampleRate { get; set; }
        public PipelineConfigurationCollection PCC { get; set; }
        public long PCCKey { get; set; } = -1;
        public long ThisKey { get; set; } = -1;
        public string PrimaryInputSSName { get; set; }
        public PersonRecord Subject { get; set; }
        public PersonRecord Operator { get; set; }
        public List<string> MetaTags { get; set; }
        public Image Emblem { get; set; }
        /// <summary>Seconds a rep runs before the data flow stops by itself; 0 runs until stopped.</summary>
        public int RepDuration { get; set; }

        /// <summary>Where ExportConfiguration writes and ImportConfiguration reads; when empty a file dialog asks.</summary>
        public static string TransferFilePath;

        /// <summary>Writes the configuration to a file: a readable summary, then the configuration itself as base64 on the last line.</summary>
        public static void ExportConfiguration(Base.DBTestDescriptionConfig tdc, TestConfigurationDescriptor config)
        {
            string path = TransferFilePath;
            if (string.IsNullOrEmpty(path))
                using (SaveFileDialog d = new SaveFileDialog { FileName = config.Name + ".pdaqcfg", Filter = "Configuration (*.pdaqcfg)|*.pdaqcfg" })
                {
                    if (d.ShowDialog() != DialogResult.OK) return;
                    path = d.FileName;
                }
            using (StreamWriter w = new StreamWriter(path))
            {
                w.WriteLine("Configuration: " + config.Name);
                w.WriteLine("Sample rate: " + config.SampleRate);
                w.WriteLine("Subject: " + config.Subject + "  Operator: " + config.Operator);
                if (config.PCC != null && config.PCC.Sensors != null)
                    foreach (SensorBase s in config.PCC.Sensors)
                        w.WriteLine("Sensor: " + s.UserAssignedName);
                w.WriteLine("Tags: " + string.Join(", ", config.MetaTags ?? new List<string>()));
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, config);
                    w.WriteLine(Convert.ToBase64String(ms.ToArray()));
                }
            }
        }

        /// <summary>Reads an exported file and saves it for the test as a new configuration (a taken name gets a number).</summary>
        public static void ImportConfiguration(Base.TestDefinitionBase test)
        {
            string path = TransferFilePath;
            if (string.IsNullOrEmpty(path))
                using (OpenFileDialog d = new OpenFileDialog { Filter = "Configuration (*.pdaqcfg)|*.pdaqcfg" })
                {
                    if (d.ShowDialog() != DialogResult.OK) return;
                    path = d.FileName;
                }
            string[] lines = File.ReadAllLines(path);
            TestConfigurationDescriptor config;
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(lines[lines.Length - 1])))
                config = (TestConfigurationDescriptor)new BinaryFormatter().Deserialize(ms);
            string name = config.Name;
            for (int i = 2; test.TestDescription.GetConfigsOwned(name).Count > 0; i++)
                name = config.Name + " (" + i + ")";
            config.Name = name;
            config.ThisKey = -1;
            config.PCCKey = -1;
            test.SaveConfigToDB(config);
        }
    }
}
