/*
 * Flat list of connection kinds. None is zero and so is the default value.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EConnectionKind
	{
		None,
		V25_COM,
		V25_Bluetooth,
		V25_TCP,
		Modbus_COM,
		Modbus_TCP,
	    ARM_USB,
        ARM_TCP,
		LordeNoFile,
    }
}
