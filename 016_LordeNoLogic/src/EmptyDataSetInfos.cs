/*
 * Stands in for data set information when there is none: every setter discards its value and every
 * getter returns a fixed value. StartTime and EndTime read the clock on each call, so two reads
 * can differ.
 */
namespace LordeNo.Logic
{
  public class EmptyDataSetInfos : LordeNo.Contracts.DataSource.IDataSetInfos
  {
    public System.DateTime StartTime
    {
      get { return System.DateTime.Now; }
      set { }
    }

    public System.DateTime EndTime
    {
      get { return System.DateTime.Now; }
      set { }
    }

    public bool HasFastFoodPoints
    {
      get { return false; }
      set { }
    }

    public bool HasBeenMonitored
    {
      get { return false; }
    }

    public System.TimeSpan MonitoringRate
    {
      get { return System.TimeSpan.Zero; }
    }

    public bool IsPointsBinary
    {
      get { return true; }
      set { }
    }

    public uint PointCount
    {
      get { return 0; }
      set { }
    }

    public uint RetriggerCount
    {
      get { return 0; }
      set { }
    }

    public string Comment
    {
      get { return string.Empty; }
      set { }
    }
  };
};
