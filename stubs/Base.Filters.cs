// Stand-in for the host's data-flow filters (sliding RMS, AC RMS, normalisation, absolute value, EKG heart rate, accelerometer filters) and the drawing parameters of plot strips.
// Each filter keeps its state per channel data path (see DF.DFFilterBase), so one instance can serve several paths.
using System;
using System.Drawing;
using DF;

namespace Base
{
    [Serializable]
    public class DrawingParameters
    {
        public Color FGLineColor { get; set; }
        public Color FGFontColor { get; set; }
        public Color FGColor { get; set; }
        public float FGLineThickness { get; set; }
        public bool PlotHGrid { get; set; }
        public bool PlotVGrid { get; set; }
        public Color BackgroundColor { get; set; }
    }

    /// <summary>The last N samples of one path, with their running sum and sum of squares.</summary>
    internal class SlidingWindow
    {
        readonly double[] mBuf;
        int mNext, mCount;
        double mSum, mSumSq;

        public SlidingWindow(int width) { mBuf = new double[Math.Max(1, width)]; }

        public void Add(double x)
        {
            if (mCount == mBuf.Length)
            {
                double old = mBuf[mNext];
                mSum -= old;
                mSumSq -= old * old;
            }
            else
            {
                mCount++;
            }
            mBuf[mNext] = x;
            mSum += x;
            mSumSq += x * x;
            mNext = (mNext + 1) % mBuf.Length;
            if (mNext == 0)
            {
                // re-add once per window so that rounding does not pile up
                mSum = 0;
                mSumSq = 0;
                for (int i = 0; i < mCount; i++) { mSum += mBuf[i]; mSumSq += mBuf[i] * mBuf[i]; }
            }
        }

        public double Mean { get { return mSum / mCount; } }
        public double MeanSquare { get { return Math.Max(0, mSumSq / mCount); } }
    }

    /// <summary>A filter over the last WindowWidth samples of a path (WindowLength when no width is set).</summary>
    [Serializable]
    public abstract class SlidingWindowFilter : DFFilterBase
    {
        public int WindowLength { get; set; }
        public int WindowWidth { get; set; }
        /// <summary>Kept with the filter; has no effect on the value here.</summary>
        public bool SlewRateLimit { get; set; }

        internal int Width { get { return WindowWidth > 0 ? WindowWidth : Math.Max(1, WindowLength); } }
        protected internal override object NewState() { return new SlidingWindow(Width); }
    }

    /// <summary>sqrt(mean(x^2)) over the window.</summary>
    [Serializable]
    public class FilterSlidingRMS : SlidingWindowFilter
    {
        protected internal override double Compute(object state, double x)
        {
            var w = (SlidingWindow)state;
            w.Add(x);
            return Math.Sqrt(w.MeanSquare);
        }
    }

    /// <summary>RMS after removing the window's mean: sqrt(mean(x^2) - mean(x)^2) over the window.</summary>
    [Serializable]
    public class FilterSlidingACRMS : SlidingWindowFilter
    {
        protected internal override double Compute(object state, double x)
        {
            var w = (SlidingWindow)state;
            w.Add(x);
            double m = w.Mean;
            return Math.Sqrt(Math.Max(0, w.MeanSquare - m * m));
        }
    }

    /// <summary>Sliding RMS of each path over WindowWidth samples.</summary>
    [Serializable]
    public class FilterMultiChanRMS : DFFilterBase
    {
        public int WindowWidth { get; set; }
        /// <summary>Kept with the filter; has no effect on the value here.</summary>
        public bool SlewRateLimit { get; set; }

        protected internal override object NewState() { return new SlidingWindow(WindowWidth); }
        protected internal override double Compute(object state, double x)
        {
            var w = (SlidingWindow)state;
            w.Add(x);
            return Math.Sqrt(w.MeanSquare);
        }
    }

    /// <summary>100 * (x - Offset) / MaxVal: percent of the MVC.</summary>
    [Serializable]
    public class FilterSimpleNormalize : DFFilterBase
    {
        public float MaxVal { get; set; }
        public float Offset { get; set; }

        protected internal override double Compute(object state, double x)
        {
            return 100.0 * (x - Offset) / MaxVal;
        }
    }

    [Serializable]
    public class FilterAbsoluteValue : DFFilterBase
    {
        protected internal override double Compute(object state, double x) { return Math.Abs(x); }
    }

    /// <summary>
    /// Heart rate in beats per minute from an EKG trace: an R peak is a rise of |x - baseline| above
    /// 60 % of its recent peak level, at least 250 ms after the previous one; the output is
    /// 60 * rate / (samples between the last two R peaks), 0 until two peaks are seen.
    /// </summary>
    [Serializable]
    public class FilterEKG : DFFilterBase
    {
        class State
        {
            public long N;
            public double Baseline, Envelope, Bpm;
            public long LastPeak = -1;
            public bool Above;
        }

        protected internal override object NewState() { return new State(); }

        protected internal override double Compute(object state, double x)
        {
            var s = (State)state;
            double rate = DFController.Get().FeedRate;
            if (s.N == 0) s.Baseline = x;
            s.Baseline += (x - s.Baseline) / rate;            // about 1 s time constant
            double a = Math.Abs(x - s.Baseline);
            s.Envelope = Math.Max(a, s.Envelope * Math.Exp(-1.0 / (2.0 * rate)));  // about 2 s decay
            double threshold = 0.6 * s.Envelope;
            if (!s.Above && a > threshold && s.Envelope > 0 && (s.LastPeak < 0 || s.N - s.LastPeak > 0.25 * rate))
            {
                s.Above = true;
                if (s.LastPeak >= 0) s.Bpm = 60.0 * rate / (s.N - s.LastPeak);
                s.LastPeak = s.N;
            }
            else if (s.Above && a < threshold)
            {
                s.Above = false;
            }
            s.N++;
            return s.Bpm;
        }
    }

    /// <summary>Tilt in degrees of one accelerometer axis from its reading in g: asin(x).</summary>
    [Serializable]
    public class FilterAccInclination : DFFilterBase
    {
        protected internal override double Compute(object state, double x)
        {
            return Math.Asin(Math.Max(-1, Math.Min(1, x))) * 180.0 / Math.PI;
        }
    }

    /// <summary>Size of the change between two successive accelerometer samples, |x - previous|.</summary>
    [Serializable]
    public class FilterAccImpact : DFFilterBase
    {
        class State { public bool HasPrev; public double Prev; }

        protected internal override object NewState() { return new State(); }
        protected internal override double Compute(object state, double x)
        {
            var s = (State)state;
            double d = s.HasPrev ? Math.Abs(x - s.Prev) : 0;
            s.HasPrev = true;
            s.Prev = x;
            return d;
        }
    }
}
