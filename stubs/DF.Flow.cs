// Stand-in for the host's data-flow engine: the controller that moves samples in real time (on a Windows Forms timer)
// from the input channels through each channel data path's input filters into storage, then through its output filters
// to the outputs; plus the filter stacks, storage, output manager, plain plot outputs and containers, time axis and markers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Base;
using Utilities;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PDaqTest.Tests")]

namespace DF
{
    // ------------------------------------------------------------------ paths and filters

    /// <summary>One channel's way through the flow: source channel, input filters, storage, output filters, strips.</summary>
    [Serializable]
    public class ChannelDataPath
    {
        public ChannelDataPath()
        {
            InputFilterStackBlock = new FilterStackRef();
            OutputFilterStackBlock = new FilterStackRef();
            OutputManagerBlock = new CDPOutputManager();
            OutputManagerBlock.Owner = this;
        }

        /// <summary>A path that reads the description's input channel.</summary>
        public ChannelDataPath(CDPDescription cdpd) : this()
        {
            if (cdpd == null) return;
            IChan = cdpd.IChan;
            PCD = cdpd.PCD;
            if (IChan != null) Name = IChan.DisplayName ?? IChan.Name;
        }

        public string Name { get; set; }

        SensorBase mSensor;
        /// <summary>The sensor the path's channel is allocated to (its input channel's sensor unless set).</summary>
        public SensorBase Sensor
        {
            get
            {
                if (mSensor != null) return mSensor;
                var ch = IChan ?? mSource;
                return ch == null ? null : ch.Sensor;
            }
            set { mSensor = value; }
        }

        public object PCD { get; set; }
        /// <summary>The input channel whose LatestValue this path reads each frame.</summary>
        public InputBlockChannel IChan { get; set; }
        public FilterStackRef InputFilterStackBlock { get; }
        public FilterStackRef OutputFilterStackBlock { get; }
        public CDPOutputManager OutputManagerBlock { get; }

        public enum EStripType
        {
            kOperator
        }

        [NonSerialized] internal InputBlockChannel mSource;
        [NonSerialized] internal List<float> mStored;
        [NonSerialized] internal List<float> mOutput;

        /// <summary>The input channel: IChan, or the channel of the input block that lists this path among its OwnerCDPs.</summary>
        internal InputBlockChannel FindSource(DFHardwareInputBlock hw)
        {
            if (IChan != null) return IChan;
            if (hw == null || hw.SubsystemList == null) return null;
            foreach (var ss in hw.SubsystemList)
            {
                var chans = ss == null ? null : ss.MyChannels();
                if (chans == null) continue;
                foreach (var ch in chans)
                    if (ch != null && ch.OwnerCDPs != null && ch.OwnerCDPs.Contains(this)) return ch;
            }
            return null;
        }

        /// <summary>Moves the source channel's latest sample along the path.</summary>
        internal void Process()
        {
            double x = mSource == null ? 0 : mSource.LatestValue;
            foreach (var f in InputFilterStackBlock.FilterInstances) if (f != null) x = f.Apply(this, x);
            if (mStored != null) mStored.Add((float)x);
            foreach (var f in OutputFilterStackBlock.FilterInstances) if (f != null) x = f.Apply(this, x);
            if (mOutput != null) mOutput.Add((float)x);
            foreach (var s in OutputManagerBlock.Strips) s.Latest = x;
        }

        internal void ResetFilters()
        {
            foreach (var f in InputFilterStackBlock.FilterInstances) if (f != null) f.ResetStates();
            foreach (var f in OutputFilterStackBlock.FilterInstances) if (f != null) f.ResetStates();
        }
    }

    /// <summary>A filter; its state is kept separately for every path it is used on.</summary>
    [Serializable]
    public class DFFilterBase
    {
        [NonSerialized] Dictionary<ChannelDataPath, object> mStates;

        internal double Apply(ChannelDataPath path, double x)
        {
            if (mStates == null) mStates = new Dictionary<ChannelDataPath, object>();
            object state;
            if (!mStates.TryGetValue(path, out state))
            {
                state = NewState();
                mStates[path] = state;
            }
            return Compute(state, x);
        }

        internal void ResetStates() { mStates = null; }

        protected internal virtual object NewState() { return null; }
        protected internal virtual double Compute(object state, double x) { return x; }
    }

    /// <summary>The controller's list of filter instances in use (input or output side).</summary>
    public class FilterStackBlock
    {
        internal readonly List<DFFilterBase> Filters = new List<DFFilterBase>();

        public void ClearStack() { Filters.Clear(); }

        public DFFilterBase AddFilter(DFFilterBase filter)
        {
            if (filter != null && !Filters.Contains(filter)) Filters.Add(filter);
            return filter;
        }
    }

    /// <summary>The filters of one path, applied in list order.</summary>
    [Serializable]
    public class FilterStackRef
    {
        public List<DFFilterBase> FilterInstances { get; } = new List<DFFilterBase>();
    }

    // ------------------------------------------------------------------ controller

    public class DFController
    {
        static DFController sInstance;
        public static DFController Get() { return sInstance ?? (sInstance = new DFController()); }

        public event EventHandler<TimeTickEventArgs> TimeTick;

        public Base.TestDefinitionBase CurrentTest { get; set; }

        DFHardwareInputBlock mHardware;
        public DFHardwareInputBlock DFHardwareInputBlock
        {
            get { return mHardware ?? DFHardwareInputBlock.Get(); }
            set { mHardware = value; }
        }

