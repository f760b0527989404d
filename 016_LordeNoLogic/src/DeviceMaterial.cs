/*
 * Immutable holder of one material descriptor number, set in the constructor and exposed through
 * ILogicDeviceMaterial.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    public class DeviceMaterial : ILogicDeviceMaterial
    {
        private readonly uint m_Descriptor;

        public DeviceMaterial(uint descriptor)
        {
            m_Descriptor = descriptor;
        }
        #region ILogicDeviceMaterial Members

        public uint Descriptor
        {
            get { return m_Descriptor; }
        }
        #endregion
    }
}
