namespace LordeNo.UI.Common
{
    /// <summary>
    /// What a connection shows (ConnectionViewModel.ConnectionType).
    /// </summary>
    public enum EConnectionType
    {
        None,
        File,
        DeviceConnecting,
        DeviceDisconnected,
        DeviceConnected,
    }

    /// <summary>
    /// Whether a connection reads a file or a device (ConnectionKindViewModel).
    /// </summary>
    public enum FileOrDeviceSelection
    {
        File,
        Device,
    }
}
