/*
 * Holds IPv4 network settings: whether networking is equipped, address and gateway objects, the
 * DHCP switch, port type, port and mask.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicNetwork : IEditState
	{
		bool IsNetworkEquipped { get; }

		IIp4Settings Ip4Address { get; }
		IIp4Settings Ip4Gateway { get; }

        ITransmitterValue<bool> IsIp4DhcpEnabled { get; }

        ITransmitterValue<ENetworkPortType> Ip4PortType { get; }

		ITransmitterValue<uint> Ip4Port { get; }
		ITransmitterValue<uint> Ip4Mask { get; }
	}
}
