/*
 * Tells whether a Modbus quantity is encoded as a 32-bit integer or a 32-bit float.
 */
namespace LordeNo.Contracts.Common
{
    public enum EModbusValueType
    {
        Int32 = 0,
        Float32 = 1
    }
}