        public StorageManagerBlock DFStorageManagerBlock { get; } = new StorageManagerBlock();
        public FilterStackBlock DFInputFilterStackBlock { get; } = new FilterStackBlock();
        public FilterStackBlock DFOutputFilterStackBlock { get; } = new FilterStackBlock();
        public DFOutputManager DFOutputManagerBlock { get; } = new DFOutputManager();
        public List<ChannelDataPath> CDPList { get; } = new List<ChannelDataPath>();

        /// <summary>Master sample rate in samples per second. Every path is fed at this rate; a rate of 1 or less
        /// (the base station's "native rate" setting) feeds the paths at the channels' 2000 per second.</summary>
        public int SampleRate { get; set; } = 2000;

        /// <summary>Data time of the current (or last) run, in samples at SampleRate.</summary>
        public SampleTime CurrentDFTime
        {
            get
            {
                long frames = Interlocked.Read(ref mFrames);
                return new SampleTime(mFeedRate == mMasterRate ? frames : frames * (double)mMasterRate / mFeedRate);
            }
        }

        public bool ReadyToPlay { get; private set; }
        public bool DataFlowing { get; private set; }
        public string ThisRunSampleDataPath { get; set; }
        public string ThisRunAVDataPath { get; set; }

        System.Windows.Forms.Timer mTimer;
        readonly Stopwatch mClock = new Stopwatch();
        long mFrames;          // frames delivered in this run
        long mLimitFrames;     // RepDuration in frames, 0 = no limit
        int mFeedRate = 2000;  // frames per second fed to the paths (= samples per second of every stored channel)
        int mMasterRate = 2000;
        bool mStarted;
        bool mPaused;
        long mLastRepaintMs = -1000;
        SynchronizationContext mUiContext;
        Thread mUiThread;

        internal bool Paused { get { return mPaused; } }

        internal static int FeedRateFor(int sampleRate)
        {
            return sampleRate > 1 ? sampleRate : (int)InputSubsystemBase.DefaultSampleRate;
        }

        /// <summary>Frames per second fed to the paths in this run (before any run: what SampleRate gives).</summary>
        internal int FeedRate { get { return mStarted ? mFeedRate : FeedRateFor(SampleRate); } }

        /// <summary>Frames fed in this run; a stored channel's sample index.</summary>
        internal long Frames { get { return Interlocked.Read(ref mFrames); } }

        /// <summary>Length of the time axis of this run in frames: RepDuration, or what has flowed (at least 10 s).</summary>
        internal long RunLengthFrames
        {
            get
            {
                long nominal = mLimitFrames > 0 ? mLimitFrames : 10L * FeedRate;
                return Math.Max(Frames, nominal);
            }
        }

        public void ClearConfigurationLists()
        {
            if (DataFlowing) Halt(false);
            CDPList.Clear();
            DFOutputManagerBlock.Clear();
            DFStorageManagerBlock.ClearLive();
            ReadyToPlay = false;
        }

        public void AddCDP(ChannelDataPath cdp)
        {
            if (cdp != null && !CDPList.Contains(cdp)) CDPList.Add(cdp);
        }

        public void PrepForRun()
        {
            foreach (var cdp in CDPList) cdp.mSource = cdp.FindSource(DFHardwareInputBlock);
            DFStorageManagerBlock.Prepare(CDPList);
            DFOutputManagerBlock.Prepare(CDPList);
            ReadyToPlay = !DataFlowing;
        }

        /// <summary>Starts the flow; false when it is already flowing or not prepared (PrepForRun).</summary>
        public bool StartDF()
        {
            if (DataFlowing || !ReadyToPlay) return false;

            mMasterRate = Math.Max(1, SampleRate);
            mFeedRate = FeedRateFor(SampleRate);
            mStarted = true;
            int repSeconds = 0;
            var test = CurrentTest;
            if (test != null && test.TCD != null) repSeconds = test.TCD.RepDuration;
            mLimitFrames = repSeconds > 0 ? (long)repSeconds * mFeedRate : 0;
            Interlocked.Exchange(ref mFrames, 0);

            var subsystems = DFHardwareInputBlock.SubsystemList;
            if (subsystems != null)
                foreach (var ss in subsystems)
                    if (ss != null) ss.Rewind();
            foreach (var cdp in CDPList)
            {
                cdp.mSource = cdp.FindSource(DFHardwareInputBlock);
                cdp.ResetFilters();
            }
            DFStorageManagerBlock.BeginRun(CDPList);
            DFOutputManagerBlock.BeginRun(CDPList);

            mUiContext = SynchronizationContext.Current;
            mUiThread = Thread.CurrentThread;
            if (mTimer == null)
            {
                mTimer = new System.Windows.Forms.Timer();
                mTimer.Interval = 20;
                mTimer.Tick += (s, e) => OnTimerTick();
            }
            mPaused = false;
            DataFlowing = true;
            ReadyToPlay = false;
            mClock.Reset();
            mClock.Start();
            mTimer.Start();
            return true;
        }

        /// <summary>Stops the flow and reports HandleStoppedDF to the current test.</summary>
        public void StopDF() { Halt(true); }

        /// <summary>Stops the flow without reporting it.</summary>
        public void CancelDF() { Halt(false); }

        /// <summary>Pauses a flowing run, or resumes a paused one. DataFlowing stays true; paused time is not data time.</summary>
        public void PauseOrResumeDF()
        {
            if (!DataFlowing) return;
            if (mPaused)
            {
                mPaused = false;
                mClock.Start();
            }
            else
            {
                mPaused = true;
                mClock.Stop();
            }
        }

