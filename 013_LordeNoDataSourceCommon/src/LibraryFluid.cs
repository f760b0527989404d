/*
 * Extends Medium with the fluid's PropertyBits. SetPropertyBits writes the bits into the shared
 * record, and each Is and Has flag decodes them through Constants.Fluid on every read.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.Common
{
    internal class LibraryFluid : Medium, ILibraryFluid
    {
        private readonly PhysicalChannelFluid m_Fluid;

        public LibraryFluid(PhysicalChannelFluid fluid, DataChangedHandler dataChangedHandler)
            : base(fluid, dataChangedHandler)
        {
            m_Fluid = fluid;
        }

        public void SetPropertyBits( uint propertyBits )
        {
            SetValue( ref m_Fluid.PropertyBits, propertyBits );
        }

        /// <summary>
        /// Nothing is cached, so after SetPropertyBits each flag reflects the new bits at once.
        /// </summary>
        public bool IsGas => Constants.Fluid.IsGas(m_Fluid.PropertyBits);
        public bool IsNaturalGas => Constants.Fluid.IsNaturalGas(m_Fluid.PropertyBits);
        public bool IsHpi => Constants.Fluid.IsHpi(m_Fluid.PropertyBits);
        public bool IsHpiAllFluids => Constants.Fluid.IsHpiAllFluids(m_Fluid.PropertyBits);
        public bool HasThermalCoeffs => Constants.Fluid.HasThermalCoeffs(m_Fluid.PropertyBits);
        public bool HasSteamCoeffs => Constants.Fluid.HasSteamCoeffs(m_Fluid.PropertyBits);

        /// <summary>
        /// Static and fixed at false, independent of the record's bits.
        /// </summary>
        public static bool HasKnzCoeffs => false;
    }
}
