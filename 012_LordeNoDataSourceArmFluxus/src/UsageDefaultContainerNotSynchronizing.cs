/*
 * Subclasses UsageDefaultContainer with overrides that ignore Fluxus default items and reset
 * requests, skipping the base versions of both.
 */
using FD = LordeNo;

using ThisNSRaw   = LordeNo.DataSource.ArmFluxus.Raw;

using LordeNo.DataSource.Fluxus;

using DF = LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.ArmFluxus
{
    internal class UsageDefaultContainerNotSynchronizing : UsageDefaultContainer
    {
        public UsageDefaultContainerNotSynchronizing(ThisNSRaw.tFactoryDefaultUsages type, DF::EUsage defaultUsage) :
            base(type, defaultUsage) { }

        /// <summary>
        /// The body is empty: the item is neither read nor stored, and base is not called.
        /// </summary>
        public override void ApplyUsageDefaultFromFluxus(ThisNSRaw.tBI_FactoryDefaultUsageItem usageDefaultItem) { }
        public override void SetToUnknown() { }

    }


}