        public void EnterChartPlotterMode() { }
        public void LeaveChartPlotterMode() { }

        void OnTimerTick()
        {
            if (!DataFlowing) return;
            if (!mPaused)
            {
                long due = (long)(mClock.Elapsed.TotalSeconds * mFeedRate);
                if (mLimitFrames > 0 && due > mLimitFrames) due = mLimitFrames;
                while (Interlocked.Read(ref mFrames) < due) DeliverFrame();
            }
            AfterFrames(false);
        }

        /// <summary>Delivers count frames at once, whatever the clock says (for tests); raises TimeTick and stops at RepDuration.</summary>
        internal void DeliverFrames(int count)
        {
            if (!DataFlowing) return;
            for (int i = 0; i < count; i++)
            {
                if (mLimitFrames > 0 && Interlocked.Read(ref mFrames) >= mLimitFrames) break;
                DeliverFrame();
            }
            AfterFrames(true);
        }

        void DeliverFrame()
        {
            var list = DFHardwareInputBlock.SubsystemList;
            if (list != null)
                foreach (var ss in list)
                    if (ss != null) ss.ReadNextFrame();
            foreach (var cdp in CDPList) cdp.Process();
            Interlocked.Increment(ref mFrames);
        }

        void AfterFrames(bool forceRepaint)
        {
            var handler = TimeTick;
            if (handler != null && Interlocked.Read(ref mFrames) > 0)
                handler(this, new TimeTickEventArgs
                {
                    mTickType = ETimeTickFunction.StaticIINotPlayback,
                    mNewCurrentTickTime = CurrentDFTime.Samples
                });

            long ms = Environment.TickCount;
            if (forceRepaint || ms - mLastRepaintMs >= 50 || ms < mLastRepaintMs)
            {
                mLastRepaintMs = ms;
                DFOutputManagerBlock.Repaint();
            }

            if (DataFlowing && mLimitFrames > 0 && Interlocked.Read(ref mFrames) >= mLimitFrames) Halt(true);
        }

        void Halt(bool report)
        {
            if (!DataFlowing) return;
            if (mTimer != null) mTimer.Stop();
            mClock.Stop();
            mPaused = false;
            DataFlowing = false;
            ReadyToPlay = true;
            var test = CurrentTest;
            // A preview run keeps no samples; the flag holds for that run only.
            if (test == null || !test.IsPreviewRun) DFStorageManagerBlock.EndRun();
            if (test != null) test.IsPreviewRun = false;
            DFOutputManagerBlock.Repaint();
            if (!report) return;

            if (test == null) return;
            if (mUiContext != null && Thread.CurrentThread != mUiThread)
                mUiContext.Post(_ => test.HandleStoppedDF(), null);
            else
                test.HandleStoppedDF();
        }

        public enum ETimeTickFunction
        {
            StaticIINotPlayback
        }

        public class TimeTickEventArgs : EventArgs
        {
            public ETimeTickFunction mTickType;
            /// <summary>Data time in samples at the master rate.</summary>
            public double mNewCurrentTickTime;
        }
    }

    // ------------------------------------------------------------------ storage and read-back

    /// <summary>The stored (input-filtered) samples of one path in one run.</summary>
    public class StorageManagerChannel : ChannelBase
    {
        internal readonly List<float> Samples = new List<float>();
        internal int SampleRate;

        internal StorageManagerChannel(ChannelDataPath cdp, InputBlockChannel source)
        {
            Name = cdp.Name;
            OriginChannel = source;
            OwnerCDPs = new List<ChannelDataPath> { cdp };
            SampleRate = DFController.Get().FeedRate;
        }
    }

    public class StorageManagerBlock
    {
        Dictionary<ChannelDataPath, StorageManagerChannel> mLive = new Dictionary<ChannelDataPath, StorageManagerChannel>();
        readonly Dictionary<Base.DBDataset, List<StorageManagerChannel>> mByDataset = new Dictionary<Base.DBDataset, List<StorageManagerChannel>>();

        /// <summary>The dataset that the next run's samples are stored under.</summary>
        public Base.DBDataset CurrentDataset { get; set; }

        /// <summary>The storage channel of a path: the samples after its input filters, index 0 = data time 0.</summary>
        public ChannelBase GetSTMChanForCDP(ChannelDataPath cdp)
        {
            if (cdp == null) return null;
            StorageManagerChannel ch;
            if (!mLive.TryGetValue(cdp, out ch))
            {
                ch = new StorageManagerChannel(cdp, cdp.mSource ?? cdp.FindSource(DFController.Get().DFHardwareInputBlock));
                mLive[cdp] = ch;
            }
            return ch;
        }

        /// <summary>The channels stored under a dataset (one per path, in CDPList order), empty if none.</summary>
        internal List<StorageManagerChannel> StoredChannels(Base.DBDataset ds)
        {
            List<StorageManagerChannel> list;
            return ds != null && mByDataset.TryGetValue(ds, out list) ? list : new List<StorageManagerChannel>();
        }

        internal void Prepare(List<ChannelDataPath> paths)
        {
            foreach (var p in paths) GetSTMChanForCDP(p);
        }

        internal void BeginRun(List<ChannelDataPath> paths)
        {
            // new channel objects each run, so a dataset keeps the samples of its own run
            mLive = new Dictionary<ChannelDataPath, StorageManagerChannel>();
            var list = new List<StorageManagerChannel>();
            foreach (var p in paths)
            {
                var ch = (StorageManagerChannel)GetSTMChanForCDP(p);
                p.mStored = ch.Samples;
                list.Add(ch);
            }
            if (CurrentDataset != null) mByDataset[CurrentDataset] = list;
        }

