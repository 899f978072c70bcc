// Stand-in for the host framework's Base library: messages, preferences, attributes and plug-in contract types.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DF;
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

namespace Base
{
    public class AppPrefs
    {
        static AppPrefs sInstance;
        public static AppPrefs Get() { return sInstance ?? (sInstance = new AppPrefs()); }
        public AppPrefsValues Prefs { get; set; } = new AppPrefsValues();
    }

    public class ColorAttribute : Attribute
    {
        public ColorAttribute(KnownColor color) { Color = color; }
        public KnownColor Color { get; private set; }
    }

    public class CompanyInfoAttribute : Attribute
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }

    /// <summary>Exports test runs to one text file in the target folder, named after the export.</summary>
    public class DBExportCmd
    {
        public DBExportCmd(string name, string targetPath)
        {
            TestRuns = new Dictionary<string, DBTestRun>();
            TargetFilePath = System.IO.Path.Combine(targetPath, name + ".csv");
        }
        public Dictionary<string, DBTestRun> TestRuns { get; set; }
        public string TargetFilePath { get; set; }

        /// <summary>Writes every rep of each test run: a line naming run, task and rep, a header of channel names, then
        /// one row per sample with its time in seconds.</summary>
        public void Do()
        {
            var ic = System.Globalization.CultureInfo.InvariantCulture;
            using (var w = new System.IO.StreamWriter(TargetFilePath))
                foreach (DBTestRun run in TestRuns.Values)
                    foreach (DBDataset ds in DB.Get().Items<DBDataset>().Where(d => d.TestRunLink == run.Key).OrderBy(d => d.Key))
                    {
                        DBSetRun set = DB.Get().Find<DBSetRun>(ds.SetRunLink);
                        w.WriteLine("# " + run.Name + ", " + (set == null ? "" : set.Name) + ", " + ds.Name + ", " + ds.SampleRate + " samples/s");
                        w.WriteLine("time_s," + string.Join(",", ds.Channels.Keys));
                        int rows = ds.Channels.Values.Select(c => c.Count).DefaultIfEmpty(0).Max();
                        for (int i = 0; i < rows; i++)
                            w.WriteLine(((double)i / Math.Max(1, ds.SampleRate)).ToString(ic) + ","
                                + string.Join(",", ds.Channels.Values.Select(c => i < c.Count ? c[i].ToString(ic) : "")));
                    }
        }
    }

    public class DetailsAttribute : Attribute
    {
        public DetailsAttribute(string details) { Details = details; }
        public string Details { get; private set; }
    }

    public enum EMessageSeverity
    {
        INFO, Info, FATAL, ERROR, Error, eError, Warning, PopupWarning, SpeechError
    }

    public enum ETestReturnStatus
    {
        SUCCESS
    }

    /// <summary>Converts an enum value to its [Description] text, or to its [Color] known colour.</summary>
    public class EnumDescriptionOrColor : System.ComponentModel.TypeConverter
    {
        readonly Type mEnumType;
        public EnumDescriptionOrColor(Type enumType) { mEnumType = enumType; }

        static T Attr<T>(object value) where T : Attribute
        {
            System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : (T)Attribute.GetCustomAttribute(field, typeof(T));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(KnownColor);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value != null && value.GetType().IsEnum)
            {
                if (destinationType == typeof(KnownColor))
                {
                    ColorAttribute c = Attr<ColorAttribute>(value);
                    return c == null ? KnownColor.Window : c.Color;
                }
                if (destinationType == typeof(string))
                {
                    DescriptionAttribute d = Attr<DescriptionAttribute>(value);
                    return d == null ? value.ToString() : d.Description;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>Finds the enum value by its description text or its name.</summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
                foreach (object v in Enum.GetValues(mEnumType))
                    if (text == (string)ConvertTo(context, culture, v, typeof(string)) || text == v.ToString())
                        return v;
            return base.ConvertFrom(context, culture, value);
        }

        public static string GetEnumDetails(Enum value)
        {
            DetailsAttribute d = Attr<DetailsAttribute>(value);
            return d == null ? "" : d.Details;
        }
    }

    public interface IEMGSnapIn
    {
        SnapInDescription Description { get; }
    }

    public class PccDeserializeException : Exception
    {
        public EPccDeserializeExceptionType ExceptionType { get; set; }
        public enum EPccDeserializeExceptionType
        {
            eMissingDriver, eVersionsMismatch
        }
    }

    [Serializable]
    public class PerSensorSettingsDictionary : Dictionary<string, object>
    {
        public PerSensorSettingsDictionary() { }
        protected PerSensorSettingsDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public class PlugInManager
    {
        static PlugInManager sInstance;
        public static PlugInManager Get() { return sInstance ?? (sInstance = new PlugInManager()); }
        public TestDefinitionBase FindTest(string name) { return default; }
    }

    [Serializable]
    public class SensorSettingsDictionary : Dictionary<string, PerSensorSettingsDictionary>
    {
        public SensorSettingsDictionary() { }
        protected SensorSettingsDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public class SnapInDescription
    {
        public SnapInDescription(string name, string description) { Name = name; Description = description; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Image Icon { get; set; }
    }

    public class Sysout
    {
        static Sysout sInstance;
        public static Sysout Get() { return sInstance ?? (sInstance = new Sysout()); }
        public static Form MF { get { return EW4App.MainForm.Get(); } }
        /// <summary>Every control that was flashed to draw the user's attention.</summary>
        public static List<Control> Flashed = new List<Control>();
        public static void FlashControl(Control c) { Flashed.Add(c); }
        /// <summary>Every message shown, in order, for a reader to check.</summary>
        public List<KeyValuePair<EMessageSeverity, string>> Messages = new List<KeyValuePair<EMessageSeverity, string>>();
        public event EventHandler MessageShown;
        public void DisplayUserMessage(EMessageSeverity severity, string message)
        {
            Messages.Add(new KeyValuePair<EMessageSeverity, string>(severity, message));
            Console.Error.WriteLine(severity + ": " + message);
            if (MessageShown != null) MessageShown(this, EventArgs.Empty);
        }
    }

    /// <summary>The host's application preferences, at the host's defaults.</summary>
    public class AppPrefsValues
    {
        /// <summary>Seconds.</summary>
        public double DefaultRmsWindowWidth { get; set; } = 0.125;
        public double DefaultPreviewDurationSec { get; set; } = 10;
        /// <summary>Start Test asks for the run's name.</summary>
        public bool SaveFilePromptEnabled { get; set; } = true;
        public bool ProceedDirectly { get; set; }
    }
}
