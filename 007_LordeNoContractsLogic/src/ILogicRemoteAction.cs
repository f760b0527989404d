/*
 * One remote action: its type, an enable switch, and what activates it as a string value.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicRemoteAction : IEditState
	{
		ERemoteActionType Type { get; }
		ITransmitterValue<bool> IsEnabled { get; }
		ITransmitterValueString ActivatedBy { get; }
	}
}
