namespace PDaqTest {
    using System.ComponentModel;
    using System.Drawing;
    using Base;

    public delegate void AddSensorCallback(DF.SensorBase sensor);

    [TypeConverter(typeof(EnumDescriptionOrColor))]
    public enum PDaqProtocolTask
    {
        [Description("Plot and Store"),
        Color(KnownColor.Cornsilk),
        Details("Simplest task used for plotting and storing data.")]
        SimplePlotTask,
        [Description("Signal Preview"),
        Color(KnownColor.Beige),
        Details("Show the output of any feedback sensors (Force or EMG) \r\nin the configuration and display one sensor to the subject. \r\nData is not saved.")]
        SetupMonitoringTask,
        [Description("Offset Compensation"),
        Color(KnownColor.Beige),
        Details("Compensate for electrical offsets inherent in the system.\r\nUseful if the experiment is performed over a long period of time.")]
        OffsetCompensation,
        [Description("Max Ref"),
        Color(KnownColor.Lavender),
        Details("Collect a maximum value reference point from a \r\nsensor which can be used to normalize subsequent data.")]
        AcquireMvcForce,
        [Description("MVC (EMG RMS)"),
        Color(KnownColor.Lavender),
        Details("Collect a maximum voluntary contraction using realtime \r\nRMS feedback from a parallel bar or array sensor.  \r\nThis can be used to normalized subsequent data.")]
        AcquireMvcRms,
        [Description("Fixed Target Force"),
        Color(KnownColor.Lavender),
        Details("Provide normalization for an isometric contraction \r\nagainst a fixed, known load.")]
        FixedMVC,
        [Description("Profile Tracking"),
        Color(KnownColor.Cornsilk),
        Details("Use multiple feedbacks (either force or EMG) to \r\ntrack a trajectory and collect data from any sensors.  \r\nFeedback may be individually normalized or not normalized.")]
        DataCollectComplex,
        [Description("Bar Feedback"),
        Color(KnownColor.Cornsilk),
        Details("Use multiple bar feedbacks (either force or EMG) \r\nwith a fixed target.  Feedback may be individually \r\nnormalized or not normalized.")]
        BarFeedback,
        [Description("Analyze"),
        Color(KnownColor.Honeydew),
        Details("Export and open collected data in EMGworks Analysis.")]
        TestExport,
    }

    public enum TCERootNodeType
    {
        Hardware, Sensors, Protocol, People
    }
}
namespace PDaqTest.PDaqTaskSettingsUI
{
    public delegate void TaskSettingsNameChanged();
}
namespace PDaqTest.ServiceReference1
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://data.evrelix.com/", ConfigurationName="ServiceReference1.WebServiceSoap")]
    public interface WebServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/AddUpdateRecord", ReplyAction="*")]
        PDaqTest.ServiceReference1.AddUpdateRecordResponse AddUpdateRecord(PDaqTest.ServiceReference1.AddUpdateRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/AddUpdateRecord", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.AddUpdateRecordResponse> AddUpdateRecordAsync(PDaqTest.ServiceReference1.AddUpdateRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentEMGworksVersion", ReplyAction="*")]
        PDaqTest.ServiceReference1.GetCurrentEMGworksVersionResponse GetCurrentEMGworksVersion(PDaqTest.ServiceReference1.GetCurrentEMGworksVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentEMGworksVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.GetCurrentEMGworksVersionResponse> GetCurrentEMGworksVersionAsync(PDaqTest.ServiceReference1.GetCurrentEMGworksVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentTpmVersion", ReplyAction="*")]
        PDaqTest.ServiceReference1.GetCurrentTpmVersionResponse GetCurrentTpmVersion(PDaqTest.ServiceReference1.GetCurrentTpmVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentTpmVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.GetCurrentTpmVersionResponse> GetCurrentTpmVersionAsync(PDaqTest.ServiceReference1.GetCurrentTpmVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentBaseVersion", ReplyAction="*")]
        PDaqTest.ServiceReference1.GetCurrentBaseVersionResponse GetCurrentBaseVersion(PDaqTest.ServiceReference1.GetCurrentBaseVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCurrentBaseVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.GetCurrentBaseVersionResponse> GetCurrentBaseVersionAsync(PDaqTest.ServiceReference1.GetCurrentBaseVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/ReportEW4Usage", ReplyAction="*")]
        PDaqTest.ServiceReference1.ReportEW4UsageResponse ReportEW4Usage(PDaqTest.ServiceReference1.ReportEW4UsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/ReportEW4Usage", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.ReportEW4UsageResponse> ReportEW4UsageAsync(PDaqTest.ServiceReference1.ReportEW4UsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/ReportSensorUsage", ReplyAction="*")]
        PDaqTest.ServiceReference1.ReportSensorUsageResponse ReportSensorUsage(PDaqTest.ServiceReference1.ReportSensorUsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/ReportSensorUsage", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.ReportSensorUsageResponse> ReportSensorUsageAsync(PDaqTest.ServiceReference1.ReportSensorUsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCalibrationCode", ReplyAction="*")]
        PDaqTest.ServiceReference1.GetCalibrationCodeResponse GetCalibrationCode(PDaqTest.ServiceReference1.GetCalibrationCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.evrelix.com/GetCalibrationCode", ReplyAction="*")]
        System.Threading.Tasks.Task<PDaqTest.ServiceReference1.GetCalibrationCodeResponse> GetCalibrationCodeAsync(PDaqTest.ServiceReference1.GetCalibrationCodeRequest request);
    }
}
