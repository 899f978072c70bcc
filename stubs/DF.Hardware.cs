// Stand-in for the host's hardware input layer: the input block, its input subsystems (a wireless base station,
// a DAQ card, a synthesized-waveform source) and their channels. The samples a subsystem delivers come from a CSV
// file named by the environment variable PDAQ_SAMPLES_CSV (one column per allocated channel, in channel order;
// one row per sample; read again from the top when it ends); with no file, zeros.
//
// Contract for the data-flow engine: InputSubsystemBase.ReadNextFrame() advances one sample on all of that
// subsystem's channels (call it SampleRate times per second of data), InputSubsystemBase.Rewind() goes back to the
// first sample (call it when data flow starts), and InputBlockChannel.LatestValue is that channel's latest sample
// plus its ExternalOffset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace DF
{
    public enum EDFChannelDataType
    {
        eDFAnalog
    }

    public interface IStartTriggerProvider
    {
        string StartTriggerProviderName();
    }

    public interface IStopTriggerProvider
    {
        string StopTriggerProviderName();
    }

    /// <summary>Any channel of the data flow (input, storage, output).</summary>
    [Serializable]
    public class ChannelBase
    {
        public virtual string Name { get; set; }
        /// <summary>Offset added to every sample this channel delivers (offset compensation subtracts the measured
        /// mean from it, which brings the next measurement to zero).</summary>
        public float ExternalOffset { get; set; }
        public ChannelBase OriginChannel { get; set; }
        [field: NonSerialized]
        public List<ChannelDataPath> OwnerCDPs { get; set; }
    }

    /// <summary>One channel of an input subsystem. Live hardware: when a configuration is stored, only the
    /// channel's identity (subsystem name, position) is written, and reading it back gives the live channel.</summary>
    [Serializable]
    public class InputBlockChannel : ChannelBase, ISerializable
    {
        string mLabel;
        string mMissingSSName;
        double mRaw;

        internal InputBlockChannel(InputSubsystemBase ss, int index)
        {
            Subsystem = ss;
            Index = index;
            ExternalGain = 1.0;
            OriginChannel = this;
            OwnerCDPs = new List<ChannelDataPath>();
        }

        /// <summary>The subsystem this channel belongs to (null for a channel of a device that is not present).</summary>
        public InputSubsystemBase Subsystem { get; private set; }
        /// <summary>Position on the subsystem, from 0.</summary>
        public int Index { get; private set; }
        /// <summary>The sensor this channel is allocated to, or null.</summary>
        public SensorBase Sensor { get; private set; }
        int mSensorChannel;

        /// <summary>The channel's number within the sensor it is allocated to (0 for the sensor's first channel), so
        /// that sensor.Chans can be indexed by it; the position on the subsystem while unallocated.</summary>
        public int Number { get { return Sensor != null ? mSensorChannel : Index; } }
        public bool Allocated { get { return Sensor != null; } }

        /// <summary>"Ch 3": the channel's label on its device.</summary>
        public string Label { get { return mLabel ?? "Ch " + (Index + 1); } }
        public override string Name { get { return DisplayName; } set { mLabel = value; } }
        /// <summary>"Sensor name: channel name" ("Sensor name" for a one-channel sensor) while allocated, else the label.</summary>
        public string DisplayName
        {
            get
            {
                if (Sensor == null)
                    return Label;
                return Sensor.ChannelDisplayName(mSensorChannel);
            }
        }
        /// <summary>"Device Ch 3".</summary>
        public string FullDisplayName
        {
            get { return (Subsystem != null ? Subsystem.Name : mMissingSSName + " (not present)") + " " + Label; }
        }

        public bool AcCouple { get; set; }
        public bool LineNoiseReject { get; set; }
        public bool MotionArtifactSupress { get; set; }
        /// <summary>Gain of an amplifier in front of the channel; kept, not applied to the samples.</summary>
        public double ExternalGain { get; set; }
        public double PerChannelSampleRate { get { return Subsystem != null ? Subsystem.SampleRate : InputSubsystemBase.DefaultSampleRate; } }

        /// <summary>The latest sample read by the subsystem's ReadNextFrame, plus ExternalOffset.</summary>
        public double LatestValue { get { return mRaw + ExternalOffset; } }

        internal void SetRaw(double value) { mRaw = value; }

        internal void AllocateTo(SensorBase sensor, int channelInSensor)
        {
            Sensor = sensor;
            mSensorChannel = channelInSensor;
        }

        internal void Release()
        {
            Sensor = null;
            mSensorChannel = 0;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(InputBlockChannelRef));
            info.AddValue("ss", Subsystem != null ? Subsystem.Name : mMissingSSName);
            info.AddValue("index", Index);
        }

        static readonly Dictionary<string, InputBlockChannel> sMissing = new Dictionary<string, InputBlockChannel>();

        /// <summary>The live channel with this identity; for a device that is not present, one stand-alone channel
        /// per identity.</summary>
        internal static InputBlockChannel Find(string ssName, int index)
        {
            InputSubsystemBase ss = DFHardwareInputBlock.Live.SSForName(ssName);
            if (ss != null && index >= 0 && index < ss.Channels.Count)
                return ss.Channels[index];
            lock (sMissing)
            {
                string key = ssName + "#" + index;
                InputBlockChannel ch;
                if (!sMissing.TryGetValue(key, out ch))
                    sMissing[key] = ch = new InputBlockChannel(null, index) { mMissingSSName = ssName };
                return ch;
            }
        }
    }

    /// <summary>What a stored InputBlockChannel becomes: on reading, it is replaced by the live channel.</summary>
    [Serializable]
    sealed class InputBlockChannelRef : ISerializable, IObjectReference
    {
        readonly string mSS;
        readonly int mIndex;

        InputBlockChannelRef(SerializationInfo info, StreamingContext context)
        {
            mSS = info.GetString("ss");
            mIndex = info.GetInt32("index");
        }

        public object GetRealObject(StreamingContext context) { return InputBlockChannel.Find(mSS, mIndex); }

        public void GetObjectData(SerializationInfo info, StreamingContext context) { throw new NotSupportedException(); }
    }

    /// <summary>An input device with a fixed set of channels that sensors are allocated to.</summary>
    public class InputSubsystemBase
    {
        public const string SamplesCsvVariable = "PDAQ_SAMPLES_CSV";
        public const double DefaultSampleRate = 2000;

        readonly List<InputBlockChannel> mChannels = new List<InputBlockChannel>();
        readonly object mLock = new object();
        List<double[]> mRows;
        string mRowsPath;
        int mNextRow;

        protected InputSubsystemBase(string name, string deviceName, int channelCount)
        {
            Name = name;
            DeviceName = deviceName;
            ChannelType = EDFChannelDataType.eDFAnalog;
            for (int i = 0; i < channelCount; i++)
                mChannels.Add(new InputBlockChannel(this, i));
        }

        public string Name { get; private set; }
        public string DeviceName { get; private set; }
        public EDFChannelDataType ChannelType { get; private set; }
        public IStartTriggerProvider StartTriggerProvider { get; set; }
        public IStopTriggerProvider StopTriggerProvider { get; set; }

        internal List<InputBlockChannel> Channels { get { return mChannels; } }

        public IEnumerable<InputBlockChannel> MyChannels() { return mChannels.ToList(); }

        public int CountMyAllocatedChannels() { return mChannels.Count(c => c.Allocated); }

        /// <summary>Samples per second on every channel: the data-flow rate when one is set (above 1), else 2000.</summary>
        public virtual double SampleRate
        {
            get
            {
                int rate = DFController.Get().SampleRate;
                return rate > 1 ? rate : DefaultSampleRate;
            }
        }

        /// <summary>Goes back to the first sample (and reads the sample file again).</summary>
        public void Rewind()
        {
            lock (mLock)
            {
                mRows = null;
                mNextRow = 0;
                OnRewind();
            }
        }

        /// <summary>Advances one sample on all channels: allocated channels take the next row's columns in channel
        /// order, unallocated ones 0.</summary>
        public void ReadNextFrame()
        {
            lock (mLock)
            {
                ProduceFrame();
            }
        }

        protected virtual void OnRewind() { }

        protected virtual void ProduceFrame()
        {
            string path = Environment.GetEnvironmentVariable(SamplesCsvVariable);
            if (mRows == null || path != mRowsPath)
            {
                mRows = ReadSamplesFile(path);
                mRowsPath = path;
                mNextRow = 0;
            }
            double[] row = null;
            if (mRows.Count > 0)
            {
                if (mNextRow >= mRows.Count)
                    mNextRow = 0;
                row = mRows[mNextRow++];
            }
            int column = 0;
            foreach (InputBlockChannel ch in mChannels)
            {
                if (ch.Allocated)
                {
                    ch.SetRaw(row != null && column < row.Length ? row[column] : 0.0);
                    column++;
                }
                else
                    ch.SetRaw(0.0);
            }
        }

        /// <summary>Rows of numbers separated by commas, semicolons, tabs or spaces (invariant culture). Lines with
        /// no number (a header) are skipped, an empty or unreadable cell is 0. No file gives no rows.</summary>
        static List<double[]> ReadSamplesFile(string path)
        {
            List<double[]> rows = new List<double[]>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return rows;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cells = line.IndexOfAny(new[] { ',', ';', '\t' }) >= 0
                    ? line.Split(new[] { ',', ';', '\t' })
                    : line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double[] values = new double[cells.Length];
                bool any = false;
                for (int i = 0; i < cells.Length; i++)
                {
                    double v;
                    if (double.TryParse(cells[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    {
                        values[i] = v;
                        any = true;
                    }
                }
                if (any)
                    rows.Add(values);
            }
            return rows;
        }

        public override string ToString() { return Name; }
    }

    /// <summary>A wireless EMG base station with 16 channels.</summary>
    public class TrignoAInSS : InputSubsystemBase, IStartTriggerProvider, IStopTriggerProvider
    {
        public TrignoAInSS(string name, int channelCount) : base(name, name, channelCount)
        {
            HWControl = new TrignoHWControl(this);
        }

        public TrignoHWControl HWControl { get; private set; }

        /// <summary>The base station runs at 2000 samples per second whatever the configured rate.</summary>
        public override double SampleRate { get { return DefaultSampleRate; } }

        public string StartTriggerProviderName() { return Name + " start input"; }
        public string StopTriggerProviderName() { return Name + " stop input"; }
    }

    /// <summary>The base station's settings panel.</summary>
    public class TrignoHWControl
    {
        readonly TrignoAInSS mSS;

        public TrignoHWControl(TrignoAInSS ss) { mSS = ss; }

        public Control GetConfigControl(bool flag)
        {
            Panel panel = new Panel();
            panel.Controls.Add(new Label
            {
                Text = mSS.Name + ": " + mSS.MyChannels().Count() + " channels, " + mSS.SampleRate + " samples/s.",
                Dock = DockStyle.Top,
                AutoSize = true
            });
            return panel;
        }

        public void CloseConfigControl() { }
    }

    /// <summary>A DAQ card's analog inputs.</summary>
    public class DaqMxAInSS : InputSubsystemBase
    {
        public DaqMxAInSS(string name, string deviceName, int channelCount) : base(name, deviceName, channelCount) { }
    }

    /// <summary>A source that plays the trajectory (SyntheticWaveformDescriptor) of each SensorSynthesizedWaveform
    /// allocated to it, timed by MasterTimeSubsystem's rate; values are clipped to +-Vmax.</summary>
    public class SynthesizedDataSourceSS : InputSubsystemBase
    {
        long mFrame;

        public SynthesizedDataSourceSS(string name, int channelCount) : base(name, name, channelCount)
        {
            StreamData = true;
            Vmax = 10f;
        }

        /// <summary>Kept only; this source never streams on its own clock.</summary>
        public bool StreamData { get; set; }
        public InputSubsystemBase MasterTimeSubsystem { get; set; }
        public float Vmax { get; set; }

        public override double SampleRate
        {
            get { return MasterTimeSubsystem != null && MasterTimeSubsystem != this ? MasterTimeSubsystem.SampleRate : base.SampleRate; }
        }

        protected override void OnRewind() { mFrame = 0; }

        protected override void ProduceFrame()
        {
            double t = mFrame / SampleRate;
            foreach (InputBlockChannel ch in Channels)
            {
                SensorSynthesizedWaveform s = ch.Sensor as SensorSynthesizedWaveform;
                double v = s != null && s.SWD != null ? s.SWD.ValueAt(t) : 0.0;
                ch.SetRaw(Math.Max(-Vmax, Math.Min(Vmax, v)));
            }
            mFrame++;
        }
    }

    /// <summary>A trajectory: (time in seconds, value) vertices joined by straight lines, holding the first value
    /// before the first vertex and the last value after the last one.</summary>
    [Serializable]
    public class SyntheticWaveformDescriptor
    {
        readonly List<double> mTimes = new List<double>();
        readonly List<double> mValues = new List<double>();

        /// <summary>Reads a text file with one "time,value" pair per line (seconds, rising times; commas, semicolons,
        /// tabs or spaces between; invariant culture). Blank lines, lines starting with '#' and a header line are
        /// skipped. Throws if the file is missing or holds no vertex.</summary>
        public static SyntheticWaveformDescriptor ReadFromFile(string path)
        {
            SyntheticWaveformDescriptor swd = new SyntheticWaveformDescriptor();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] cells = line.Split(new[] { ',', ';', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double t, v;
                if (cells.Length < 2
                    || !double.TryParse(cells[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t)
                    || !double.TryParse(cells[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    if (swd.mTimes.Count == 0)
                        continue;   // a header before the first vertex
                    throw new FormatException("Line " + lineNo + " of " + path + " is not \"time,value\".");
                }
                if (swd.mTimes.Count > 0 && t < swd.mTimes[swd.mTimes.Count - 1])
                    throw new FormatException("Line " + lineNo + " of " + path + ": times must not go back.");
                swd.mTimes.Add(t);
                swd.mValues.Add(v);
            }
            if (swd.mTimes.Count == 0)
                throw new FormatException(path + " holds no \"time,value\" vertex.");
            return swd;
        }

        /// <summary>Delays the trajectory by delaySec (holding its first value meanwhile) and, if it ends before
        /// delaySec + runTime, holds its last value until then.</summary>
        public void AddInitialDelay(int delaySec, int runTime)
        {
            if (mTimes.Count == 0)
                return;
            for (int i = 0; i < mTimes.Count; i++)
                mTimes[i] += delaySec;
            if (mTimes[0] > 0)
            {
                mTimes.Insert(0, 0.0);
                mValues.Insert(0, mValues[0]);
            }
            double end = delaySec + runTime;
            if (mTimes[mTimes.Count - 1] < end)
            {
                mTimes.Add(end);
                mValues.Add(mValues[mValues.Count - 1]);
            }
        }

        /// <summary>The trajectory's value at time t (seconds).</summary>
        public double ValueAt(double t)
        {
            if (mTimes.Count == 0)
                return 0.0;
            if (t <= mTimes[0])
                return mValues[0];
            for (int i = 1; i < mTimes.Count; i++)
            {
                if (t <= mTimes[i])
                {
                    double span = mTimes[i] - mTimes[i - 1];
                    return span <= 0 ? mValues[i] : mValues[i - 1] + (mValues[i] - mValues[i - 1]) * (t - mTimes[i - 1]) / span;
                }
            }
            return mValues[mValues.Count - 1];
        }
    }

    /// <summary>The hardware input block: the input subsystems present. The last one made is the live one
    /// (Get() makes it if none is).</summary>
    public class DFHardwareInputBlock
    {
        public const string TrignoName = "Trigno Base Station";
        public const string DaqName = "DAQ Dev1";
        public const string SynthesizedName = "Synthesized Waveform";
        public const int ChannelsPerDevice = 16;

        static DFHardwareInputBlock sCurrent;

        public static DFHardwareInputBlock Get() { return sCurrent ?? new DFHardwareInputBlock(); }

        /// <summary>The block the data-flow controller uses (the one src sees), else Get().</summary>
        internal static DFHardwareInputBlock Live
        {
            get { return DFController.Get().DFHardwareInputBlock ?? Get(); }
        }

        public DFHardwareInputBlock()
        {
            SubsystemList = new List<InputSubsystemBase>();
            RefreshSubsystemList(null);
            sCurrent = this;
        }

        /// <summary>The base station first (the only trigger provider; the runners ask every subsystem in order), then
        /// the DAQ card, then the synthesized source.</summary>
        public List<InputSubsystemBase> SubsystemList { get; private set; }

        public InputSubsystemBase SSForName(string name)
        {
            return SubsystemList.FirstOrDefault(ss => ss.Name == name);
        }

        /// <summary>Adds any of the standard devices that is missing; those present are kept as they are.</summary>
        public void RefreshSubsystemList(object arg)
        {
            if (SSForName(TrignoName) == null)
                SubsystemList.Insert(0, new TrignoAInSS(TrignoName, ChannelsPerDevice));
            if (SSForName(DaqName) == null)
                SubsystemList.Insert(Math.Min(1, SubsystemList.Count), new DaqMxAInSS(DaqName, "Dev1", ChannelsPerDevice));
            if (SSForName(SynthesizedName) == null)
                SubsystemList.Add(new SynthesizedDataSourceSS(SynthesizedName, 4));
        }
    }
}
