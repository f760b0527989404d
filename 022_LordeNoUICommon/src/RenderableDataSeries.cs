/*
 * Groups measurement series for drawing. Each RenderableData captures a series view model's data
 * series, its gap series and a data set label. RenderableDataSeries keeps these in insertion order
 * behind an enumerable.
 */
using System;
using System.Collections.Generic;
using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common
{
  public class RenderableData
  {
    public SeriesOfMeasurementViewModel SeriesViewModel { get; private set; }
    public IXyDataSeries<DateTime, Single> DataSeries { get; private set; }
    public IXyDataSeries<DateTime, Single> DataSeriesGaps { get; private set; }
    public string DataSet { get; private set; }

    public RenderableData(SeriesOfMeasurementViewModel seriesViewModel, string dataSet)
    {
      SeriesViewModel = seriesViewModel;
      // The series are read once here, so a later replacement on the view model is not reflected.
      DataSeries = seriesViewModel.DataSeries;
      DataSeriesGaps = seriesViewModel.DataSeriesGaps;
      DataSet = dataSet;
    }
  }

  public class RenderableDataSeries
  {
    List<RenderableData> m_RenderData;
    public IEnumerable<RenderableData> RenderData { get { return m_RenderData; } }

    public RenderableDataSeries()
    {
      m_RenderData = new List<RenderableData>();
    }

    public void Add(SeriesOfMeasurementViewModel seriesViewModel, string dataSet)
    {
      RenderableData oneElem = new RenderableData(seriesViewModel, dataSet);
      m_RenderData.Add(oneElem);
    }
  }
}
