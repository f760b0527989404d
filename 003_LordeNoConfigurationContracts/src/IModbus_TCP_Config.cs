/*
 * Current Modbus TCP settings plus a list of recently used entries, each pairing device info with
 * settings. Entries can be added, deleted, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IModbus_TCP_Config
	{
        IModbus_TCP CurrentConfig { get; }
	    IList<IModbus_TCP_LRUEntry> LRUs { get; }
        IModbus_TCP_LRUEntry AddNewLRU();
        IModbus_TCP_LRUEntry AddNewLRU(IModbus_TCP_LRUEntry master);
        bool DeleteLRU(IModbus_TCP_LRUEntry modbus_TCP_LRUEntry);
        void ClearLRUs();
        void Initialize(IModbus_TCP_Config master);
	}
}
