/*
 * A send-setup target identified by a stored IArm_TCP configuration.
 */
using LordeNo.Configuration.Contracts;

namespace LordeNo.Contracts.Logic
{
	public interface ISendSetupLeastRecentUsedTarget : ISendSetupTarget
	{
		IArm_TCP Config { get; }
	}
}
