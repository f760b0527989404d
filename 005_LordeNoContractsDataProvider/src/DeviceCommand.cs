/*
 * Commands a caller can send through IDeviceControl.SendCommand. A device lists the commands it
 * accepts in SupportedCommands, so check that list before sending one.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum DeviceCommand
    {
        DeleteDataSets,
        DeleteAll,
        MakeSnap,
        DeleteSnaps,
        ChangeFastFood,
        ResetTotalizer,
        StartTotalizer,
        StopTotalizer,
        RestartDevice,
        ChangeProgramProtection,
        DeviceTimeOperations,
        DigitalInputActivated,
        DigitalInputDeactivated,
        DigitalInputForDiagnosticSnap,
        ShutOffCommand
    }
}
