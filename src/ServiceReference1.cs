// The message classes named by the WebServiceSoap contract in PDaqTestTypes.cs; nothing calls that contract.
namespace PDaqTest.ServiceReference1
{
    /// <summary>
    /// Declares no members, like every class in this namespace, so an instance carries nothing but
    /// its type. Each operation name has one Request and one Response class.
    /// </summary>
    public class AddUpdateRecordRequest
    {
    }

    public class AddUpdateRecordResponse
    {
    }

    public class GetCalibrationCodeRequest
    {
    }

    public class GetCalibrationCodeResponse
    {
    }

    public class GetCurrentBaseVersionRequest
    {
    }

    public class GetCurrentBaseVersionResponse
    {
    }

    public class GetCurrentEMGworksVersionRequest
    {
    }

    public class GetCurrentEMGworksVersionResponse
    {
    }

    public class GetCurrentTpmVersionRequest
    {
    }

    public class GetCurrentTpmVersionResponse
    {
    }

    public class ReportEW4UsageRequest
    {
    }

    public class ReportEW4UsageResponse
    {
    }

    public class ReportSensorUsageRequest
    {
    }

    public class ReportSensorUsageResponse
    {
    }

}
