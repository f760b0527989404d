/*
 * Groups two views over one physical-channel fluid record. A LibraryFluid covers the medium
 * descriptor and property bits, and FluidFallbackValues covers the fallback physical values. Both
 * receive the same change handler.
 */
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class Fluid : ModelBase, IFluid
    {
        private LibraryFluid m_LibraryFluid;

        public Fluid(PhysicalChannelFluid fluid, DataChangedHandler dataChangedHandler) 
            :base(dataChangedHandler)
        {
            m_LibraryFluid = new LibraryFluid(fluid, dataChangedHandler);
            FallbackValues = new FluidFallbackValues(fluid, dataChangedHandler);
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ILibraryFluid LibraryFluid => m_LibraryFluid;

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IFluidFallbackValues FallbackValues { get; private set; }

        /// <summary>
        /// Forwards to the library fluid, which owns the write to PropertyBits.
        /// </summary>
        public void SetPropertyBits(uint propertyBits)
        {
            m_LibraryFluid.SetPropertyBits(propertyBits);
        }
    }
}
