/*
 * Pairs a device serial-number record with one set of ARM TCP settings.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IArm_TCP_LRUEntry
    {
        ILRUDeviceInfo LRUDeviceInfo { get; }
        IArm_TCP Arm_TCP { get; }
        void Initialize(IArm_TCP_LRUEntry master);
    }
}
