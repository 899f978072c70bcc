// Stand-in for the host's data-flow time types: a time counted in samples at the master sample rate, and the rate that turns it into seconds.
using System;

namespace Utilities
{
    [Serializable]
    public class SampleTime
    {
        readonly double mSamples;

        public SampleTime(double samples) { mSamples = samples; }

        public static SampleTime Zero { get; } = new SampleTime(0);

        internal double Samples { get { return mSamples; } }

        public static SampleTime operator *(SampleTime t, double factor)
        {
            return new SampleTime((t == null ? 0 : t.mSamples) * factor);
        }

        public static SampleTime operator +(SampleTime a, SampleTime b)
        {
            return new SampleTime((a == null ? 0 : a.mSamples) + (b == null ? 0 : b.mSamples));
        }

        public double ToSeconds(TimeImagerInfo info)
        {
            int rate = info == null ? 0 : info.SampleRate;
            return rate > 0 ? mSamples / rate : 0;
        }

        public override string ToString() { return mSamples.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public class TimeImagerInfo
    {
        public TimeImagerInfo(int sampleRate) { SampleRate = sampleRate; }

        internal int SampleRate { get; }
    }
}
