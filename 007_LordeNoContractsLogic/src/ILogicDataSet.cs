/*
 * One loaded data set: its setup, infos, series and data points, path-difference channels, signal
 * snaps, selection and statistics. Events fire when points are added, when all data becomes
 * invalid, and when channels, series or snaps change. GetLordeNoUnit resolves units from a unit,
 * GPP or selection mode. ToStream writes the data in a given FluxusDataFormat, and
 * AvailableDataFormats lists formats.
 */
namespace LordeNo.Contracts.Logic
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Common;
    using DataSource;
    using LordeNo.Configuration.Contracts;

    public interface ILogicDataSet
    {
        IUnit GetLordeNoUnit(IUnit unit);
        IUnit GetLordeNoUnit(GPP gpp);
        IUnit GetLordeNoUnit(EUnitSelectionMode mode);

        /// <summary>
        /// These overloads take the channel as a string identifier, the same form as the ChannelId
        /// strings on channel contracts.
        /// </summary>
        IUnit GetLordeNoUnit(IUnit unit, string channel);
        IUnit GetLordeNoUnit(GPP gpp, string channel);

        IQuality GetQuality(ILogicDataSeries series);

        ELoggerCol PrimaryMeasure { get; }

        void RemoveUnselectedPoints();

        ILogicSetup LogicSetup { get; }
        IDataSetInfos Infos { get; }

        ILogicDataSetSelection Selection { get; }
        ILogicDataSetStatistics Statistics { get; }

        DateTime SelectedRangeStartTime { get; }
        DateTime SelectedRangeEndTime { get; }

        IEnumerable<ILogicDataSeries> Series { get; }
        IEnumerable<ILogicDataSeries> SeriesToShow { get; }

        IEnumerable<IDataPoint> Points { get; }

        IEnumerable<IChannel> PathDifferenceChannels { get; }

        IEnumerable<ILogicSignalSnap> SignalSnaps { get; }

        void ToStream(FluxusDataFormat dataFormat, Stream stream);

        IEnumerable<FluxusDataFormat> AvailableDataFormats { get; }

        event EventHandler<DataPointsEventArgs> PointsAdded;

        event EventHandler AllDataInvalid;

        event EventHandler ChannelsOrSeriesChanged;

        event EventHandler SignalSnapsChanged;
    }

}