        /// <summary>Writes the run's stored samples into the store under the current dataset, one channel per path name.</summary>
        internal void EndRun()
        {
            if (CurrentDataset == null) return;
            CurrentDataset.SampleRate = DFController.Get().FeedRate;
            foreach (var ch in StoredChannels(CurrentDataset))
                CurrentDataset.Channels[ch.Name] = new List<float>(ch.Samples);
            CurrentDataset.CommitModifications();
        }

        internal void ClearLive()
        {
            mLive = new Dictionary<ChannelDataPath, StorageManagerChannel>();
        }
    }

    /// <summary>The samples of one path after its output filters: what the outputs show.</summary>
    public class OutputManagerChannel : ChannelBase
    {
        internal readonly List<float> Samples = new List<float>();

        internal OutputManagerChannel(ChannelDataPath cdp, InputBlockChannel source)
        {
            Name = cdp.Name;
            OriginChannel = source;
            OwnerCDPs = new List<ChannelDataPath> { cdp };
        }
    }

    /// <summary>Reads stored or output samples of a channel in [start, end), times in samples, index 0 = data time 0.</summary>
    public class SynchronousDataGetter
    {
        readonly ChannelBase mChan;
        readonly SampleTime mStart, mEnd;

        public SynchronousDataGetter(ChannelBase chan, SampleTime start, SampleTime end)
        {
            mChan = chan;
            mStart = start;
            mEnd = end;
        }

        public float[] RetrieveData()
        {
            var data = SamplesOf(mChan);
            int a, b;
            Range(data, mStart, mEnd, out a, out b);
            return data == null || b <= a ? new float[0] : data.GetRange(a, b - a).ToArray();
        }

        internal static List<float> SamplesOf(ChannelBase chan)
        {
            var s = chan as StorageManagerChannel;
            if (s != null) return s.Samples;
            var o = chan as OutputManagerChannel;
            return o != null ? o.Samples : null;
        }

        /// <summary>Index range [a, b) of the samples between two times, clamped to what is there.</summary>
        internal static void Range(List<float> data, SampleTime start, SampleTime end, out int a, out int b)
        {
            double t0 = start == null ? 0 : start.Samples;
            double t1 = end == null ? 0 : end.Samples;
            if (t1 < t0) { double t = t0; t0 = t1; t1 = t; }
            int n = data == null ? 0 : data.Count;
            a = (int)Math.Max(0, Math.Min(n, Math.Floor(t0)));
            b = (int)Math.Max(0, Math.Min(n, Math.Floor(t1)));
        }
    }

    public static class SignalUtilities
    {
        /// <summary>Min and max of a channel's samples in [start, end); NaN when there are none.</summary>
        public static SignalCharacteristicData CalculateSignalCharacteristics(SampleTime start, SampleTime end, ChannelBase chan)
        {
            var result = new SignalCharacteristicData { mMaxSampleValue = double.NaN, mMinSampleValue = double.NaN };
            var data = SynchronousDataGetter.SamplesOf(chan);
            int a, b;
            SynchronousDataGetter.Range(data, start, end, out a, out b);
            if (b <= a) return result;
            double min = double.MaxValue, max = double.MinValue;
            for (int i = a; i < b; i++)
            {
                double v = data[i];
                if (v < min) min = v;
                if (v > max) max = v;
            }
            result.mMinSampleValue = min;
            result.mMaxSampleValue = max;
            return result;
        }

        public class SignalCharacteristicData
        {
            public double mMaxSampleValue;
            public double mMinSampleValue;
        }
    }

    // ------------------------------------------------------------------ outputs

    /// <summary>One path drawn into one output.</summary>
    internal class OutputStrip
    {
        public ChannelDataPath Path;
        public int StripType;
        public int ChanIndex;
        public PipelineOutputBase Output;
        public Base.DrawingParameters DP;
        public double Latest = double.NaN;
    }

    /// <summary>The strips of one path.</summary>
    [Serializable]
    public class CDPOutputManager
    {
        [NonSerialized] List<OutputStrip> mStrips;
        internal List<OutputStrip> Strips { get { return mStrips ?? (mStrips = new List<OutputStrip>()); } }

        [NonSerialized] internal ChannelDataPath Owner;

        public void AddStrip(int stripType, int chanIndex, PipelineOutputBase output, object port, Base.DrawingParameters dp)
        {
            if (output == null) throw new ArgumentNullException("output");
            var s = new OutputStrip { Path = Owner, StripType = stripType, ChanIndex = chanIndex, Output = output, DP = dp };
            Strips.Add(s);
            output.Strips.Add(s);
        }
    }

    public class DFOutputManager
    {
        internal readonly List<PipelineOutputContainerBase> POCs = new List<PipelineOutputContainerBase>();
        internal readonly List<PipelineOutputBase> Outputs = new List<PipelineOutputBase>();
        Dictionary<ChannelDataPath, OutputManagerChannel> mChans = new Dictionary<ChannelDataPath, OutputManagerChannel>();

        public void AddUniquePOCInstance(PipelineOutputContainerBase poc)
        {
            if (poc != null && !POCs.Contains(poc)) POCs.Add(poc);
        }

        /// <summary>A new output of the template's type, named, placed in the container.</summary>
        public PipelineOutputBase CloneAndAddPipelineOutput(string name, PipelineOutputBase template, PipelineOutputContainerBase poc)
        {
            var po = (PipelineOutputBase)Activator.CreateInstance(template.GetType());
            po.Name = name;
            po.DrawingParameters = template.DrawingParameters;
            po.Container = poc;
            Outputs.Add(po);
            if (poc != null)
            {
                poc.Outputs.Add(po);
                AddUniquePOCInstance(poc);
            }
            return po;
        }

