/*
 * Common view of a measuring channel, with ChannelType telling its kind and ChannelID naming it.
 * It links the channel to its primary data series and primary measurement result, lists its remote
 * actions and alarms, and holds naming, damping and per-quantity unit settings as qualified or
 * bounded properties.
 */
namespace LordeNo.Contracts.DataSource
{
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface IChannel
  {
    /// <summary>
    /// Takes the unit id as uint, the same type every PrimaryResultUnits property below holds.
    /// </summary>
    void SetUnitId(GPP gpp, uint unitId);

    EChannelType ChannelType { get; }

    string ChannelID { get; }

    IDataSeries PrimarySeries { get; }

    IFluxusProperty<EPrimaryResultId> PrimaryMeasureResult { get; }

    IList<IRemoteAction> RemoteActions { get; }

    IList<IAlarm> Alarms { get; }

    /// <summary>
    /// Switch for the ID and names group; the two string properties after it hold the measuring
    /// point name and its ID.
    /// </summary>
    IFluxusProperty<bool> IDAndNamesIsActive { get; }

    IFluxusPropertyWithString IDAndNamesMeasuringPoint { get; }

    IFluxusPropertyWithString IDAndNamesMeasuringPointID { get; }

    // current setup
    IQualifiedFluxusProperty<double> DampingsTime { get; }

    IQualifiedFluxusProperty<double> DampingsProcErrorDelay { get; }

    // result units
    IBoundedFluxusProperty<uint> PrimaryResultUnitsFlowVelocity { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeFlow { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeTotal { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsMassFlow { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsMassTotal { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatFlow { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatTotal { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsConcentration { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMol { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMass { get; }

    IBoundedFluxusProperty<uint> PrimaryResultUnitsFracVolume { get; }
  }
}
