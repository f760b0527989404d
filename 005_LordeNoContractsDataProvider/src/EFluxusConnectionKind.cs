/*
 * Connection kinds passed to IDataProvider.CreateDevice, each pairing a protocol family with a
 * link.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EFluxusConnectionKind
    {
        None,
        V25_COM,
        V25_Bluetooth,
        V25_TCP,
        Modbus_COM,
        Modbus_TCP,
        ARM_USB,
        ARM_TCP
    }
}
