/*
 * Current Modbus COM settings plus a list of recently used entries, each pairing device info with
 * settings. Entries can be added, deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
    public interface IModbus_COM_Config
    {
        IModbus_COM CurrentConfig { get; }
        IList<IModbus_COM_LRUEntry> LRUs { get; }
        IModbus_COM_LRUEntry AddNewLRU();
        IModbus_COM_LRUEntry AddNewLRU(IModbus_COM_LRUEntry master);
        bool DeleteLRU(IModbus_COM_LRUEntry modbus_COM_LRUEntry);
        void ClearLRUs();
        void Initialize(IModbus_COM_Config master);
    }
}
