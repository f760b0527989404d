/*
 * Exposes a fluid record's fallback physical values as plain double properties. Each getter reads
 * the record's FallBacks member on every access, and each setter writes it by reference through
 * SetValue. There is no local copy here to keep in sync with the record.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class FluidFallbackValues : ModelBase, IFluidFallbackValues
    {
        private PhysicalChannelFluid m_Fluid;

        public FluidFallbackValues(PhysicalChannelFluid fluid, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Fluid = fluid;
        }

        public double SoundSpeedMin
        {
            get => m_Fluid.FallBacks.SoundSpeedMIN;
            set => SetValue(ref m_Fluid.FallBacks.SoundSpeedMIN, value);
        }
        public double SoundSpeedMax
        {
            get => m_Fluid.FallBacks.SoundSpeedMAX;
            set => SetValue(ref m_Fluid.FallBacks.SoundSpeedMAX, value);
        }
        public double KinematicViscosity
        {
            // KinematicViscosity maps onto the record field spelled Viscocity.
            get => m_Fluid.FallBacks.Viscocity;
            set => SetValue(ref m_Fluid.FallBacks.Viscocity, value);
        }
        public double Damping
        {
            get => m_Fluid.FallBacks.Damping;
            set => SetValue(ref m_Fluid.FallBacks.Damping, value);
        }
        public double Density
        {
            get => m_Fluid.FallBacks.Density;
            set => SetValue(ref m_Fluid.FallBacks.Density, value);
        }
        /// <summary>
        /// GasCompressionFactor is stored in the record field GasCompFactor.
        /// </summary>
        public double GasCompressionFactor
        {
            get => m_Fluid.FallBacks.GasCompFactor;
            set => SetValue(ref m_Fluid.FallBacks.GasCompFactor, value);
        }
    }
}
