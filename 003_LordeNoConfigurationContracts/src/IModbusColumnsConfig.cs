/*
 * Ordered list of Modbus channel-to-column mappings. Mappings can be added fresh or from a master,
 * deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IModbusColumnsConfig
    {
	    IList<IModbusColumnConfig> ModbusColumns { get; }
	    IModbusColumnConfig AddNewModbusColumn();
	    IModbusColumnConfig AddNewModbusColumn(IModbusColumnConfig master);
	    bool DeleteModbusColumn(IModbusColumnConfig modbusColumnConfig);
        void ClearModbusColumns();
        void Initialize(IModbusColumnsConfig master);
	}
}
