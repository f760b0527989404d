/*
 * Root of the device-wide settings, grouping device description, measure, logger, connection,
 * display and totalizer settings under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicGlobalSettings : IEditState
    {
        ILogicDeviceDescription DeviceDescription { get; }
        ILogicMeasureSettings MeasureSettings { get; }
        ILogicLoggerSettings LoggerSettings { get; }
        ILogicDeviceConnections DeviceConnections { get; }
        ILogicDeviceDisplay DeviceDisplay { get; }
        ILogicTotalizer TotalizerSettings { get; }
    }
}
