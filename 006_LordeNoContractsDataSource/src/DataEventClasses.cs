/*
 * Event argument types that hand data points, a setup or a data set to handlers, such as
 * IDataSet.PointsAdded. Each stores its payload once in the constructor behind a privately set
 * property.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;
  using System.Collections.Generic;

  public class DataPointsEventArgs : EventArgs
  {
    public DataPointsEventArgs(IEnumerable<IDataPoint> dataPoints)
    {
      // Only the reference is stored and the sequence is not enumerated here, so a lazy sequence
      // is evaluated by each handler that reads it.
      DataPoints = dataPoints;
    }
    public IEnumerable<IDataPoint> DataPoints { get; private set; }
  }

  public class SetupEventArgs : EventArgs
  {
    public SetupEventArgs(ISetup setup)
    {
      Setup = setup;
    }
    public ISetup Setup { get; private set; }
  }

  public class DataSetEventArgs : EventArgs
  {
    public DataSetEventArgs(IDataSet dataSet)
    {
      DataSet = dataSet;
    }
    public IDataSet DataSet { get; private set; }
  }

  public class DataSetInsertedEventArgs : DataSetEventArgs
  {
    public DataSetInsertedEventArgs(IDataSet dataSet, int index)
      : base(dataSet)
    {
      Index = index;
    }
    public int Index { get; private set; }
  }
}
