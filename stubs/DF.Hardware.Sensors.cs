// Stand-in for the host's sensor classes: SensorBase, the concrete sensor kinds the plug-in names, SensorList and
// CDPDescription.
// A sensor describes its channels (Chans) and, once a configuration allocates it to an input subsystem, owns one
// CDPDescription per allocated channel (OwnedCDPDs, whose IChan is that input channel). Sensors are stored with the
// configuration, so everything here is [Serializable] and holds no live hardware object (a stored IChan is written
// as the channel's identity and read back as the live channel).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Base;
using DF.Trigno;

namespace DF
{
    [Serializable]
    public class SensorBase : IEMGSnapIn
    {
        public enum ESensorDataType
        {
            kEMG,
            EMGSignal = kEMG,
            SensorEMG = kEMG,
            Force,
            Acceleration,
            Angle,
            /// <summary>Anything else (user-defined analog, EKG, triggers, synthesized).</summary>
            Other
        }

        public SensorBase()
        {
            Chans = new List<Channel>();
            OwnedCDPDs = new List<CDPDescription>();
            CalibrationRecordKey = -1;
            SlotCount = 1;
            Init = true;
            CalibrationSampleRate = InputSubsystemBase.DefaultSampleRate;
            Description = "";
            Define("Sensor", ESensorDataType.Other, -1);
            AddChan("Signal", ChannelTypes.Analog, "V", -5, 5);
        }

        /// <summary>One new sensor of each kind offered when adding a sensor (fresh objects on every call).</summary>
        public static List<SensorBase> AvailableSensorKinds()
        {
            return new List<SensorBase>
            {
                new SensorEMG(), new SensorForce(), new SensorUserDefined(), new SensorDecomp(),
                new SensorTetheredHybrid(), new SensorTetheredGoni(),
                new SensorTrignoDefault(), new SensorTrignoAvanti(), new SensorTrignoIMU(), new SensorTrignoQuattro(),
                new SensorTrignoAcc(), new SensorTrignoEKG(), new SensorTrignoFSR(), new SensorTrignoLoadCellAdapter(),
                new SensorTrignoGoniometerAdapter(), new SensorTrignoTriggerAdapter()
            };
        }

        /// <summary>The sensor's wireless type code (-1 for sensors that are not wireless).</summary>
        public static int GetTrignoSensorType(SensorBase sensor) { return sensor != null ? sensor.sensorType : -1; }

        /// <summary>The sensor kind, e.g. "Force".</summary>
        public string Name { get; protected set; }
        public string UserAssignedName { get; set; }
        public string Description { get; set; }

        SnapInDescription IEMGSnapIn.Description
        {
            get
            {
                Bitmap icon = new Bitmap(64, 64);
                using (Graphics g = Graphics.FromImage(icon))
                using (Brush b = new SolidBrush(ColorFamily.IsEmpty ? Color.Gray : ColorFamily))
                    g.FillRectangle(b, 0, 0, 64, 64);
                return new SnapInDescription(Name, Description) { Icon = icon };
            }
        }

        public List<Channel> Chans { get; set; }
        /// <summary>One per allocated channel, in the sensor's channel order (empty while not allocated).</summary>
        public List<CDPDescription> OwnedCDPDs { get; set; }
        /// <summary>Channels a configuration allocates for this sensor: its channels not hidden from the user.</summary>
        public int NumChannels { get { return Chans.Count(c => !c.HideFromUser); } }

        /// <summary>The sensor's slot on its device, from 1 (set when it is allocated, kept while de-allocated).</summary>
        public double Number { get; internal set; }
        /// <summary>Name of the input subsystem the sensor was last allocated to.</summary>
        public string SSName { get; internal set; }
        /// <summary>Slots the sensor takes on a base station (4 slots, 4 apart, for four-slot sensors).</summary>
        public int SlotCount { get; protected set; }
        public int sensorType { get; protected set; }
        public ESensorDataType SensorDataType { get; protected set; }

        public Color ColorFamily { get; set; }

