/*
 * An ultrasonic channel is a physical channel that adds pipe, transducer and signal settings,
 * corrections, misc setups and Noisetrek, plus flow limits.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IUltrasonicChannel : IPhysicalChannel, IChannel
    {
        IPipe Pipe { get; }

        ITransducer Transducer { get; }

        ISignal Signal { get; }

        IMiscSetups MiscSetups { get; }

        IPhysicalChannelCorrections PhysicalChannelCorrections { get; }

        IPhysicalChannelProfileCorrections PhysicalChannelProfileCorrections { get; }

        INoisetrek Noisetrek { get; }

        /// <summary>
        /// Flow cut-off and maximum flow velocity each pair a usage enum with separate positive and
        /// negative limits.
        /// </summary>
        IFluxusProperty<EUsage> FlowCutOffFlowUsageEnum { get; }

        IQualifiedFluxusProperty<double> FlowCutOffFlowPositive { get; }

        IQualifiedFluxusProperty<double> FlowCutOffFlowNegative { get; }

        IFluxusProperty<EUsage> MaxFlowVelocityUsageEnum { get; }

        IQualifiedFluxusProperty<double> MaxFlowVelocityPositive { get; }

        IQualifiedFluxusProperty<double> MaxFlowVelocityNegative { get; }
    }
}
