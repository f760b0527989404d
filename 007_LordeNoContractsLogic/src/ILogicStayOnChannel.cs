/*
 * Stay-on-channel setting: a factory default flag and the value itself.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicStayOnChannel : IEditState
	{
		ITransmitterValue<bool> IsFactoryDefault { get; }
		ITransmitterValue StayOnChannelValue { get; }
	}
}