        /// <summary>The family colour for channel 0, lighter for each further channel.</summary>
        public Color ColorForChannel(int chanIndex)
        {
            Color f = ColorFamily.IsEmpty ? Color.Gray : ColorFamily;
            double t = Math.Min(0.6, 0.15 * Math.Max(0, chanIndex));
            return Color.FromArgb(255, (int)(f.R + (255 - f.R) * t), (int)(f.G + (255 - f.G) * t), (int)(f.B + (255 - f.B) * t));
        }

        public Color ColorForChannel(CDPDescription cdpd)
        {
            return ColorForChannel(Math.Max(0, OwnedCDPDs.IndexOf(cdpd)));
        }

        /// <summary>Unit of the sensor's first channel.</summary>
        public string Units()
        {
            Channel c = ChanForCdpIndex(0);
            return c != null ? c.Unit : "";
        }

        /// <summary>Unit of the sensor channel that chan (an input, storage or output channel) comes from.</summary>
        public string Units(ChannelBase chan)
        {
            InputBlockChannel ic = null;
            for (int i = 0; chan != null && i < 8 && ic == null; i++, chan = chan.OriginChannel)
                ic = chan as InputBlockChannel;
            int k = ic == null ? -1 : OwnedCDPDs.FindIndex(d => d != null && d.IChan == ic);
            Channel c = k >= 0 ? ChanForCdpIndex(k) : null;
            return c != null ? c.Unit : Units();
        }

        public string UnitsShort(ChannelBase chan) { return Units(chan); }

        public bool SameUserAssignedNameAs(SensorBase other)
        {
            return other != null && string.Equals(UserAssignedName, other.UserAssignedName);
        }

        /// <summary>-1 when no calibration is chosen.</summary>
        public long CalibrationRecordKey { get; set; }
        /// <summary>No calibrations are made for sensors here.</summary>
        public IEnumerable<DBCalibrationItem> AllowedCalibrations() { return new List<DBCalibrationItem>(); }
        public bool DoingCalibration { get; set; }
        public double CalibrationSampleRate { get; protected set; }

        /// <summary>Factor 1 (values are in the channel's units already); resolution 1/65536 of the channel's range.</summary>
        public void GetCalibrationFactor(double value, int chanIndex, out double calFactor, out double resolution)
        {
            calFactor = 1.0;
            Channel c = chanIndex >= 0 && chanIndex < Chans.Count ? Chans[chanIndex] : null;
            resolution = c != null ? (c.MaxValue - c.MinValue) / 65536.0 : 0.0;
        }

        int mSamplingMode;
        /// <summary>Set while Init is false, the sensor is set up again in that mode: all its channels are active, and Init is true.</summary>
        public int SensorSamplingMode
        {
            get { return mSamplingMode; }
            set
            {
                mSamplingMode = value;
                if (Init) return;
                foreach (Channel c in Chans) c.Active = true;
                Init = true;
            }
        }

        // Settings the (WPF) sensor-mode pane edits; kept as they are.
        public int dio_1 { get; set; }
        public int dio_2 { get; set; }
        public int dio_3 { get; set; }
        public bool PryEnabled { get; set; }
        public bool OrientationEnabled { get; set; }
        public int CurrentMode { get; set; }
        public string UserSetUnits { get; set; }
        public bool Init { get; set; }

        /// <summary>Sets the plotting range of the sensor channel that chan carries.</summary>
        public void SetDefaultYRange(double min, double max, InputBlockChannel chan)
        {
            int k = OwnedCDPDs.FindIndex(d => d != null && d.IChan == chan);
            Channel c = k >= 0 ? ChanForCdpIndex(k) : null;
            if (c != null)
            {
                c.MinValue = min;
                c.MaxValue = max;
            }
        }

        /// <summary>The plotting range of Chans[chanIndex].</summary>
        public void GetDefaultYRange(ref double min, ref double max, int chanIndex, bool flag)
        {
            if (chanIndex >= 0 && chanIndex < Chans.Count)
            {
                min = Chans[chanIndex].MinValue;
                max = Chans[chanIndex].MaxValue;
            }
        }

