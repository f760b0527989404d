/*
 * Collects a channel's measurement presentation settings: which result is primary, the unit chosen
 * for each measured quantity and its total, the measuring point's name and identifier, and damping
 * times.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using Common;

    public interface ILogicChannelMeasure : IEditState
    {
        ITransmitterValue<EPrimaryResultId> PrimaryMeasureResult { get; }
        /// <summary>
        /// These unit choices are raw UInt32 identifiers rather than IUnit objects.
        /// </summary>
        ITransmitterValue<UInt32> CurrentMeasureResultUnitId { get; }
        ITransmitterValue<UInt32> CurrentMeasureResultTotalUnitId { get; }
        ITransmitterValue<UInt32> SoundSpeedUnit { get; }
        ITransmitterValue<UInt32> FlowVelocityUnit { get; }
        ITransmitterValue<UInt32> VolumeFlowUnit { get; }
        ITransmitterValue<UInt32> MassFlowUnit { get; }
        ITransmitterValue<UInt32> HeatFlowUnit { get; }
        ITransmitterValue<UInt32> VolumeFlowTotalUnit { get; }
        ITransmitterValue<UInt32> MassFlowTotalUnit { get; }
        ITransmitterValue<UInt32> HeatFlowTotalUnit { get; }
        ITransmitterValue<UInt32> AnalyticsUnit { get; }
        ITransmitterValue<UInt32> AnalyticsTotalUnit { get; }
        /// <summary>
        /// Name and identifier use ITransmitterValueString instead of
        /// ITransmitterValue&lt;string&gt;.
        /// </summary>
        ITransmitterValueString MeasuringPointName { get; }
        ITransmitterValueString MeasuringPointId { get; }
        /// <summary>
        /// Both damping entries are untyped ITransmitterValue values, unlike the typed settings
        /// above.
        /// </summary>
        ITransmitterValue DampingTime { get; }
        ITransmitterValue DampingProcErrorDelay { get; }
    }
}
