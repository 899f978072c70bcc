// Stand-in for the host's wireless-sensor namespace DF.Trigno: the per-channel description a sensor carries
// (Channel, ChannelTypes) and the base-station settings (WSSettingsManager, WSSettings), which here are only kept
// in memory and recorded when saved.
using System;
using System.Collections.Generic;

namespace DF.Trigno
{
    /// <summary>One channel of a sensor as the sensor describes it (kind, unit, range, rate). Stored with the
    /// configuration, so it holds no reference to live hardware.</summary>
    [Serializable]
    public class Channel
    {
        public Channel() { Active = true; InternalGain = 1.0; SamplesPerFrame = 27; Fs = 27 * 74.07407407407408; }

        public bool Active { get; set; }
        public bool HideFromUser { get; set; }
        /// <summary>Position of this channel in its sensor's Chans list.</summary>
        public int chanIndex { get; set; }
        public string Unit { get; set; }
        public string Name { get; set; }
        /// <summary>Nominal sample rate in Hz (SamplesPerFrame frames of 74.074 Hz; 27 gives 2000 Hz).</summary>
        public double Fs { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public ChannelTypes Type { get; set; }
        public double InternalGain { get; set; }
        public double SamplesPerFrame { get; set; }
    }

    /// <summary>Kinds of sensor channel. Spellings the code uses for one kind share one value.
    /// Analog is this stand-in's kind for plain analog channels (force, trigger, user defined).</summary>
    public enum ChannelTypes
    {
        EMG,
        EVRELIX_EMG,
        Gyro,
        GYRO = Gyro,
        GY = Gyro,
        Accel,
        ACC = Accel,
        Goniometer,
        TriAxis,
        DecompTrigger,
        MAG,
        MGN = MAG,
        MG2,
        EKG,
        PRIMARY_ENVELOPE,
        SECONDARY_ENVELOPE,
        AC_ENVELOPE,
        Analog
    }

    /// <summary>The base stations' settings: two banks (base 0 for sensors 1-16, base 1 for 17-32).</summary>
    public class WSSettingsManager
    {
        static WSSettingsManager sInstance;
        public static WSSettingsManager Get() { return sInstance ?? (sInstance = new WSSettingsManager()); }

        public WSSettingsManager()
        {
            Settings = new List<WSSettings> { new WSSettings(), new WSSettings() };
            SavedBases = new List<int>();
        }

        public List<WSSettings> Settings { get; private set; }

        /// <summary>Base indexes passed to SaveSettings, in call order (there is no device to send them to).</summary>
        public List<int> SavedBases { get; private set; }

        public void SaveSettings(bool flag, int baseIndex) { SavedBases.Add(baseIndex); }
    }

    /// <summary>One base station's settings: per-slot digital outputs and sampling modes, and the channel masks.</summary>
    public class WSSettings
    {
        public const int SlotCount = 16;

        public int[] DigitalOutput1 { get; } = new int[SlotCount];
        public int[] DigitalOutput2 { get; } = new int[SlotCount];
        public int[] DigitalOutput3 { get; } = new int[SlotCount];
        public int[] SensorSampleMode { get; } = new int[SlotCount];
        public ushort AoHf { get; set; }
        public ushort AoLf1 { get; set; }
        public ushort AoLf2 { get; set; }
        public ushort AoLf3 { get; set; }
    }
}