        public override string ToString() { return UserAssignedName; }

        /// <summary>The sensor channel carried by the k-th allocated channel (the k-th channel not hidden).</summary>
        internal Channel ChanForCdpIndex(int k)
        {
            Channel c = Chans.Where(x => !x.HideFromUser).ElementAtOrDefault(k);
            return c ?? Chans.ElementAtOrDefault(k);
        }

        /// <summary>"Name: channel name" for the k-th allocated channel; just the name for a one-channel sensor.</summary>
        internal string ChannelDisplayName(int k)
        {
            Channel c = ChanForCdpIndex(k);
            return NumChannels <= 1 || c == null || string.IsNullOrEmpty(c.Name) ? UserAssignedName : UserAssignedName + ": " + c.Name;
        }

        // Describing a kind (used by the constructors).

        protected void Define(string kindName, ESensorDataType dataType, int trignoType)
        {
            Name = kindName;
            UserAssignedName = kindName;
            SensorDataType = dataType;
            sensorType = trignoType;
            Chans.Clear();
        }

        protected Channel AddChan(string name, ChannelTypes type, string unit, double min, double max, bool hidden = false)
        {
            Channel c = new Channel { Name = name, Type = type, Unit = unit, MinValue = min, MaxValue = max, chanIndex = Chans.Count };
            if (hidden)
            {
                c.HideFromUser = true;
                c.Active = false;
            }
            Chans.Add(c);
            return c;
        }

        protected void AddEmg(string name) { AddChan(name, ChannelTypes.EMG, "mV", -5, 5); }

        protected void AddAcc3()
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
                AddChan("ACC " + axis, ChannelTypes.ACC, "g", -4, 4);
        }

