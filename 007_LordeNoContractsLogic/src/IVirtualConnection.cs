/*
 * A logic connection that exposes virtual device data.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IVirtualConnection : ILogicConnection
	{
		IVirtualDeviceData VirtualDeviceData { get; }
	}
}
