/*
 * Callback types that report a measurement start and answer a stop request with a bool.
 */
namespace LordeNo.Contracts.DataProvider
{
    public delegate void StartMeasurementCompletedDelegate(DeviceResult result, bool deviceReportedProblems);

    public delegate bool StopMeasurementRequestedDelegate(bool measurementStartedByMonitoring);
}
