/*
 * A logged data set made of channels, series and points, with its infos and setup. Series are
 * added per channel, and points come either from arrays of states and values or from Modbus text
 * chunks; points can be removed by range or cleared. Listeners get PointsAdded, AllDataInvalid and
 * ChannelsOrSeriesChanged, and the primary series can be picked by heuristic or by the primary
 * measurement result.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;
  using System.Collections.Generic;
  using System.IO;

  using LordeNo.Contracts.Common;

  public interface IDataSet
  {
    IChannel AddChannel(EChannelType type, string channelId);
    IDataSeries AddSeries(IChannel channel, ELoggerCol loggerColId);
    IDataPoint AddPoint(DateTime dateTime, bool isTrigger, ELogValueState[] states, double[] values);
    IEnumerable<IDataSeries> AddSeries(IEnumerable<string> modbusChunks);
    IDataPoint AddPoint(DateTime dateTime, IEnumerable<string> modbusChunks);
    void AddPoints(IEnumerable<IDataPoint> points);
    void RemovePointRange(int index, int count);
    void ClearPoints();
    void SetPrimarySeriesBasedOnHeuristic();
    void SetPrimarySeriesBasedOnPrimaryMeasResult();

    void SignalChannelsOrSeriesChanged();

    IDataSetInfos Infos { get; }

    IEnumerable<IDataSeries> Series { get; }
    IEnumerable<IDataPoint> Points { get; }
    ISetup Setup { get; }

    event EventHandler<DataPointsEventArgs> PointsAdded;
    event EventHandler AllDataInvalid;
    event EventHandler ChannelsOrSeriesChanged;

    IEnumerable<FluxusDataFormat> AvailableDataFormats { get; }
    /// <summary>
    /// The format passed in is meant to be one of those listed in AvailableDataFormats.
    /// </summary>
    void ToStream(FluxusDataFormat format, Stream stream);
  }
}
