/*
 * A physical channel that adds nothing to PhysicalChannelBase except reporting
 * EPhysicalChannelType.Refractometer. The base constructor builds every section and property from
 * the same four arguments.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class RefractometerChannel : PhysicalChannelBase, IRefractometerChannel
    {
        public RefractometerChannel(
            PhysicalChannel physicalChannel,
            bool isV25Imported,
            LordeNo.Contracts.Common.IUserSubstances userSubstances,
            DataChangedHandler dataChangedHandler)
            : base (physicalChannel, isV25Imported, userSubstances, dataChangedHandler)
        {
        }

        public override EPhysicalChannelType Type
        {
            get { return EPhysicalChannelType.Refractometer; }
        }
    }
}
