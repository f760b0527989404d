/*
 * Exposes the remote actions as a sequence.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicRemoteActions : IEditState
	{
		IEnumerable<ILogicRemoteAction> RemoteActions { get; }
	}
}
