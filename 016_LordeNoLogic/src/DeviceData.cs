/*
 * Wraps a device-data source in logic-side objects and keeps them in step with it. Each source
 * data set, the factory setup and the current setup get a DataSet wrapper, and each signal snap
 * gets a numbered SignalSnap; all share one UnitSelector. Handlers on the source's events rebuild
 * or update these wrappers, tell the selection and the optional virtual device data, and then
 * raise this class's own events. Calls that change data (clone, delete, set current, restore) are
 * passed to the source, and the resulting source events update the wrappers. The unit selector
 * used by the snaps and by unit lookups follows the data set that is active in the selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class DeviceData: ILogicDeviceData
  {
    private readonly VirtualDeviceData m_VirtualDeviceData;
    private readonly EConnectionKind m_ConnectionKind;
    private readonly ILordeNoFactory m_Factory;
    private readonly IConfigurationManager m_ConfigManager;
    private readonly IExcelGenerator m_ExcelGenerator;
    private readonly IDeviceData m_DeviceData;
    /// <summary>
    /// Snap wrappers in source order, numbered from 1; rebuilt in full whenever the source reports
    /// a snap change.
    /// </summary>
    private readonly List<ILogicSignalSnap> m_SignalSnaps;
    /// <summary>
    /// Wrappers in display order; m_DataSetDictionary maps each source data set to the same
    /// wrapper, and every add, insert or removal updates both together.
    /// </summary>
    private readonly List<ILogicDataSet> m_DataSets;
    private readonly Dictionary<IDataSet, ILogicDataSet> m_DataSetDictionary;
    private readonly UnitSelector m_UnitSelector;
    private readonly DeviceDataSelection m_Selection;
    /// <summary>
    /// Set by RestoreSetup and cleared by FireRestoreEventIfRestored, so the next current-setup
    /// change raises CurrentSetupRestored once.
    /// </summary>
    private bool m_IsAboutToRestore;

    private DeviceData(VirtualDeviceData virtualDeviceData, ILordeNoFactory factory,
      IConfigurationManager configManager, IDeviceData deviceData, EConnectionKind connectionKind)
    {
      m_VirtualDeviceData = virtualDeviceData;
      m_ConnectionKind = connectionKind;
      m_Factory = factory;
      m_ConfigManager = configManager;
      m_DeviceData = deviceData;
      m_IsAboutToRestore = false;

      // The generator gets this instance during construction, before the setups, snaps and data
      // sets below are built.
      m_ExcelGenerator = factory.CreateExcelGenerator(configManager);
      m_ExcelGenerator.Initialize(this);

      FileName = string.Empty;
      m_SignalSnaps = new List<ILogicSignalSnap>();
      m_DataSets = new List<ILogicDataSet>();
      m_DataSetDictionary = new Dictionary<IDataSet, ILogicDataSet>();

      m_UnitSelector = new UnitSelector(configManager);
      m_Selection = new DeviceDataSelection(this);
      // Subscribed before the setups are added, so selection changes made while they are added
      // also update the snaps' transmitter selector.
      m_Selection.ActiveDataSetChanged += Selection_ActiveDataSetChanged;

      if (m_DeviceData.FactorySetup != null)
      {
        SetFactorySetup(m_DeviceData.FactorySetup);
      }

      if (m_DeviceData.CurrentSetup != null)
      {
        SetCurrentSetup(m_DeviceData.CurrentSetup);
      }

      foreach (ISignalSnap snap in m_DeviceData.SignalSnaps)
      {
        // Count + 1 numbers the snaps from 1: the first snap gets 1 and the third gets 3.
        m_SignalSnaps.Add(new SignalSnap(m_SignalSnaps.Count + 1, snap, m_UnitSelector));
      }

      // The selector is set on all snaps here; the SignalSnap constructor only gets the shared
      // unit selector.
      SetSignalSnapsTransmitterUnitSelector();

      // Snaps are built before the data sets because AddDataSet passes m_SignalSnaps to
      // ExtractSnaps on each new wrapper.
      foreach (IDataSet dataSet in deviceData.DataSets)
      {
        AddDataSet(dataSet);
      }

      // The handlers are attached only after the initial state is built, so the source events they
      // handle are the ones raised after construction.
      m_DeviceData.FactorySetupChanged += DeviceDataFactorySetupChanged;
      m_DeviceData.CurrentSetupChanged += DeviceDataCurrentSetupChanged;
      m_DeviceData.SignalSnapsChanged += DeviceDataSignalSnapsChanged;
      m_DeviceData.DataSetAdded += DeviceDataDataSetAdded;
      m_DeviceData.DataSetRemoved += DeviceDataDataSetRemoved;
      m_DeviceData.DataSetInserted += DeviceDataOnDataSetInserted;
    }

    public DeviceData(VirtualDeviceData virtualDeviceData, IConfigurationManager configManager, IDeviceData deviceData, EConnectionKind connectionKind)
      : this(virtualDeviceData, new DefaultLordeNoFactory(), configManager, deviceData, connectionKind)
    {
    }

    /// <summary>
    /// Reverse lookup by scanning the dictionary values, linear in the number of data sets. If
    /// nothing matches, FirstOrDefault returns a default pair, so the result is null. The factory
    /// and current setups are not in the dictionary, so they also give null.
    /// </summary>
    public IDataSet GetDataSet(ILogicDataSet logicDataSet)
    {
      var result = m_DataSetDictionary.FirstOrDefault(set => set.Value == logicDataSet);

      return result.Key;
    }

    /// <summary>
    /// Looks in the registered data sets first, then compares with the current and factory setup
    /// wrappers and returns their SourceSetup. Any other value gives null.
    /// </summary>
    public ISetup GetSetup(ILogicDataSet logicDataSet)
    {
      if (m_DataSetDictionary.ContainsValue(logicDataSet))
      {
        var result = m_DataSetDictionary.First(set => set.Value == logicDataSet);
        return result.Key.Setup;
      }

      if (CurrentSetup == logicDataSet)
      {
        var currentSetup = CurrentSetup as DataSet;

        return currentSetup == null ? null : currentSetup.SourceSetup;
      }

      if (FactorySetup == logicDataSet)
      {
        var factorySetup = FactorySetup as DataSet;

        return factorySetup == null ? null : factorySetup.SourceSetup;
      }

      return null;
    }

    /// <summary>
    /// Marks that a restore is pending, then passes the call to the source. The flag stays set
    /// until the next current-setup change is handled, whether or not the restore succeeded.
    /// </summary>
    public bool RestoreSetup(ISetup setup)
    {
      m_IsAboutToRestore = true;
      var result = m_DeviceData.RestoreSetup(setup);
      return result;
    }

    public DeviceDataSelection TheSelection { get { return m_Selection; } }
    public string FileName { get; set; }

    /// <summary>
    /// The clone is looked up in the dictionary right after the source call, so it must already be
    /// registered through AddDataSet or DeviceDataOnDataSetInserted; otherwise the indexer throws
    /// KeyNotFoundException. Unknown wrappers, including the two setups, give null.
    /// </summary>
    public ILogicDataSet CloneDataSet(ILogicDataSet dataSet)
    {
      IDataSet foxDataSet = GetDataSet(dataSet);

      if (foxDataSet == null)
      {
        return null;
      }

      IDataSet clonedDataSice = m_DeviceData.CloneDataSet(foxDataSet);

      return m_DataSetDictionary[clonedDataSice];
    }

    /// <summary>
    /// Only removes the data set at the source. The wrapper is dropped later by
    /// DeviceDataDataSetRemoved, when the source raises DataSetRemoved.
    /// </summary>
    public void DeleteDataSet(ILogicDataSet dataSet)
    {
      IDataSet foxDataSet = GetDataSet(dataSet);

      if (foxDataSet == null)
      {
        return;
      }

      m_DeviceData.RemoveDataSet(foxDataSet);
    }

    /// <summary>
    /// Unregistered wrappers are ignored. The new CurrentSetup wrapper is built by
    /// DeviceDataCurrentSetupChanged when the source reports the change.
    /// </summary>
    public void SetCurrentSetup(ILogicDataSet dataSet)
    {
      IDataSet foxDataSet = GetDataSet(dataSet);

      if (foxDataSet == null)
      {
        return;
      }

      m_DeviceData.SetCurrentSetup(foxDataSet);
    }

    public bool Save(string fileName)
    {
      return m_DeviceData.Save(fileName);
    }

    /// <summary>
    /// The callback and the returned value both come from the source's SaveAsync.
    /// </summary>
    public bool Save(string fileName, Action<bool> finishedCallback)
    {
      return m_DeviceData.SaveAsync(fileName, finishedCallback);
    }

    public bool SaveSnaps(string fileName)
    {
      return m_DeviceData.SaveSnaps(fileName);
    }

    public bool SaveAttachedFLXData(string fileName)
    {
      return m_DeviceData.SaveAttachedFLXData(fileName);
    }

    /// <summary>
    /// The transmitter selector comes from the setup of the active data set, or is null when
    /// nothing is selected; the shared unit selector then chooses the unit for the given GPP.
    /// </summary>
    public IUnit GetLordeNoUnit(GPP gpp)
    {
      // ReSharper disable AssignNullToNotNullAttribute
      var transmitterSelector = Selection.DataSet != null ? Selection.DataSet.LogicSetup.UnitSelector : null;
      // ReSharper restore AssignNullToNotNullAttribute

      return m_UnitSelector.GetLordeNoUnit(transmitterSelector, gpp, string.Empty);
    }

    public IUnit GetLordeNoUnit(EUnitSelectionMode mode)
    {
      // ReSharper disable AssignNullToNotNullAttribute
      var transmitterSelector = Selection.DataSet != null ? Selection.DataSet.LogicSetup.UnitSelector : null;
      // ReSharper restore AssignNullToNotNullAttribute

      return m_UnitSelector.GetLordeNoUnit(transmitterSelector, mode);
    }

    public System.Xml.XmlDocument GetExcelPreview(ReportDiagrams diagrams, EReportTab tab)
    {
      return m_ExcelGenerator.GetExcelPreview(diagrams, tab);
    }

    public bool WriteExcelReport(ReportDiagrams diagrams, string fileName)
    {
      return m_ExcelGenerator.WriteExcelReport(diagrams, fileName);
    }

    public ILogicDataSet FactorySetup { get; private set; }
    public ILogicDataSet CurrentSetup { get; private set; }

    public IEnumerable<ILogicSignalSnap> SignalSnaps
    {
      get { return m_SignalSnaps; }
    }

    public IEnumerable<ILogicDataSet> DataSets
    {
      get { return m_DataSets; }
    }

    public ILogicDeviceDataSelection Selection { get { return m_Selection; } }

    /// <summary>
    /// For file connections the name is the last part of FileName (an empty FileName gives an empty
    /// name). For other connection kinds it is derived from the connection kind.
    /// </summary>
    public string Name
    {
      get
      {
        if (m_ConnectionKind == EConnectionKind.LordeNoFile)
          return Path.GetFileName(FileName);

        var result = Helpers.GetDeviceNameFromConnectionKind(m_ConnectionKind);

        return result;
      }
    }

    /// <summary>
    /// For a device connection with a current setup, the serial number is appended, as in "Name:
    /// serial".
    /// </summary>
    public string LongName
    {
      get
      {
        if (m_ConnectionKind == EConnectionKind.LordeNoFile || CurrentSetup == null)
          return Name;

        var c = CurrentSetup.LogicSetup;
        var sn = c.GlobalSettings.DeviceDescription.SerialNumber.Value;

        return string.Format("{0}: {1}", Name, sn);
      }
    }

    public bool Changed
    {
      get { return m_DeviceData.Changed; }
    }

    public IEnumerable<EDeviceDataChangeAction> Changes
    {
      get { return m_DeviceData.Changes; }
    }

    public bool IsCurrentSetupX2
    {
      get { return m_DeviceData.IsCurrentSetupX2; }
    }

    public bool IsArmDeviceData
    {
      get { return m_DeviceData.IsArmDeviceData; }
    }

    public bool HasAttachedFLXData
    {
      get { return m_DeviceData.HasAttachedFLXData; }
    }

    public event EventHandler<LogicDataSetEventArgs> FactorySetupChanged;
    public event EventHandler<LogicDataSetEventArgs> CurrentSetupChanged;
    public event EventHandler SignalSnapsChanged;
    public event EventHandler<LogicDataSetInsertedEventArgs> DataSetInserted;
    public event EventHandler<LogicDataSetEventArgs> DataSetRemoved;
    public event EventHandler CurrentSetupRestored;

    internal bool SaveSetup(ISetup setup, string fileName)
    {
      return m_DeviceData.SaveSetup(setup, fileName);
    }

    /// <summary>
    /// Keeps every snap's transmitter selector in line with the newly active data set.
    /// </summary>
    private void Selection_ActiveDataSetChanged(object sender, LogicDataSetEventArgs args)
    {
      SetSignalSnapsTransmitterUnitSelector();
    }

    private void DeviceDataFactorySetupChanged(object sender, SetupEventArgs args)
    {
      // Checked before the swap, because SetFactorySetup replaces the wrapper and the old one
      // would no longer match the selection.
      bool active = Selection.DataSet != null && Selection.DataSet == FactorySetup;
      SetFactorySetup(args.Setup);

      if (FactorySetup == null)
      {
        return;
      }

      if (active)
      {
        FactorySetup.Selection.IsActive = true;
      }
    }

    private void DeviceDataCurrentSetupChanged(object sender, SetupEventArgs args)
    {
      bool active = Selection.DataSet != null && Selection.DataSet == CurrentSetup;
      SetCurrentSetup(args.Setup);

      if (CurrentSetup == null)
      {
        return;
      }

      // The new current setup becomes active if the old one was active, or, for non-file
      // connections, if nothing was selected at all.
      if (active || (m_ConnectionKind != EConnectionKind.LordeNoFile && Selection.DataSet == null))
      {
        CurrentSetup.Selection.IsActive = true;
      }

      // Runs after the swap and the activation, so CurrentSetupRestored listeners see the new
      // current setup.
      FireRestoreEventIfRestored();
    }

    /// <summary>
    /// Rebuilds every snap wrapper and renumbers them from 1. Each data set then re-extracts its
    /// snaps, the selection is updated, and the device-level event fires before each data set's own
    /// SnapsChanged. The casts hold because every entry in m_DataSets is created as a DataSet in
    /// this class.
    /// </summary>
    private void DeviceDataSignalSnapsChanged(object sender, EventArgs args)
    {
      m_SignalSnaps.Clear();

      foreach (ISignalSnap snap in m_DeviceData.SignalSnaps)
      {
        var signalSnap = new SignalSnap(m_SignalSnaps.Count + 1, snap, m_UnitSelector);
        m_SignalSnaps.Add(signalSnap);
      }

      SetSignalSnapsTransmitterUnitSelector();

      foreach (ILogicDataSet dataSet in m_DataSets)
      {
        ((DataSet) dataSet).ExtractSnaps(m_SignalSnaps);
      }

      m_Selection.UpdateSignalSnaps();

      // ReSharper disable PossibleNullReferenceException
      if (SignalSnapsChanged != null)
      // ReSharper restore PossibleNullReferenceException
      {
        SignalSnapsChanged(this, args);
      }

      foreach (ILogicDataSet dataSet in m_DataSets)
      {
        var armLogicDataSet = (DataSet)dataSet;
        armLogicDataSet.FireSnapsChanged();
      }
    }

    /// <summary>
    /// Same as AddDataSet but inserts at the source's index. For example, index 0 puts the wrapper
    /// first and reports index 0 in DataSetInserted.
    /// </summary>
    private void DeviceDataOnDataSetInserted(object sender, DataSetInsertedEventArgs dataSetInsertedEventArgs)
    {
      int idx = dataSetInsertedEventArgs.Index;
      IDataSet dataSet = dataSetInsertedEventArgs.DataSet;
      var logicDataSet = new DataSet(m_Factory, m_ConfigManager, this, m_UnitSelector, dataSet);
      logicDataSet.ExtractSnaps(m_SignalSnaps);
      m_DataSetDictionary.Add(dataSet, logicDataSet);
      m_DataSets.Insert(idx, logicDataSet);
      
      // ReSharper disable PossibleNullReferenceException
      if (DataSetInserted != null)
      // ReSharper restore PossibleNullReferenceException
      {
        DataSetInserted(this, new LogicDataSetInsertedEventArgs(logicDataSet, idx));
      }

      m_Selection.DataSetAdded(logicDataSet);

      if (m_VirtualDeviceData != null)
      {
        m_VirtualDeviceData.AddDataSet(logicDataSet);
      }
    }

    private void DeviceDataDataSetAdded(object sender, DataSetEventArgs args)
    {
      IDataSet dataSet = args.DataSet;
      AddDataSet(dataSet);
    }

    private void DeviceDataDataSetRemoved(object sender, DataSetEventArgs args)
    {
      IDataSet dataSet = args.DataSet;
      RemoveDataSet(dataSet);
    }

    /// <summary>
    /// Appends a wrapper for the source data set. The reported index is the new last position: with
    /// three data sets already present, it is 3. A source data set that is already registered makes
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    private void AddDataSet(IDataSet dataSet)
    {
      var logicDataSet = new DataSet(m_Factory, m_ConfigManager, this, m_UnitSelector, dataSet);
      logicDataSet.ExtractSnaps(m_SignalSnaps);
      m_DataSetDictionary.Add(dataSet, logicDataSet);
      m_DataSets.Add(logicDataSet);
      
      // ReSharper disable PossibleNullReferenceException
      if (DataSetInserted != null)
      // ReSharper restore PossibleNullReferenceException
      {
        DataSetInserted(this, new LogicDataSetInsertedEventArgs(logicDataSet, m_DataSets.Count - 1));
      }

      m_Selection.DataSetAdded(logicDataSet);

      if (m_VirtualDeviceData != null)
      {
        m_VirtualDeviceData.AddDataSet(logicDataSet);
      }
    }

    /// <summary>
    /// The data set must be registered; an unknown one makes the indexer throw
    /// KeyNotFoundException. Listeners get the removal event before the selection and the virtual
    /// device data are told.
    /// </summary>
    private void RemoveDataSet(IDataSet dataSet)
    {
      var logicDataSet = m_DataSetDictionary[dataSet];
      m_DataSetDictionary.Remove(dataSet);
      m_DataSets.Remove(logicDataSet);

      // ReSharper disable PossibleNullReferenceException
      if (DataSetRemoved != null)
      // ReSharper restore PossibleNullReferenceException
      {
        DataSetRemoved(this, new LogicDataSetEventArgs(logicDataSet));
      }

      m_Selection.DataSetRemoved(logicDataSet);

      if (m_VirtualDeviceData != null)
      {
        m_VirtualDeviceData.RemoveDataSet(logicDataSet);
      }
    }

    /// <summary>
    /// The old wrapper leaves the selection before the new one is built, and the new one joins it
    /// only after FactorySetupChanged is raised. A null setup leaves FactorySetup null.
    /// </summary>
    private void SetFactorySetup(ISetup setup)
    {
      m_Selection.DataSetRemoved(FactorySetup);
      FactorySetup = setup == null ? null : new DataSet(m_Factory, m_ConfigManager, this, m_UnitSelector, setup);

      // ReSharper disable PossibleNullReferenceException
      if (FactorySetupChanged != null)
      // ReSharper restore PossibleNullReferenceException
      {
        FactorySetupChanged(this, new LogicDataSetEventArgs(FactorySetup));
      }

      m_Selection.DataSetAdded(FactorySetup);
    }

    /// <summary>
    /// Same order as SetFactorySetup. The virtual device data, when present, is also given the new
    /// wrapper, which may be null.
    /// </summary>
    private void SetCurrentSetup(ISetup setup)
    {
      m_Selection.DataSetRemoved(CurrentSetup);
      var currentSetup = (setup == null) ? null : new DataSet(m_Factory, m_ConfigManager, this, m_UnitSelector, setup);
      CurrentSetup = currentSetup;

      // ReSharper disable PossibleNullReferenceException
      if (CurrentSetupChanged != null)
      // ReSharper restore PossibleNullReferenceException
      {
        CurrentSetupChanged(this, new LogicDataSetEventArgs(CurrentSetup));
      }

      m_Selection.DataSetAdded(CurrentSetup);

      if (m_VirtualDeviceData != null)
      {
        m_VirtualDeviceData.SetCurrentSetup(this, currentSetup);
      }
    }

    /// <summary>
    /// Casts each snap to SignalSnap; all snaps are created as SignalSnap in this class.
    /// </summary>
    private void SetSignalSnapsTransmitterUnitSelector()
    {
      // ReSharper disable AssignNullToNotNullAttribute
      var transmitterSelector = Selection.DataSet != null ? Selection.DataSet.LogicSetup.UnitSelector : null;
      // ReSharper restore AssignNullToNotNullAttribute

      foreach (ILogicSignalSnap snap in m_SignalSnaps)
      {
        (snap as SignalSnap).SetTransmitterUnitSelector(transmitterSelector);
      }
    }

    /// <summary>
    /// Does nothing unless RestoreSetup ran before. Clearing the flag after raising the event means
    /// a restore is reported once, on the first current-setup change that follows it.
    /// </summary>
    private void FireRestoreEventIfRestored()
    {
      if (! m_IsAboutToRestore)
      {
        return;
      }

      // ReSharper disable once PossibleNullReferenceException
      if (CurrentSetupRestored != null) CurrentSetupRestored(this, EventArgs.Empty);

      m_IsAboutToRestore = false;
    }
  }
}
