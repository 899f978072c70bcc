/*
 * Sensor configuration controls, all deriving from a WPF UserControl base, whose constructors and
 * methods have empty bodies. Every argument is ignored, and the ConfigChanged, ScalesChanged and
 * ActiveCheckedChanged events are never raised in this code. ActiveConfigs, ScaleConfigs and
 * SensorConfigs are plain EventArgs carrying a channel's active flag, scale limits and sensor
 * settings.
 */
using System;
using System.Collections.Generic;

using Color = System.Windows.Media.Color;
using Base;
using DF;
using DF.Trigno;
using UIHelpers;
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
using System.Data;

namespace UIHelpersWpf
{
    public class ActiveConfigs : EventArgs
    {
        public int chanNum;
        public bool isActive;
    }

    public class AnalogAdapterConfig : BaseConfigClass
    {
        public AnalogAdapterConfig(string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class BaseConfigClass : System.Windows.Controls.UserControl
    {
        public event EventHandler ConfigChanged;
        public event EventHandler ScalesChanged;
        public event EventHandler ActiveCheckedChanged;
        public void SetScales(double min, double max, int index, string unit) { }
        public void UpdateYVals() { }
        public void UpdateChanInfo(string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void SetConfigType() { }
    }

    public class ClassicImuConfig : BaseConfigClass
    {
        public ClassicImuConfig(int samplingMode, int sensorType, DataTable options, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class DualRangeEmgConfig : BaseConfigClass
    {
        public DualRangeEmgConfig(int sensorType, int samplingMode, int dio2, DataTable options, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void DoConfig() { }
        public bool IsStartup { get; set; }
    }

    public class FlexConfig : BaseConfigClass
    {
        public FlexConfig(int samplingMode, int dio1, int dio2, DataTable options, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void DoConfig() { }
        public bool IsStartup { get; set; }
    }

    public class FsrAdapterConfig : BaseConfigClass
    {
        public FsrAdapterConfig(string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class GenericConfig : BaseConfigClass
    {
        public GenericConfig(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class GoniConfigControl : BaseConfigClass
    {
        public GoniConfigControl(int samplingMode, int dio1, int dio2, int dio3, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void DoConfig() { }
        public bool IsStartup { get; set; }
    }

    public class LoadCellConfig : BaseConfigClass
    {
        public LoadCellConfig(int samplingMode, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void DoConfig() { }
        public bool IsStartup { get; set; }
    }

    public class QuadRangeEmgConfig : BaseConfigClass
    {
        public QuadRangeEmgConfig(int samplingMode, int dio1, int dio2, int dio3, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
        public void DoConfig() { }
        public bool IsStartup { get; set; }
    }

    public class ScaleConfigs : EventArgs
    {
        public double[] maxs;
        public double[] mins;
    }

    public class SensorConfigs : EventArgs
    {
        public bool? pryEnabled;
        public bool? orientationEnabled;
        public int? dio1;
        public int? dio2;
        public int? dio3;
        public int samplingMode;
    }

    public class TriggerAdapterConfig : BaseConfigClass
    {
        public TriggerAdapterConfig(string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type14Config : BaseConfigClass
    {
        public Type14Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type17Config : BaseConfigClass
    {
        public Type17Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type20Config : BaseConfigClass
    {
        public Type20Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type22Config : BaseConfigClass
    {
        public Type22Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type23Config : BaseConfigClass
    {
        public Type23Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type25Config : BaseConfigClass
    {
        public Type25Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type27Config : BaseConfigClass
    {
        public Type27Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3, DataTable options, bool pryEnabled, string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

    public class Type30Config : BaseConfigClass
    {
        public Type30Config(int sensorType, int samplingMode, int dio1, int dio2, int dio3) { }
    }

    public class UserDefinedConfig : BaseConfigClass
    {
        public UserDefinedConfig(string[] names, string[] units, Color[] colors, string[] rates, bool[] active) { }
    }

}
