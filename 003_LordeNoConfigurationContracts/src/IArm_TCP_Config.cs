/*
 * Holds the active ARM TCP settings and a list of LRU entries. Entries can be added fresh or from
 * a master, deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
    public interface IArm_TCP_Config
    {
        IArm_TCP CurrentConfig { get; }
        IList<IArm_TCP_LRUEntry> LRUs { get; }
        IArm_TCP_LRUEntry AddNewLRU();
        IArm_TCP_LRUEntry AddNewLRU(IArm_TCP_LRUEntry master);
        bool DeleteLRU(IArm_TCP_LRUEntry arm_TCP_LRUEntry);
        void ClearLRUs();
        void Initialize(IArm_TCP_Config master);
    }
}
