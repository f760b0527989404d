/*
 * Collection of channel-to-logger-column mappings used by both Modbus settings interfaces.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.DataProvider
{
	public interface IFluxusModbusColumnsConfig
	{
		IEnumerable<IFluxusModbusColumnConfig> ModbusColumns { get; }
	}
}
