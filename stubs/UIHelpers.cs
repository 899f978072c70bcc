// Stand-in for the host's UIHelpers library: plain Windows Forms replacements for its controls and dialogs.
// The controls and dialogs are in UIHelpers.*.cs; this file holds text to speech and the two option interfaces.
using System.Collections.Generic;
using System.Windows.Forms;

namespace UIHelpers
{
    /// <summary>Says nothing: records each text it was asked to say, in order, in SpokenTexts.</summary>
    public class TextToSpeech
    {
        static TextToSpeech sInstance;

        public static TextToSpeech Get()
        {
            return sInstance ?? (sInstance = new TextToSpeech());
        }

        public List<string> SpokenTexts { get; } = new List<string>();

        public void SpeakText(string text)
        {
            SpokenTexts.Add(text);
        }
    }

    public interface ISetOptionForm
    {
        Form GetOptionBox(DF.SensorBase sensor);
    }

    public interface ISetSensorInterface
    {
        void SetSensor(DF.SensorBase sensor, Base.PerSensorSettingsDictionary settingsmap);
    }
}