        protected void AddGyro3()
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
                AddChan("GYRO " + axis, ChannelTypes.GYRO, "deg/s", -250, 250);
        }

        protected void AddMag3()
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
                AddChan("MAG " + axis, ChannelTypes.MAG, "uT", -100, 100);
        }
    }

    /// <summary>One allocated channel of a sensor: the input channel (IChan) it reads. Stored with the sensor.</summary>
    [Serializable]
    public class CDPDescription
    {
        public InputBlockChannel IChan { get; set; }
        public object PCD { get; set; }

        /// <summary>A new data path reading IChan.</summary>
        public ChannelDataPath MakeCDP() { return new ChannelDataPath(this); }
    }

    /// <summary>The sensors of a configuration.</summary>
    [Serializable]
    public class SensorList : List<SensorBase>
    {
    }

    // Wired sensors.

    [Serializable]
    public class SensorEMG : SensorBase
    {
        public SensorEMG() { Define("EMG", ESensorDataType.kEMG, -1); AddEmg("EMG"); }
    }

    [Serializable]
    public class SensorForce : SensorBase
    {
        public SensorForce() { Define("Force", ESensorDataType.Force, -1); AddChan("Force", ChannelTypes.Analog, "N", 0, 500); }
    }

    [Serializable]
    public class SensorUserDefined : SensorBase
    {
        public SensorUserDefined() { Define("User Defined", ESensorDataType.Other, -1); AddChan("Signal", ChannelTypes.Analog, "V", -5, 5); }
    }

    [Serializable]
    public class SensorDecomp : SensorBase
    {
        public SensorDecomp()
        {
            Define("Decomposition EMG", ESensorDataType.kEMG, -1);
            for (int i = 1; i <= 4; i++)
                AddEmg("EMG " + i);
        }
    }

    [Serializable]
    public class SensorTetheredHybrid : SensorBase
    {
        public SensorTetheredHybrid() { Define("Tethered EMG + ACC", ESensorDataType.kEMG, -1); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTetheredGoni : SensorBase
    {
        public SensorTetheredGoni()
        {
            Define("Tethered Goniometer", ESensorDataType.Angle, -1);
            AddChan("Angle 1", ChannelTypes.Goniometer, "deg", -180, 180);
            AddChan("Angle 2", ChannelTypes.Goniometer, "deg", -180, 180);
        }
    }

    /// <summary>A trajectory played by the synthesized source (SynthesizedDataSourceSS).</summary>
    [Serializable]
    public class SensorSynthesizedWaveform : SensorBase
    {
        public SensorSynthesizedWaveform() { Define("Synthesized Waveform", ESensorDataType.Other, -1); AddChan("Trajectory", ChannelTypes.Analog, "%", 0, 100); }
        public SyntheticWaveformDescriptor SWD { get; set; }
    }

    // Wireless sensors. sensorType codes: 0-2 EMG with ACC, 3 four-slot EMG, 4 FSR, 6 load cell, 7 goniometer,
    // 8 accelerometer, 9 EKG, 10 analog, 11 IMU, 13 trigger, 14 the newer generation (IsBtGenSensor).

    [Serializable]
    public class SensorTrigno : SensorBase
    {
        public SensorTrigno() { Define("Wireless EMG", ESensorDataType.kEMG, 2); AddEmg("EMG"); }
        public bool IsBtGenSensor { get; protected set; }
    }

    [Serializable]
    public class SensorTrignoDefault : SensorTrigno
    {
        public SensorTrignoDefault() { Define("Wireless EMG + ACC", ESensorDataType.kEMG, 0); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoAvanti : SensorTrigno
    {
        public SensorTrignoAvanti() { Define("Wireless EMG + ACC, compact", ESensorDataType.kEMG, 1); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoEmg : SensorTrigno
    {
        public SensorTrignoEmg() { Define("Wireless EMG only", ESensorDataType.kEMG, 5); AddEmg("EMG"); }
    }

    [Serializable]
    public class SensorTrignoIMU : SensorTrigno
    {
        public SensorTrignoIMU() { Define("Wireless IMU", ESensorDataType.kEMG, 11); AddEmg("EMG"); AddAcc3(); AddGyro3(); AddMag3(); }
    }

    [Serializable]
    public class SensorTrignoQuattro : SensorTrigno
    {
        public SensorTrignoQuattro()
        {
            Define("Wireless 4-channel EMG", ESensorDataType.kEMG, 3);
            SlotCount = 4;
            for (int i = 1; i <= 4; i++)
                AddEmg("EMG " + i);
        }
    }

    [Serializable]
    public class SensorTrignoGalileo : SensorTrigno
    {
        public SensorTrignoGalileo()
        {
            Define("Wireless 4-channel EMG (decomposition)", ESensorDataType.kEMG, 3);
            SlotCount = 4;
            for (int i = 1; i <= 4; i++)
                AddEmg("EMG " + i);
        }
    }

    [Serializable]
    public class SensorTrignoAcc : SensorTrigno
    {
        public SensorTrignoAcc() { Define("Wireless Accelerometer", ESensorDataType.Acceleration, 8); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoDR : SensorTrigno
    {
        public SensorTrignoDR() { Define("Wireless Accelerometer (single axis)", ESensorDataType.Acceleration, 8); AddChan("ACC", ChannelTypes.ACC, "g", -4, 4); }
    }

    [Serializable]
    public class SensorTrignoEKG : SensorTrigno
    {
        public SensorTrignoEKG() { Define("Wireless EKG", ESensorDataType.Other, 9); AddChan("EKG", ChannelTypes.EKG, "mV", -5, 5); }
    }

    [Serializable]
    public class SensorTrignoMiniHead : SensorTrigno
    {
        public SensorTrignoMiniHead() { Define("Wireless Mini EMG + ACC", ESensorDataType.kEMG, 0); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoSnapLead : SensorTrigno
    {
        public SensorTrignoSnapLead() { Define("Wireless Snap-lead EMG + ACC", ESensorDataType.kEMG, 0); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoSpringContact : SensorTrigno
    {
        public SensorTrignoSpringContact() { Define("Wireless Spring-contact EMG + ACC", ESensorDataType.kEMG, 0); AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoFSR : SensorTrigno
    {
        public SensorTrignoFSR() { Define("Wireless FSR Adapter", ESensorDataType.Force, 4); AddChan("FSR", ChannelTypes.Analog, "V", 0, 5); }
    }

    [Serializable]
    public class SensorTrignoLoadCellAdapter : SensorTrigno
    {
        public SensorTrignoLoadCellAdapter() { Define("Wireless Load Cell Adapter", ESensorDataType.Force, 6); AddChan("Force", ChannelTypes.Analog, "N", 0, 500); }
    }

    /// <summary>Two angle channels with two channels between them that the user never sees.</summary>
    [Serializable]
    public class SensorTrignoGoniometerAdapter : SensorTrigno
    {
        public SensorTrignoGoniometerAdapter()
        {
            Define("Wireless Goniometer Adapter", ESensorDataType.Angle, 7);
            AddChan("Angle 1", ChannelTypes.Goniometer, "deg", -180, 180);
            AddChan("Aux 1", ChannelTypes.Analog, "V", -5, 5, true);
            AddChan("Aux 2", ChannelTypes.Analog, "V", -5, 5, true);
            AddChan("Angle 2", ChannelTypes.Goniometer, "deg", -180, 180);
        }
    }

    [Serializable]
    public class SensorTrignoTriggerAdapter : SensorTrigno
    {
        public SensorTrignoTriggerAdapter() { Define("Wireless Trigger Adapter", ESensorDataType.Other, 13); AddChan("Trigger", ChannelTypes.Analog, "V", 0, 5); }
    }

    // The newer generation: one sensor that reports its own channel set.

    [Serializable]
    public class SensorTrignoBtMiniHead : SensorTrigno
    {
        public SensorTrignoBtMiniHead() { Define("Wireless Mini EMG + ACC (new generation)", ESensorDataType.kEMG, 14); IsBtGenSensor = true; AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoBtSnapLead : SensorTrigno
    {
        public SensorTrignoBtSnapLead() { Define("Wireless Snap-lead EMG + ACC (new generation)", ESensorDataType.kEMG, 14); IsBtGenSensor = true; AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoBtSpringContact : SensorTrigno
    {
        public SensorTrignoBtSpringContact() { Define("Wireless Spring-contact EMG + ACC (new generation)", ESensorDataType.kEMG, 14); IsBtGenSensor = true; AddEmg("EMG"); AddAcc3(); }
    }

    [Serializable]
    public class SensorTrignoBtEKG : SensorTrigno
    {
        public SensorTrignoBtEKG() { Define("Wireless EKG (new generation)", ESensorDataType.Other, 14); IsBtGenSensor = true; AddChan("EKG", ChannelTypes.EKG, "mV", -5, 5); }
    }

    [Serializable]
    public class SensorTrignoBtFSR : SensorTrigno
    {
        public SensorTrignoBtFSR() { Define("Wireless FSR Adapter (new generation)", ESensorDataType.Force, 14); IsBtGenSensor = true; AddChan("FSR", ChannelTypes.Analog, "V", 0, 5); }
    }

    [Serializable]
    public class SensorTrignoBtLoadCellAdapter : SensorTrigno
    {
        public SensorTrignoBtLoadCellAdapter() { Define("Wireless Load Cell Adapter (new generation)", ESensorDataType.Force, 14); IsBtGenSensor = true; AddChan("Force", ChannelTypes.Analog, "N", 0, 500); }
    }

    [Serializable]
    public class SensorTrignoBtGoniometerAdapter : SensorTrigno
    {
        public SensorTrignoBtGoniometerAdapter() { Define("Wireless Goniometer Adapter (new generation)", ESensorDataType.Angle, 14); IsBtGenSensor = true; AddChan("Angle", ChannelTypes.Goniometer, "deg", -180, 180); }
    }

    [Serializable]
    public class SensorTrignoBtAnalogAdapter : SensorTrigno
    {
        public SensorTrignoBtAnalogAdapter() { Define("Wireless Analog Adapter (new generation)", ESensorDataType.Other, 14); IsBtGenSensor = true; AddChan("Analog", ChannelTypes.Analog, "V", -5, 5); }
    }
}
