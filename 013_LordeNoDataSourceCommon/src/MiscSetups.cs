using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class MiscSetups : ModelBase, IMiscSetups
    {
        private PhysicalChannelMiscSetups m_MiscSetups;

        public MiscSetups(PhysicalChannelMiscSetups miscSetups, DataChangedHandler dataChangedHandler) :
            base(dataChangedHandler)
        {
            m_MiscSetups = miscSetups;
            // The usage is stored on the record as a uint and converted back to EUsage on read.
            LWTDispersionUsage = new FluxusProperty<EUsage>(
                name: "LWTDispersionUsage",
                setter: v => SetValue(ref m_MiscSetups.LWT_Dispersion_usage, (uint)v),
                getter: () => m_MiscSetups.LWT_Dispersion_usage.From(),
                defaultProperty: ArmFluxusDefaults.Usages.LWTDispersion.AsEUsage
            );

            // The factor is clamped to the dispersion calibration range; its default is zero.
            LWTDispersionFactor = new BoundedFluxusProperty<double>(
                name: "LWTDispersionFactor",
                setter: v => SetValue(ref m_MiscSetups.LWT_Dispersion, v),
                getter: () => m_MiscSetups.LWT_Dispersion,
                boundedness: ArmFluxusDefaults.MinMax.CalLwTdispersion.AsDouble,
                defaultProperty: ArmFluxusDefaults.Values.User.DoubleZero
            );
        }

        public IFluxusProperty<EUsage> LWTDispersionUsage { get; private set; }
        public IBoundedFluxusProperty<double> LWTDispersionFactor { get; private set; }
    }
}