        /// <summary>The output channel of a path: its samples after the output filters, index 0 = data time 0.</summary>
        public OutputManagerChannel GetOChanForCDP(ChannelDataPath cdp)
        {
            if (cdp == null) return null;
            OutputManagerChannel ch;
            if (!mChans.TryGetValue(cdp, out ch))
            {
                ch = new OutputManagerChannel(cdp, cdp.mSource ?? cdp.FindSource(DFController.Get().DFHardwareInputBlock));
                mChans[cdp] = ch;
            }
            return ch;
        }

        internal void Prepare(List<ChannelDataPath> paths)
        {
            foreach (var p in paths)
            {
                GetOChanForCDP(p);
                p.OutputManagerBlock.Owner = p;
                foreach (var s in p.OutputManagerBlock.Strips) s.Path = p;
            }
            // each output's Y band starts as the default range of its first strip's sensor channel
            foreach (var po in Outputs)
            {
                var first = po.Strips.FirstOrDefault(s => s.Path != null);
                if (first == null) continue;
                var sensor = first.Path.Sensor;
                po.BandYAxis.NominalSensor = sensor;
                double min = 0, max = 0;
                if (sensor != null)
                {
                    try { sensor.GetDefaultYRange(ref min, ref max, first.ChanIndex, false); }
                    catch (Exception) { min = max = 0; }
                    if (!(max > min) && sensor.Chans != null && first.ChanIndex >= 0 && first.ChanIndex < sensor.Chans.Count)
                    {
                        min = sensor.Chans[first.ChanIndex].MinValue;
                        max = sensor.Chans[first.ChanIndex].MaxValue;
                    }
                }
                if (!(max > min)) { min = -1; max = 1; }
                po.BandYAxis.SetNewSampleValues(min, max);
            }
        }

        internal void BeginRun(List<ChannelDataPath> paths)
        {
            mChans = new Dictionary<ChannelDataPath, OutputManagerChannel>();
            foreach (var p in paths)
            {
                p.mOutput = GetOChanForCDP(p).Samples;
                foreach (var s in p.OutputManagerBlock.Strips) { s.Path = p; s.Latest = double.NaN; }
            }
        }

        internal void Clear()
        {
            POCs.Clear();
            Outputs.Clear();
            mChans = new Dictionary<ChannelDataPath, OutputManagerChannel>();
        }

        internal void Repaint()
        {
            foreach (var poc in POCs)
            {
                if (poc.IsDisposed) continue;
                poc.Invalidate();
                poc.TimeAxis.Invalidate();
                var zp = poc is ScrollingPOC ? ((ScrollingPOC)poc).TimeZoomPanControls : null;
                if (zp != null && !zp.IsDisposed) zp.Invalidate();
            }
        }
    }

    /// <summary>The Y range an output draws its values in.</summary>
    public class BandYAxis
    {
        public void SetNewSampleValues(double min, double max) { FirstSampleValue = min; LastSampleValue = max; }
        public void SetNewSampleValues(double min, double max, bool flag) { SetNewSampleValues(min, max); }
        public double LastSampleValue { get; private set; } = 1;
        public double FirstSampleValue { get; private set; } = -1;
        public double WholeSampleValueRange { get { return LastSampleValue - FirstSampleValue; } }
        public SensorBase NominalSensor { get; internal set; }
    }

    /// <summary>An output: keeps the strips drawn into it, each with its latest value.</summary>
    public class PipelineOutputBase
    {
        internal string Name;
        internal PipelineOutputContainerBase Container;
        internal readonly List<OutputStrip> Strips = new List<OutputStrip>();

        public Base.DrawingParameters DrawingParameters { get; set; }
        public object MainPort { get { return this; } }
        public BandYAxis BandYAxis { get; } = new BandYAxis();

        /// <summary>Latest value of each strip, in strip order.</summary>
        internal double[] LatestValues { get { return Strips.Select(s => s.Latest).ToArray(); } }

        internal virtual void Paint(Graphics g, Rectangle r, TimeAxis axis) { PaintCurves(g, r, axis); }

        internal static Color Or(Color c, Color fallback) { return c.IsEmpty ? fallback : c; }

        internal float YFor(double v, Rectangle r)
        {
            double lo = BandYAxis.FirstSampleValue, hi = BandYAxis.LastSampleValue;
            if (!(hi > lo)) { lo = -1; hi = 1; }
            double f = (v - lo) / (hi - lo);
            if (double.IsNaN(f)) f = 0;
            f = Math.Max(0, Math.Min(1, f));
            return (float)(r.Bottom - 1 - f * (r.Height - 1));
        }

