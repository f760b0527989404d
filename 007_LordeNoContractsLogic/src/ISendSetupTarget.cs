namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// Type tells callers which derived target interface applies.
	/// </summary>
	public interface ISendSetupTarget
	{
		/// <summary>
		/// The name of the device within the serial/fieldbus device list ("USB:<devicename>" or "TCP/IP:<ip>:<port>")
		/// </summary>
		string Name { get; }

		ESendSetupTargetType Type { get; }
	}
}
