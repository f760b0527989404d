/*
 * Represents a parameter channel that carries only an identifier and reports a fixed channel type,
 * with no data series behind it. Unit changes are accepted but have no effect, and PrimarySeries
 * returns null, so code that handles channels generically must allow for both.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.Common
{
    internal class ParameterChannel : IChannel
    {
        public ParameterChannel(string channelId)
        {
            // The ID is stored exactly as given; null or empty values are not rejected here.
            ChannelID = channelId;
        }

        public string ChannelID { get; private set; }

        public EChannelType ChannelType
        {
            // Constant, so callers can tell this kind of channel apart by type without inspecting
            // any of its other properties.
            get { return EChannelType.Parameter; }
        }

        public IDataSeries PrimarySeries
        {
            // Always null; code that walks channels must check for null before reading series data
            // from this one.
            get { return null; }
        }

        public IFluxusProperty<EPrimaryResultId> PrimaryMeasureResult { get; private set; }


        public IList<IRemoteAction> RemoteActions { get; private set; }

        public IList<IAlarm> Alarms { get; private set; }

        public IFluxusProperty<bool> IDAndNamesIsActive { get; private set; }

        public IFluxusPropertyWithString IDAndNamesMeasuringPoint { get; private set; }

        public IFluxusPropertyWithString IDAndNamesMeasuringPointID { get; private set; }

        public IQualifiedFluxusProperty<double> DampingsTime { get; private set; }

        public IQualifiedFluxusProperty<double> DampingsProcErrorDelay { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFlowVelocity { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsConcentration { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMol { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMass { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracVolume { get; private set; }

        /// <summary>
        /// This channel has no units, so there is nothing to set.
        /// </summary>
        public void SetUnitId(GPP gpp, uint unitId)
        {
        }
    }
}