        internal void PaintFrame(Graphics g, Rectangle r)
        {
            var dp = DrawingParameters;
            using (var grid = new Pen(Color.FromArgb(70, 70, 70)))
            {
                if (dp != null && dp.PlotHGrid)
                    for (int i = 1; i < 4; i++) g.DrawLine(grid, r.Left, r.Top + r.Height * i / 4, r.Right, r.Top + r.Height * i / 4);
                if (dp != null && dp.PlotVGrid)
                    for (int i = 1; i < 10; i++) g.DrawLine(grid, r.Left + r.Width * i / 10, r.Top, r.Left + r.Width * i / 10, r.Bottom);
                g.DrawRectangle(grid, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }

        internal void PaintLabel(Graphics g, Rectangle r, Font font)
        {
            float x = r.X + 4;
            using (var b = new SolidBrush(Color.Silver)) g.DrawString(Name ?? "", font, b, x, r.Y + 2);
            x += g.MeasureString(Name ?? "", font).Width + 8;
            foreach (var s in Strips)
            {
                var c = Or(s.DP == null ? Color.Empty : s.DP.FGLineColor, Color.White);
                string text = double.IsNaN(s.Latest) ? "-" : s.Latest.ToString("g4");
                using (var b = new SolidBrush(c)) g.DrawString(text, font, b, x, r.Y + 2);
                x += g.MeasureString(text, font).Width + 8;
            }
        }

        protected void PaintCurves(Graphics g, Rectangle r, TimeAxis axis)
        {
            PaintFrame(g, r);
            double t0, t1;
            axis.GetView(out t0, out t1);
            int w = r.Width;
            if (w < 2 || r.Height < 2 || !(t1 > t0)) return;
            foreach (var s in Strips)
            {
                var data = s.Path == null ? null : s.Path.mOutput;
                if (data == null || data.Count == 0) continue;
                var pts = new List<PointF>();
                for (int px = 0; px < w; px++)
                {
                    long a = (long)Math.Floor(t0 + (t1 - t0) * px / w);
                    long b = (long)Math.Ceiling(t0 + (t1 - t0) * (px + 1) / w);
                    if (a < 0) a = 0;
                    if (a >= data.Count) break;
                    if (b <= a) b = a + 1;
                    if (b > data.Count) b = data.Count;
                    float mn = float.MaxValue, mx = float.MinValue;
                    long step = Math.Max(1, (b - a) / 16);
                    for (long i = a; i < b; i += step)
                    {
                        float v = data[(int)i];
                        if (float.IsNaN(v) || float.IsInfinity(v)) continue;
                        if (v < mn) mn = v;
                        if (v > mx) mx = v;
                    }
                    if (mn > mx) continue;
                    pts.Add(new PointF(r.X + px, YFor(mn, r)));
                    if (mx != mn) pts.Add(new PointF(r.X + px, YFor(mx, r)));
                }
                if (pts.Count < 2) continue;
                var c = Or(s.DP == null ? Color.Empty : s.DP.FGLineColor, Color.White);
                float thick = s.DP == null || s.DP.FGLineThickness <= 0 ? 1 : s.DP.FGLineThickness;
                using (var pen = new Pen(c, thick)) g.DrawLines(pen, pts.ToArray());
            }
            PaintLabel(g, r, SystemFonts.DefaultFont);
        }
    }

    public class POPlotCurve : PipelineOutputBase
    {
    }

    public class POPlotCurveHWAcc : PipelineOutputBase
    {
    }

    /// <summary>Shows the latest value of each strip as text (e.g. heart rate).</summary>
    public class POPlotReadout : PipelineOutputBase
    {
        internal override void Paint(Graphics g, Rectangle r, TimeAxis axis)
        {
            PaintFrame(g, r);
            string text = string.Join("   ", Strips.Select(s => double.IsNaN(s.Latest) ? "-" : s.Latest.ToString("0.0")));
            using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(8, Math.Min(48, r.Height / 3)), FontStyle.Bold))
            using (var b = new SolidBrush(Or(Strips.Count > 0 && Strips[0].DP != null ? Strips[0].DP.FGLineColor : Color.Empty, Color.White)))
            {
                g.DrawString(text, f, b, r.X + 8, r.Y + (r.Height - f.Height) / 2);
            }
            using (var b = new SolidBrush(Color.Silver)) g.DrawString(Name ?? "", SystemFonts.DefaultFont, b, r.X + 4, r.Y + 2);
        }
    }

    /// <summary>An audio sink: keeps the latest values of its strips; makes no sound here.</summary>
    public class POAudioOutput : PipelineOutputBase
    {
        internal override void Paint(Graphics g, Rectangle r, TimeAxis axis)
        {
            PaintFrame(g, r);
            PaintLabel(g, r, SystemFonts.DefaultFont);
            using (var b = new SolidBrush(Color.Gray)) g.DrawString("audio output", SystemFonts.DefaultFont, b, r.X + 4, r.Y + 18);
        }
    }

    /// <summary>One bar per strip at its latest value, with an optional target (drag) bar.</summary>
    public class POBarGraph : PipelineOutputBase
    {
        public bool ShowDragBar { get; set; }
        public float DragBarValue { get; set; }

        internal override void Paint(Graphics g, Rectangle r, TimeAxis axis)
        {
            PaintFrame(g, r);
            int n = Math.Max(1, Strips.Count);
            int slot = r.Width / n;
            for (int i = 0; i < Strips.Count; i++)
            {
                var s = Strips[i];
                if (double.IsNaN(s.Latest) || double.IsInfinity(s.Latest)) continue;
                float top = YFor(s.Latest, r);
                float bottom = YFor(Math.Max(BandYAxis.FirstSampleValue, Math.Min(0, BandYAxis.LastSampleValue)), r);
                var c = Or(s.DP == null ? Color.Empty : s.DP.FGLineColor, Color.Lime);
                var rect = RectangleF.FromLTRB(r.X + i * slot + slot * 0.2f, Math.Min(top, bottom), r.X + i * slot + slot * 0.8f, Math.Max(top, bottom));
                using (var b = new SolidBrush(c)) g.FillRectangle(b, rect);
            }
            if (ShowDragBar)
            {
                float y = YFor(DragBarValue, r);
                using (var pen = new Pen(Color.Yellow, 3)) g.DrawLine(pen, r.Left, y, r.Right, y);
            }
            PaintLabel(g, r, SystemFonts.DefaultFont);
        }
    }

