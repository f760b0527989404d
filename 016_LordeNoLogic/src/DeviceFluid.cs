/*
 * Immutable holder of one fluid descriptor number, set in the constructor and exposed through
 * ILogicDeviceFluid.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class DeviceFluid : ILogicDeviceFluid
    {
        private readonly uint m_Descriptor;

        public DeviceFluid(uint descriptor)
        {
            m_Descriptor = descriptor;
        }
        #region ILogicDeviceFluid Members

        public uint Descriptor
        {
            get { return m_Descriptor; }
        }

        #endregion
    }
}
