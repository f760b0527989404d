/*
 * Identifies what feeds a process output: a channel id string, a source category, an ItemRid and a
 * take-status setting.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface IProcessOutputSource
	{
		ITransmitterValueString ChannelId { get; }
		ITransmitterValue<ESourceCategory> SourceCategory { get; }
		ITransmitterValue<EProcessOutputSourceRid> ItemRid { get; }
		ITransmitterValue<EProcessOutputSourceTakeStatus> TakeStatus { get; }
	}
}