    // ------------------------------------------------------------------ containers, time axis, markers

    /// <summary>A plain control that draws its outputs (stacked top to bottom) over a time axis.</summary>
    public class PipelineOutputContainerBase : UserControl
    {
        internal readonly List<PipelineOutputBase> Outputs = new List<PipelineOutputBase>();

        public PipelineOutputContainerBase()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            TimeAxis = new TimeAxis { Dock = DockStyle.Bottom };
            Controls.Add(TimeAxis);
        }

        public TimeAxis TimeAxis { get; }

        /// <summary>Shows the whole run on the time axis; Y bands stay as set.</summary>
        public void POCFitAllPlotsExecute(object arg)
        {
            TimeAxis.SetZoomFactor(1);
            Invalidate();
        }

        internal Rectangle PlotArea
        {
            get
            {
                var r = ClientRectangle;
                if (TimeAxis.Visible) r.Height -= TimeAxis.Height;
                return r;
            }
        }

        internal virtual Rectangle[] LayoutOutputs(Rectangle area, int n)
        {
            var rects = new Rectangle[n];
            for (int i = 0; i < n; i++)
                rects[i] = new Rectangle(area.X, area.Y + area.Height * i / n, area.Width, area.Height * (i + 1) / n - area.Height * i / n);
            return rects;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var area = PlotArea;
            var dp = Outputs.Select(o => o.DrawingParameters).FirstOrDefault(d => d != null);
            using (var b = new SolidBrush(PipelineOutputBase.Or(dp == null ? Color.Empty : dp.BackgroundColor, Color.Black)))
                g.FillRectangle(b, ClientRectangle);
            if (area.Width < 2 || area.Height < 2) return;
            var rects = LayoutOutputs(area, Outputs.Count);
            for (int i = 0; i < Outputs.Count; i++) Outputs[i].Paint(g, rects[i], TimeAxis);
            if (TimeAxis.Visible)
            {
                PaintMarker(g, area, TimeAxis.LM, Color.DeepSkyBlue);
                PaintMarker(g, area, TimeAxis.RM, Color.OrangeRed);
            }
        }

