/*
 * Provides a channel of calculation type that is identified only by an index and an ID. The
 * constructor sets ChannelIndex, ChannelType and ChannelID and sets PrimarySeries to null; the
 * remaining properties keep their defaults unless the publicly settable ones are assigned later.
 * Unit lookups return -1 for every GPP and setting a unit ID has no effect, so this channel
 * carries no per-GPP unit choice.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.Logic
{
    internal class PathDiffChannel : IChannel
    {
        public PathDiffChannel(int index, string id)
        {
            ChannelIndex = index;
            ChannelType = EChannelType.Calculation;
            ChannelID = id;
            PrimarySeries = null;
        }

        /// <summary>
        /// Returns -1 whatever GPP is passed, so callers get no unit ID from this channel.
        /// </summary>
        public static Int32 GetUnitId(GPP gpp)
        {
            return -1;
        }

        /// <summary>
        /// Both arguments are ignored, and nothing set here is stored.
        /// </summary>
        public void SetUnitId(GPP gpp, UInt32 unitId)
        {
        }

        public Int32 ChannelIndex { get; private set; }

        public EChannelType ChannelType { get; private set; }

        public String ChannelID { get; private set; }

        public IDataSeries PrimarySeries { get; private set; }

        /// <summary>
        /// This property and the others with public setters can be assigned after construction.
        /// Members with private setters, such as RemoteActions and Alarms, stay at their defaults.
        /// </summary>
        public IFluxusProperty<EPrimaryResultId> PrimaryMeasureResult { get; set; }

        public IList<IRemoteAction> RemoteActions { get; private set; }

        public IList<IAlarm> Alarms { get; private set; }

        public IFluxusProperty<Boolean> IDAndNamesIsActive { get; set; }

        public IFluxusPropertyWithString IDAndNamesMeasuringPoint { get; set; }

        public IFluxusPropertyWithString IDAndNamesMeasuringPointID { get; set; }

        public IQualifiedFluxusProperty<Double> DampingsTime { get; set; }

        public IQualifiedFluxusProperty<Double> DampingsProcErrorDelay { get; set; }

        public Boolean SerialAndLoggerStorageOptionsIsLogging { get; private set; }

        public Boolean SerialAndLoggerStorageOptionsIsSerialOut { get; private set; }

        public String PrimarySeriesUnit { get; set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFlowVelocity { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsVolumeTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsMassTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatFlow { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsHeatTotal { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsConcentration { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMass { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracMol { get; private set; }

        public IBoundedFluxusProperty<uint> PrimaryResultUnitsFracVolume { get; private set; }
    }
}
