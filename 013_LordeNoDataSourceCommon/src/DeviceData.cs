/*
 * Holds one device's data in memory: a factory setup, a current setup, signal snaps, EOI logger
 * events and an ordered list of measuring data sets, most of them mirrored in an ARM device
 * object. Public setters and restore methods take setups or raw ARM buffers, fill the ARM device
 * first, then wrap its data into setup and data set objects through private helpers. Those set,
 * add, insert and delete helpers record a change kind through DataChanged and raise the matching
 * event when it has subscribers. Loading and saving go through a file reader and writer, and V25
 * file imports load into a scratch instance and copy parts across.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Fluxus;
using LordeNo.Contracts.DataSource;
using LordeNo.MediaLibraries;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
  internal class DeviceData : IDeviceData
  {
    private static readonly Source s_Log =
      new Source("DataSource.Common.DeviceData");

    /// <summary>
    /// Set only through the private SetFactorySetup(ISetup), either to a read-only FluxusSetup or
    /// to null.
    /// </summary>
    private ISetup m_FactorySetup;
    /// <summary>
    /// ARM-side mirror of the data; AddDataSet, CloneDataSet and RemoveDataSet keep its DataSets
    /// list in the same order as m_DataSets.
    /// </summary>
    private readonly ArmFluxusDevice m_ArmFluxusDevice;
    public SetupEOILogger EoiLogger;
    public SetupSnapLogger SnapLogger;
    private readonly FileReader m_FileReader = new FileReader();
    private readonly FileWriter m_FileWriter = new FileWriter();
    /// <summary>
    /// Not readonly because SetSignalSnaps(List) swaps in a new list instead of filling this one.
    /// </summary>
    private List<ISignalSnap> m_SignalSnaps = new List<ISignalSnap>();
    private readonly List<IDataSet> m_DataSets = new List<IDataSet>();
    /// <summary>
    /// Holds each change kind at most once; DataChanged fills it and UnChange empties it.
    /// </summary>
    private readonly List<EDeviceDataChangeAction> m_Changes = new List<EDeviceDataChangeAction>();

    public DeviceData()
    {
      m_ArmFluxusDevice = new ArmFluxusDevice();
      // Passed to GetData whenever data sets are rebuilt from ARM data sets in Set and
      // SetFromV25File.
      IsDeviceDataForRestore = false;
    }

    #region Set Factory and Current Setup

    /// <summary>
    /// Typed as FluxusSetup so AddDataSet can Copy it into a new measuring set.
    /// </summary>
    private FluxusSetup m_CurrentSetup;

    #region Set functions

    public void SetCurrentSetup(Setup setup, ArmFluxusSetup armSetup)
    {
      var armData = setup;
      // Built with isReadOnly false, unlike the factory setup, and given DataChanged as its
      // callback.
      var fluxus = new FluxusSetup(armData, armSetup, DataChanged, isReadOnly: false);
      SetCurrentSetup(fluxus);
    }

    /// <summary>
    /// The old snaps are cleared even when the new logger is null. In that case no ReplacedSignalSnaps
    /// change is reported.
    /// </summary>
    public void SetSignalSnaps(SetupSnapLogger snapLogger)
    {
      m_SignalSnaps.Clear();
      SnapLogger = snapLogger;
      if (SnapLogger == null)
        return;
      // Parses the logger's text form into snaps, then replaces the list and reports
      // ReplacedSignalSnaps.
      var snaps = SnapReader.ReadSnaps(SnapLogger.AsTxt);
      SetSignalSnaps(snaps);
    }

    #endregion

    public IDataSet AddNewDataSet(MeasuringSet set, ArmFluxusDataSet armSet)
    {
      var dataSet = new DataSet(set, armSet, DataChanged);
      AddDataSetInternal(dataSet);
      return dataSet;
    }

    /// <summary>
    /// An ARM data set is created only when the ARM device has a current setup; both new entries go
    /// to the end of their lists, so their orders stay aligned.
    /// </summary>
    public IDataSet AddDataSet(bool fromMonitoring = false)
    {
      ArmFluxusDataSet armSet = null;
      if (m_ArmFluxusDevice.HasCurrentSetup())
      {
        armSet = new ArmFluxusDataSet(m_ArmFluxusDevice.CurrentSetup.Copy());
        m_ArmFluxusDevice.DataSets.Add(armSet);
      }
      var measuringSet = DataSet.CreateEmptyMeasuringSet();
      measuringSet.hasBeenMonitored = fromMonitoring;
      if (m_CurrentSetup != null)
        measuringSet.Setup = m_CurrentSetup.Copy();
      return AddNewDataSet(measuringSet, armSet);
    }

    /// <summary>
    /// The clone goes directly after the original, both in the ARM list and in m_DataSets. This
    /// assumes both lists have the same order.
    /// </summary>
    public IDataSet CloneDataSet(IDataSet dataSet)
    {
      var data = (DataSet)dataSet;
      var index = m_DataSets.IndexOf(dataSet);
      data.UpdateMeasuringSet();
      var clone = data.Clone();
      if (data.ArmFluxusDataSet != null)
        m_ArmFluxusDevice.DataSets.Insert(m_ArmFluxusDevice.DataSets.IndexOf(data.ArmFluxusDataSet) + 1, clone.ArmFluxusDataSet);
      // If dataSet is not in m_DataSets, IndexOf gives -1 and the clone is inserted at index 0.
      InsertDataSetInternal(clone, index + 1);
      return clone;
    }

    public void RemoveDataSet(IDataSet dataSet)
    {
      if (!m_DataSets.Contains(dataSet))
      {
        s_Log.LogError("RemoveDataSet - DataSet not part of this DeviceData");
        return;
      }
      var data = (DataSet)dataSet;
      // The ARM counterpart is removed before the managed set, which raises DataSetRemoved.
      m_ArmFluxusDevice.DataSets.Remove(data.ArmFluxusDataSet);
      DeleteSet(dataSet);
    }

    public int LoadAsync(string fileName, Action<ELoadDeviceDataResult> finishedCallback)
    {
      // Passes this instance so the reader fills it; the result is whatever the reader returns.
      return m_FileReader.LoadAsync(fileName, this, finishedCallback);
    }

    public bool Save(string fileName)
    {
      return m_FileWriter.Save(fileName, this, m_ArmFluxusDevice);
    }

    public bool SaveSetup(ISetup setup, string fileName)
    {
      byte[] loggerData = null;
      if (m_ArmFluxusDevice.EoiLogBlob != null)
      {
        // The buffer is sized from the blob header and filled from offset 0; without a blob, null
        // is passed to the writer.
        loggerData = new byte[m_ArmFluxusDevice.EoiLogBlob.Header.BlobSize];
        m_ArmFluxusDevice.EoiLogBlob.ToBuffer(loggerData, 0);
      }
      var ret = m_FileWriter.SaveSetup(fileName, (FluxusSetup)setup, loggerData);
      // Reference comparison: only a successful save of the current setup clears Changed and the
      // whole change list.
      if (ret && setup == CurrentSetup)
        UnChange();
      return ret;
    }

    public bool SaveAsync(string fileName, Action<bool> finishedCallback)
    {
      try
      {
        // Opening and writing the file on the calling thread lets path or access errors return
        // false at once, before the background save starts and overwrites it.
        using (var f = new StreamWriter(fileName))
          f.WriteLine(" ");
      }
      catch (Exception e)
      {
        s_Log.LogError("Save - Error in writing to file " + fileName + ". Exception: " + e);
        return false;
      }

      // The save and the callback run on this new thread; returning true only means the thread was
      // started.
      var thread = new Thread(() =>
      {
        var ret = m_FileWriter.Save(fileName, this, m_ArmFluxusDevice);

        if (finishedCallback != null)
          finishedCallback(ret);
      });
      thread.Start();
      return true;
    }

    internal byte[] GetV25Data()
    {
      // Callers must check HasAttachedFLXData first, or this throws.
      if (!HasAttachedFLXData)
        throw new InvalidOperationException("V25 Data not present");
      return m_ArmFluxusDevice.FlxBlob.GetData();
    }

    internal void SetV25Data(byte[] buffer)
    {
      m_ArmFluxusDevice.UpdateFLXdata(buffer);
    }

    public bool SaveAttachedFLXData(string fileName)
    {
      if (!HasAttachedFLXData)
        return false;

      try
      {
        File.WriteAllBytes(fileName, m_ArmFluxusDevice.FlxBlob.GetData());
        return true;
      }
      catch (Exception e)
      {
        s_Log.LogError("SaveAttachedFLXData - Error in writing to file " + fileName +
                 ". Exception: " + e);
        return false;
      }
    }

    public bool SaveSnaps(string fileName)
    {
      // Returns false when there are no snaps or the snap logger text is empty.
      if (!SignalSnaps.Any() || string.IsNullOrEmpty(SnapLogger.AsTxt))
        return false;

      try
      {
        File.WriteAllText(fileName, SnapLogger.AsTxt);
        return true;
      }
      catch (Exception e)
      {
        s_Log.LogError("SaveSnap - Error in writing to file " + fileName + ". Exception: " + e);
        return false;
      }
    }

    #region Restore

    public bool SetFactorySetup(byte[] armFlxData)
    {
      // The buffer is parsed into the ARM device, then wrapped as a read-only factory setup; this
      // always returns true.
      m_ArmFluxusDevice.SetFactorySetupFromBuffer(armFlxData);
      SetFactorySetup(m_ArmFluxusDevice.FactorySetup.GetData(), m_ArmFluxusDevice.FactorySetup);
      return true;
    }

    public bool SetCurrentSetup(byte[] armFlxData)
    {
      // Only these two ARM values are restored on failure; if the exception comes after the
      // managed current setup was replaced, that replacement stays.
      ArmFluxusSetup oldArmFluxusSetup = m_ArmFluxusDevice.CurrentSetup;
      EoiLoggerBlob oldArmFluxusLoggerBlob = m_ArmFluxusDevice.EoiLogBlob;
      try
      {
        m_ArmFluxusDevice.SetCurrentSetupFromBuffer(armFlxData);
        var data = m_ArmFluxusDevice.CurrentSetup.GetData();
        SetCurrentSetup(data, m_ArmFluxusDevice.CurrentSetup);
        var loggerData = m_ArmFluxusDevice.GetEOIData();
        SetEoiLoggerEvents(loggerData);
      }
      catch (Exception e)
      {
        s_Log.LogWarning("SetCurrentSetup - failed with exception" + e);

        m_ArmFluxusDevice.CurrentSetup = oldArmFluxusSetup;
        m_ArmFluxusDevice.EoiLogBlob = oldArmFluxusLoggerBlob;
        return false;
      }
      return true;
    }

    /// <summary>
    /// With both flags false, only the current setup and the FLX blob are copied from the file;
    /// data sets and snaps are left as they are.
    /// </summary>
    public bool SetCurrentSetup(string v25FluxDataFile)
    {
      // imports CurrentSetup & LogEvents, but no Signal Snaps
      return SetFromV25File(v25FluxDataFile, setSnaps: false, setLoggerData: false);
    }

    public void SetCurrentSetup(IDataSet dataSet)
    {
      if (!m_DataSets.Contains(dataSet))
      {
        s_Log.LogError("RemoveDataSet - DataSet not part of this DeviceData");
        return;
      }
      var data = (DataSet)dataSet;
      var fluxus = (FluxusSetup)data.Setup;
      var armData = fluxus.Copy();

      // The ARM current setup is only replaced when the data set has an ARM data set.
      if ((IsArmDeviceData || m_ArmFluxusDevice.HasCurrentSetup()) && data.ArmFluxusDataSet != null)
        m_ArmFluxusDevice.SetCurrentSetup(data.ArmFluxusDataSet.Setup.Copy());
      // The ARM current setup is passed only when one exists, otherwise null.
      SetCurrentSetup(armData, m_ArmFluxusDevice.HasCurrentSetup() ? m_ArmFluxusDevice.CurrentSetup : null);
    }

    public bool SetSignalSnaps(byte[] armFlxData)
    {
      // Always returns true once the buffer is parsed and the snaps are replaced.
      m_ArmFluxusDevice.SetSignalSnapsFromBuffer(armFlxData);
      SetSignalSnaps(m_ArmFluxusDevice.GetSnapData());
      return true;
    }

    public bool SetSignalSnaps(string v25FluxDataFile)
    {
      // imports SignalSnaps String, valid only if provided
      return SetFromV25File(v25FluxDataFile, setSnaps: true, setLoggerData: false);
    }

    /// <summary>
    /// Replaces everything from one buffer, but returns false before touching managed state when
    /// the parsed ARM device is empty.
    /// </summary>
    public bool Set(byte[] armFlxData)
    {
      m_ArmFluxusDevice.SetFromBuffer(armFlxData);
      if (m_ArmFluxusDevice.IsEmpty())
        return false;

      // A missing factory setup clears it, while a missing current setup leaves the existing one
      // in place.
      if (m_ArmFluxusDevice.FactorySetup != null)
        SetFactorySetup(m_ArmFluxusDevice.FactorySetup.GetData(), m_ArmFluxusDevice.FactorySetup);
      else
        SetFactorySetup(null, null);
      if (m_ArmFluxusDevice.CurrentSetup != null)
        SetCurrentSetup(m_ArmFluxusDevice.CurrentSetup.GetData(), m_ArmFluxusDevice.CurrentSetup);

      SetEoiLoggerEvents(m_ArmFluxusDevice.GetEOIData());
      SetSignalSnaps(m_ArmFluxusDevice.GetSnapData());
      // Deleting one by one through DeleteSet raises DataSetRemoved for each old set before the
      // sets are rebuilt in ARM list order.
      while (m_DataSets.Count > 0)
        DeleteSet(m_DataSets.First());
      foreach (var armFluxusSet in m_ArmFluxusDevice.DataSets)
        AddNewDataSet(armFluxusSet.GetData(IsDeviceDataForRestore), armFluxusSet);
      return true;
    }

    /// <summary>
    /// Both flags true: the current setup, snaps, FLX blob and all data sets are replaced from the
    /// file.
    /// </summary>
    public bool Set(string v25FluxDataFile)
    {
      // imports DataSets & SignalSnaps String, valid only if provided
      return SetFromV25File(v25FluxDataFile, setSnaps: true, setLoggerData: true);
    }

    public bool RestoreSetup(ISetup setup)
    {
      // Goes through the buffer overload so a failure rolls back the ARM current setup and logger
      // blob.
      var buffer = setup.UpdateAndGetArmFlxData();
      return SetCurrentSetup(buffer);
    }

    #endregion

    private void SetFactorySetup(Setup setup, ArmFluxusSetup armSetup)
    {
      // A null setup still records ReplacedFactorySetup and raises FactorySetupChanged with null.
      if (setup == null)
      {
        SetFactorySetup((ISetup)null);
        return;
      }

      var armData = setup;
      var fluxus = new FluxusSetup(armData, armSetup, DataChanged, isReadOnly: true);
      SetFactorySetup((ISetup)fluxus);
    }

    private void SetEoiLoggerEvents(SetupEOILogger eoiLogger)
    {
      // Unlike the other setters, this records no change and raises no event.
      EoiLogger = eoiLogger;
    }
    #endregion



    public ISetup FactorySetup
    {
      get { return m_FactorySetup; }
    }

    public ISetup CurrentSetup
    {
      get { return m_CurrentSetup; }
    }

    public IEnumerable<ISignalSnap> SignalSnaps
    {
      get { return m_SignalSnaps; }
    }

    public IEnumerable<IDataSet> DataSets
    {
      get { return m_DataSets; }
    }

    public bool Changed { get; private set; }

    public IEnumerable<EDeviceDataChangeAction> Changes
    {
      get { return m_Changes; }
    }

    public bool HasEOILoggerData
    {
      get { return m_ArmFluxusDevice.GetEOIData().ItemCount != 0; }
    }

    public bool IsArmDeviceData
    {
      get
      {
        // True when the ARM device has a current setup or at least one data set.
        return m_ArmFluxusDevice != null &&
               (m_ArmFluxusDevice.CurrentSetup != null || m_ArmFluxusDevice.DataSets.Any());
      }
    }

    public bool IsCurrentSetupX2
    {
      get { return m_ArmFluxusDevice.HasCurrentSetup(); }
    }

    public bool HasAttachedFLXData
    {
      get { return m_ArmFluxusDevice.FlxBlob != null; }
    }

    public bool IsDeviceDataForRestore { get; set; }

    public event EventHandler<SetupEventArgs> FactorySetupChanged;
    public event EventHandler<SetupEventArgs> CurrentSetupChanged;
    public event EventHandler SignalSnapsChanged;
    public event EventHandler<DataSetEventArgs> DataSetAdded;
    public event EventHandler<DataSetEventArgs> DataSetRemoved;
    public event EventHandler<DataSetInsertedEventArgs> DataSetInserted;

    #region Private
    /// <summary>
    /// Loads the file into a scratch DeviceData and then copies parts of it into this instance. It
    /// blocks the calling thread by polling every 10 ms until the load callback has run. It returns
    /// false when the load fails or the copy inside the callback throws.
    /// </summary>
    private bool SetFromV25File(string v25FluxDataFile, bool setSnaps, bool setLoggerData)
    {
      var deviceData = new DeviceData();
      var done = false;
      var ok = false;
      Action<ELoadDeviceDataResult> finishedCallback =
        result =>
        {
          try
          {
            // Only UnknownFailure stops the copy here; every other result goes on to copy.
            if (result == ELoadDeviceDataResult.UnknownFailure)
              return;
            // This throws if the loaded file has no current setup. The exception is caught
            // below, so the rest of the copy is skipped.
            SetCurrentSetup(deviceData.m_ArmFluxusDevice.CurrentSetup.ToBuffer());
            if (setSnaps)
            {
              SetSignalSnaps(deviceData.m_ArmFluxusDevice.GetBuffer());
              SnapLogger = deviceData.SnapLogger;
            }
            if (setLoggerData)
            {
              while (m_DataSets.Count > 0)
                DeleteSet(m_DataSets.First());
              // The ARM list is emptied and refilled with the loaded ARM data set objects, each
              // paired with a new managed data set in the same order.
              m_ArmFluxusDevice.DataSets.Clear();
              foreach (var data in deviceData.m_ArmFluxusDevice.DataSets)
              {
                AddNewDataSet(data.GetData(IsDeviceDataForRestore), data);
                m_ArmFluxusDevice.DataSets.Add(data);
              }
            }
            // The FLX blob is taken from the loaded file even when it is null there.
            m_ArmFluxusDevice.FlxBlob = deviceData.m_ArmFluxusDevice.FlxBlob;
            ok = true;
          }
          catch (Exception e)
          {
            s_Log.LogWarning("SetFromV25File - failed with exception" + e);
          }
          finally
          {
            // Set in finally so the polling loop below ends after an early return or an exception
            // too.
            done = true;
          }
        };

      m_FileReader.LoadAsync(v25FluxDataFile, deviceData, finishedCallback);

      while (!done)
        Thread.Sleep(10);

      return ok;
    }

    internal void UnChange()
    {
      Changed = false;
      m_Changes.Clear();
    }

    private void DataChanged(EDeviceDataChangeAction changeAction)
    {
      Changed = true;
      // Changed stays true until UnChange, whatever kinds are recorded.
      if (!m_Changes.Contains(changeAction))
        m_Changes.Add(changeAction);
    }

    private void SetFactorySetup(ISetup setup)
    {
      m_FactorySetup = setup;
      DataChanged(EDeviceDataChangeAction.ReplacedFactorySetup);
      if (FactorySetupChanged == null)
        return;
      // Raised only after the field is set and the change is recorded, so handlers see the new
      // setup.
      FactorySetupChanged(this, new SetupEventArgs(setup));
    }

    private void SetCurrentSetup(FluxusSetup setup)
    {
      m_CurrentSetup = setup;
      DataChanged(EDeviceDataChangeAction.ReplacedCurrentSetup);
      if (CurrentSetupChanged == null)
        return;
      CurrentSetupChanged(this, new SetupEventArgs(setup));
    }

    private void AddDataSetInternal(IDataSet dataSet)
    {
      m_DataSets.Add(dataSet);
      DataChanged(EDeviceDataChangeAction.AddedDataSets);
      if (DataSetAdded == null)
        return;
      DataSetAdded(this, new DataSetEventArgs(dataSet));
    }

    /// <summary>
    /// Raises DataSetInserted with the index instead of DataSetAdded.
    /// </summary>
    private void InsertDataSetInternal(IDataSet dataSet, int index)
    {
      m_DataSets.Insert(index, dataSet);
      DataChanged(EDeviceDataChangeAction.AddedDataSets);
      if (DataSetInserted == null)
        return;
      DataSetInserted(this, new DataSetInsertedEventArgs(dataSet, index));
    }

    private void DeleteSet(IDataSet dataSet)
    {
      // The change is recorded and DataSetRemoved raised even when the set was not in the list.
      m_DataSets.Remove(dataSet);
      DataChanged(EDeviceDataChangeAction.RemovedDataSet);
      if (DataSetRemoved == null)
        return;
      DataSetRemoved(this, new DataSetEventArgs(dataSet));
    }

    private void SetSignalSnaps(List<ISignalSnap> snaps)
    {
      // The reference is replaced, so SignalSnaps returns this new list from now on.
      m_SignalSnaps = snaps;
      DataChanged(EDeviceDataChangeAction.ReplacedSignalSnaps);
      if (SignalSnapsChanged == null)
        return;
      SignalSnapsChanged(this, EventArgs.Empty);
    }

    #endregion
  }
}