        void PaintMarker(Graphics g, Rectangle area, XMarker m, Color c)
        {
            if (!m.Placed) return;
            float x = TimeAxis.XFor(m.Time);
            using (var pen = new Pen(c, 1)) g.DrawLine(pen, x, area.Top, x, area.Bottom);
        }
    }

    /// <summary>Operator plots: outputs stacked over a scrolling time axis. Its context menu runs the commands
    /// POCMaximizeSelf and POCEqualSizeSelf of the active command handlers, from an item whose Tag is this plot.</summary>
    public class ScrollingPOC : PipelineOutputContainerBase
    {
        public ScrollingPOC()
        {
            ContextMenuStrip = new ContextMenuStrip();
            foreach (string[] c in new[] { new[] { "POCMaximizeSelf", "Maximize" }, new[] { "POCEqualSizeSelf", "Equal Sizes" } })
            {
                string name = c[0];
                ToolStripItem item = ContextMenuStrip.Items.Add(c[1]);
                item.Tag = this;
                item.Click += (s, e) => { foreach (var cmd in CommandManagement.CommandManager.Get().LocalsNamed(name)) cmd.Execute(item); };
                ContextMenuStrip.Opening += (s, e) => item.Enabled = CommandManagement.CommandManager.Get().LocalsNamed(name).Any(cmd => { cmd.Update(item); return cmd.Enabled; });
            }
        }

        public bool MultiColumn { get; set; }
        public TimeZoomPanControls TimeZoomPanControls { get; set; }
    }

    /// <summary>Subject display of bars: outputs side by side, no time axis.</summary>
    public class SubjectPOC : PipelineOutputContainerBase
    {
        public SubjectPOC() { TimeAxis.Visible = false; }

        internal override Rectangle[] LayoutOutputs(Rectangle area, int n)
        {
            var rects = new Rectangle[n];
            for (int i = 0; i < n; i++)
                rects[i] = new Rectangle(area.X + area.Width * i / n, area.Y, area.Width * (i + 1) / n - area.Width * i / n, area.Height);
            return rects;
        }
    }

    /// <summary>Subject display of curves (feedback and target trace) over a time axis.</summary>
    public class SubjectCurvePOC : PipelineOutputContainerBase
    {
    }

    public class SynchManager
    {
        public enum ESynchProperty
        {
            MinRange, MaxRange, VisibleLocation
        }
    }

    /// <summary>A shared bar under several plot columns; shows the data time.</summary>
    public class TimeZoomPanControls : UserControl
    {
        public TimeZoomPanControls()
        {
            Height = 20;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var dfc = DFController.Get();
            double sec = dfc.CurrentDFTime.ToSeconds(new TimeImagerInfo(Math.Max(1, dfc.SampleRate)));
            using (var b = new SolidBrush(ForeColor))
                e.Graphics.DrawString("t = " + sec.ToString("0.0") + " s", Font, b, 4, 3);
        }
    }

    /// <summary>The time axis under a container: view range, LM/RM markers (drag them with the mouse).</summary>
    public class TimeAxis : Control
    {
        double mZoom = 1;
        bool mFixed;
        double mFixStart, mFixEnd;
        XMarker mDrag;

        public TimeAxis()
        {
            Height = 22;
            BackColor = Color.FromArgb(30, 30, 30);
            ForeColor = Color.Silver;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            LM = new XMarker(this);
            RM = new XMarker(this);
        }

        public XMarker LM { get; }
        public XMarker RM { get; }
        /// <summary>Time of the first sample shown: data time 0.</summary>
        public SampleTime FirstTime { get { return SampleTime.Zero; } }

        /// <summary>Time axes all follow the one data clock, so they are in step already.</summary>
        public void SynchToProperty(SynchManager.ESynchProperty prop) { }

        /// <summary>1 shows the whole run; f > 1 shows the last 1/f of it.</summary>
        public void SetZoomFactor(double factor)
        {
            mZoom = factor >= 1 ? factor : 1;
            mFixed = false;
            Invalidate();
            if (Parent != null) Parent.Invalidate();
        }

        public void SetZoomFactor(double factor, bool flag1, SampleTime at, bool flag2) { SetZoomFactor(factor); }

        /// <summary>Shows [start, end] and stays there.</summary>
        public void ZoomToFit(SampleTime start, SampleTime end, bool flag)
        {
            mFixStart = start == null ? 0 : start.Samples;
            mFixEnd = end == null ? 0 : end.Samples;
            mFixed = mFixEnd > mFixStart;
            Invalidate();
            if (Parent != null) Parent.Invalidate();
        }

        /// <summary>The visible time range in samples.</summary>
        internal void GetView(out double t0, out double t1)
        {
            if (mFixed) { t0 = mFixStart; t1 = mFixEnd; return; }
            double full = DFController.Get().RunLengthFrames;
            double now = DFController.Get().Frames;
            double span = full / mZoom;
            t1 = Math.Max(span, now);
            t0 = t1 - span;
        }

        internal float XFor(SampleTime t)
        {
            double t0, t1;
            GetView(out t0, out t1);
            double v = t == null ? 0 : t.Samples;
            return (float)((v - t0) / (t1 - t0) * Width);
        }

        internal SampleTime TimeAt(int x)
        {
            double t0, t1;
            GetView(out t0, out t1);
            return new SampleTime(Math.Round(t0 + (t1 - t0) * x / Math.Max(1, Width)));
        }

        /// <summary>What a person's drag does: moves the marker and, when it comes to rest over data, raises MarkerChanged.</summary>
        internal void UserMoveMarker(XMarker m, SampleTime t)
        {
            m.SetTime(t);
            if (Parent != null) Parent.Invalidate();
            double v = t == null ? 0 : t.Samples;
            double now = DFController.Get().Frames;
            if (now > 0 && v >= FirstTime.Samples && v <= now) m.RaiseChanged(XMarker.EXMarkerState.kRestingWithData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mDrag = null;
            foreach (var m in new[] { LM, RM })
                if (m.Placed && Math.Abs(XFor(m.Time) - e.X) <= 6) { mDrag = m; break; }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDrag == null) return;
            mDrag.SetTime(TimeAt(e.X));
            if (Parent != null) Parent.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mDrag == null) return;
            var m = mDrag;
            mDrag = null;
            UserMoveMarker(m, TimeAt(e.X));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            double t0, t1;
            GetView(out t0, out t1);
            double rate = DFController.Get().FeedRate;
            double s0 = t0 / rate, s1 = t1 / rate;
            if (s1 > s0 && Width > 1)
            {
                double step = 1;
                while ((s1 - s0) / step > Math.Max(2, Width / 60)) step *= step == 1 || step == 10 || step == 100 ? 5 : 2;
                using (var pen = new Pen(ForeColor))
                using (var b = new SolidBrush(ForeColor))
                    for (double s = Math.Ceiling(s0 / step) * step; s <= s1; s += step)
                    {
                        float x = (float)((s - s0) / (s1 - s0) * Width);
                        g.DrawLine(pen, x, 0, x, 4);
                        g.DrawString(s.ToString("0.#") + "s", Font, b, x + 1, 5);
                    }
            }
            PaintMarker(g, LM, Color.DeepSkyBlue);
            PaintMarker(g, RM, Color.OrangeRed);
        }

        void PaintMarker(Graphics g, XMarker m, Color c)
        {
            if (!m.Placed) return;
            float x = XFor(m.Time);
            using (var b = new SolidBrush(c))
                g.FillPolygon(b, new[] { new PointF(x - 5, Height - 1), new PointF(x + 5, Height - 1), new PointF(x, Height - 9) });
        }
    }

    /// <summary>A time marker. Setting Time from code raises nothing; a person's move raises MarkerChanged.</summary>
    public class XMarker
    {
        readonly TimeAxis mAxis;
        SampleTime mTime = SampleTime.Zero;

        internal XMarker(TimeAxis axis) { mAxis = axis; }

        public event EventHandler<MarkerChangedEventArgs> MarkerChanged;

        public SampleTime Time
        {
            get { return mTime; }
            set { SetTime(value); }
        }

        internal bool Placed { get; private set; }

        internal void SetTime(SampleTime t)
        {
            mTime = t ?? SampleTime.Zero;
            Placed = true;
            if (mAxis != null) mAxis.Invalidate();
        }

        internal void RaiseChanged(EXMarkerState state)
        {
            var h = MarkerChanged;
            if (h != null) h(this, new MarkerChangedEventArgs { mState = state });
        }

        public enum EXMarkerState
        {
            kRestingWithData
        }
    }

    public class MarkerChangedEventArgs : EventArgs
    {
        public XMarker.EXMarkerState mState;
    }
}
