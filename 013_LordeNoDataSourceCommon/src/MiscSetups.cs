/*
 * Wraps the LWT dispersion settings of a PhysicalChannelMiscSetups record as two named Fluxus
 * properties. Their setter and getter lambdas read and write the record directly. The usage flag
 * is held in the record as a uint, while the factor is a double with a min-max box and a zero
 * default.
 */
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
            LWTDispersionUsage = new FluxusProperty<EUsage>(
                unlocalizedName: "LWTDispersionUsage",
                setterAction: v => SetValue(ref m_MiscSetups.LWT_Dispersion_usage, (uint)v),
                getterFunction: () => EUsg.From(m_MiscSetups.LWT_Dispersion_usage),
                defaultContainer: ArmFluxusDefaults.Usages.LWTDispersion.AsEUsage
            );

            LWTDispersionFactor = new BoundedFluxusProperty<double>(
                unlocalizedName: "LWTDispersionFactor",
                setterAction: v => SetValue(ref m_MiscSetups.LWT_Dispersion, v),
                getterFunction: () => m_MiscSetups.LWT_Dispersion,
                minMaxBox: ArmFluxusDefaults.MinMax.CalLwTdispersion.AsDouble,
                defaultContainer: ArmFluxusDefaults.Values.User.DoubleZero
            );
        }

        public IFluxusProperty<EUsage> LWTDispersionUsage { get; private set; }
        public IBoundedFluxusProperty<double> LWTDispersionFactor { get; private set; }
    }
}
