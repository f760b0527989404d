/*
 * Builds and maintains an editable logic-layer model of a device setup from an ISetup data source.
 * Each ultrasonic, refractometer and calculation channel gets a proxy, and global settings,
 * definitions, process inputs and outputs, measurement tasks and an optional analytic calibration
 * sample container are registered as child items. ReadFromDataSource is the rebuild path used by
 * the constructor and by Undo. It creates a fresh unit selector, builds the children in dependency
 * order, wires remote actions and process outputs to the measurement tasks, then runs
 * Synchronized, AddRules and Apply. The name and lookup members query the channel sets and
 * measurement tasks by channel id and active flag. Apply and Undo clear or inspect change flags on
 * tasks and calibration facades, and unit changes from the selector are pushed into measurement
 * tasks and points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using GardeVik.Tools.TraceLog;
using IPhysicalChannel = LordeNo.Contracts.DataSource.IPhysicalChannel;

namespace LordeNo.Logic
{
  [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
  public sealed class LogicSetup : TransmitterItemContainerBase,
                                   ILogicSetup
  {
    /// <summary>
    /// IsReadOnly is true when either the data-source setup is read-only or the caller forces it.
    /// Only this constructor assigns it, so it stays fixed for the object's lifetime.
    /// </summary>
    public LogicSetup(ISetup setup, 
                      DeviceData deviceData,
                      bool forceReadOnly)
      : base(Root, new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.SetupText), true)
    {
      m_Setup = setup;
      m_DeviceData = deviceData;
      IsReadOnly = setup.IsReadOnly || forceReadOnly;

      // Both sets must exist before ReadFromDataSource runs, because it reads
      // m_CalculationChannels while building the channel id list for global settings.
      m_CalculationChannels = new HashSet<CalculationChannelProxy>();
      m_PhysicalChannels = new HashSet<PhysicalChannelProxy>();

      // The factory is created once and kept across rebuilds; each ReadFromDataSource call only
      // refreshes its user substances.
      m_MediaLibrariesFactory = new MediaLibraries.MediaLibrariesFactory();

      ReadFromDataSource();
    }
 
    /// <summary>
    /// Rebuilds every child item from m_Setup and leaves the model unchanged (IsChanged false) and
    /// applied. The order matters: global settings feed definitions and channels, tasks need the
    /// factory, settings and definitions, and the selector, alarms, HPI value and process outputs
    /// need the finished tasks.
    /// </summary>
    internal void ReadFromDataSource()
    {
      // Runs before any AddItem below, so a rebuild adds its new items only after the previous
      // ones are destroyed.
      DestroyItems();
      IsChanged = false;

      // A new selector is created on every rebuild, and every child built below receives this
      // instance.
      m_UnitSelector = new TransmitterUnitSelector();
      m_UnitSelector.UnitChanged += UnitChanged;

      // The query is deferred, so its calculation channel ids depend on when GlobalSettings
      // enumerates it. Before CreateChannelsFromDataSource runs below, it sees the previous
      // build's proxies, or none on the first call; afterwards it sees the new ones. Physical ids
      // come straight from the data source.
      var allChannels = m_Setup.PhysicalChannels.Select(pch => pch.ChannelID)
                               .Concat(m_CalculationChannels.Select(cch => cch.ChannelId));

      var device = m_Setup.Device;
      var globalSetups = m_Setup.GlobalSetups;
       var localizationGlbS = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewDeviceSettings);
      m_GlobalSettings = new GlobalSettings(this, localizationGlbS, device, globalSetups, m_UnitSelector, allChannels);

      // User substances must be in the factory before the measurement tasks that receive it are
      // created.
      m_MediaLibrariesFactory.SetUserSubstances(m_Setup.UserSubstances);

      var globalUnits = m_GlobalSettings.DeviceDisplay.GlobalUnits;
      var localizationDefs = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewDefinitions);
     
      
      // On a rebuild, the OtherFluids, OtherMaterials and OtherTransducers entries of the previous
      // definitions are copied into the new ones so they survive. On the first call m_Definitions
      // is still null and nothing is copied.
      var newDefinitions = new LogicDefinitions(this, localizationDefs, m_UnitSelector);
      if (m_Definitions != null)
      {
        newDefinitions.FluidDefinitions.Add(m_Definitions.FluidDefinitions.OtherFluids);
        newDefinitions.MaterialDefinitions.Add(m_Definitions.MaterialDefinitions.OtherMaterials);
        newDefinitions.TransducerDefinitions.Add(m_Definitions.TransducerDefinitions.OtherTransducers);
      }
      m_Definitions = newDefinitions;
      // Channel proxies are built after definitions and global units exist, because each proxy
      // receives them.
      CreateChannelsFromDataSource(m_Definitions, globalSetups, globalUnits);
     
      var displayAndEdits = m_GlobalSettings.DeviceDisplay.DisplayAndEdits;
      var localizationProcessInputs = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsInputs);
      var processInputs = new ProcessInputsCollection(this, localizationProcessInputs, m_Setup.ProcessInputs, displayAndEdits, m_UnitSelector);
      m_ProcessInputs = processInputs;


      var localizationMeasurementTask = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewMeasurementTasks);
      var measurementTasks = new MeasurementTasksCollection(this,
                                                            localizationMeasurementTask, 
                                                            m_MediaLibrariesFactory,
                                                            m_GlobalSettings,
                                                            m_Definitions);
      m_MeasurementTasks = measurementTasks;

      // Compare points are initialized only after the whole task collection exists, since each
      // point receives the complete collection. Only concrete MeasurementPoint instances are
      // handled.
      foreach (var mt in m_MeasurementTasks.MeasurementTasks)
      {
        foreach (var mp in mt.MeasurementPoints)
        {
          var measurementPoint = mp as MeasurementPoint;
          if (measurementPoint != null)
          {
            measurementPoint.InitializeCompareMeasurementPoints(m_MeasurementTasks);
          }
        }
      }

      m_UnitSelector.SetMeasurementTasks(measurementTasks);

      // Alarm source units are refreshed after the selector knows the measurement tasks. The
      // foreach casts every alarm to AlarmProxy, so any other alarm implementation would throw
      // InvalidCastException.
      foreach (var channel in m_PhysicalChannels)
      {
        foreach (AlarmProxy alarm in channel.Alarms.Alarms)
        {
          alarm.UpdateSourceUnit();
        }
      }

      foreach (var channel in m_CalculationChannels)
      {
        foreach (AlarmProxy alarm in channel.Alarms.Alarms)
        {
          alarm.UpdateSourceUnit();
        }
      }

      // The HPI flag is derived from the tasks through GetIsHpiMeasure, so it must be created
      // after m_MeasurementTasks. The setter delegate is empty, so writes never reach the data
      // source; UpdateIsHpiMeasure keeps the value current.
      m_IsHpiMeasure = new TransmitterValue<bool>(this,
                                                  Localization.IsHpiMeasure,
                                                  GetIsHpiMeasure,
                                                  newValue =>{},
                                                  null);

      var localizationProcessOutputs = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsOutputs);
      var processOutputs = new ProcessOutputsCollection(this, 
                                                        localizationProcessOutputs,
                                                        m_UnitSelector, 
                                                        measurementTasks, 
                                                        m_Setup.ProcessOutputs,
                                                        globalSetups.MainModes);
      m_ProcessOutputs = processOutputs;

      // Each child is registered with the container so that Apply, Undo, change tracking and
      // read-only state reach it.
      AddItem(measurementTasks);
      AddItem(processInputs);
      AddItem(processOutputs);
      AddItem(newDefinitions);
      AddItem(m_GlobalSettings);
      AddItem(m_IsHpiMeasure);

      // Materialized once so that the Any check and the ordering do not enumerate the data-source
      // sequence twice.
      var sampleContainers = m_Setup.AnalyticCalibrationSamples.ToArray();

      if (sampleContainers.Any())
      {
        // Takes the container with the latest MeasurementStart. For starts 10, 30 and 20 it picks
        // the one with 30. OrderBy is stable, so among equal starts the last one in source order
        // wins.
        var lastSampleContainer = sampleContainers.OrderBy(c => c.MeasurementStart).LastOrDefault();
        var analyticCalibrationSampleContainer = new AnalyticCalibrationSampleContainer(this,
                                                                                        new LocalizationInfo(() => "sample container"),
                                                                                        lastSampleContainer,
                                                                                        m_UnitSelector);
        m_AnalyticCalibrationSampleContainer = analyticCalibrationSampleContainer;
        AddItem(analyticCalibrationSampleContainer);
      }

      // Wiring needs the tasks, process inputs and process outputs, so it runs only after all of
      // them are built.
      UpdateRulesForLinkagesRemoteActionsAndProcessInputs();

      Synchronized();
      // A failure while adding rules is logged and swallowed, so construction or rebuild still
      // reaches Apply and the read-only step.
      try
      {
        AddRules();
      }
      catch (Exception ex)
      {
        s_Log.LogError("An Error occurred in an atempt to add the setup rules" + Environment.NewLine + ex);
      }
      


      // Apply resets the task and calibration change flags and leaves IsChanged false.
      Apply();

      // Read-only state is pushed down to the children only when set; a writable setup relies on
      // the items' defaults.
      if (IsReadOnly)
      {
        SetIsReadOnly(IsReadOnly);
      }
    }

    /// <summary>
    /// Fills m_PhysicalChannels with ultrasonic proxies and then refractometer proxies, and refills
    /// m_CalculationChannels. Each proxy is both stored in its set and added as a child item. Every
    /// proxy receives the current unit selector, so this must run after m_UnitSelector is replaced.
    /// </summary>
    private void CreateChannelsFromDataSource(LogicDefinitions definitions, IGlobalSetups globalSetups, ILogicGlobalUnits globalUnits)
    {
      m_PhysicalChannels.Clear();

      foreach (IUltrasonicChannel ultraSonicChannel in m_Setup.UltrasonicChannels)
      {
        var localizationUltrasonic = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, ultraSonicChannel.ChannelID);
        var ultraSonicChannelProxy = new UltraSonicChannelProxy(this, 
                                                                localizationUltrasonic,
                                                                ultraSonicChannel,
                                                                definitions,
                                                                globalSetups,
                                                                globalUnits,
                                                                m_Setup.Device,
                                                                m_UnitSelector);
        m_PhysicalChannels.Add(ultraSonicChannelProxy);
        AddItem(ultraSonicChannelProxy);
      }

      foreach (IRefractometerChannel refractoMeterChannel in m_Setup.RefractometerChannels)
      {
        var localizationRefractometer = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, refractoMeterChannel.ChannelID);
        var refractoMeterChannelProxy = new RefractometerChannelProxy(this,
                                                                      localizationRefractometer,
                                                                      refractoMeterChannel,
                                                                      definitions,
                                                                      globalSetups,
                                                                      globalUnits,
                                                                      m_Setup.Device,
                                                                      m_UnitSelector);
        m_PhysicalChannels.Add(refractoMeterChannelProxy);
        AddItem(refractoMeterChannelProxy);
      }

      m_CalculationChannels.Clear();
      foreach (ICalculationChannel calculationChannel in m_Setup.CalculationChannels)
      {
        var localization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, calculationChannel.ChannelID);
        // PhysicalChannelsNames is a deferred Select over m_PhysicalChannels. The calculation
        // proxy therefore sees the physical set as it is whenever it enumerates, which is already
        // fully rebuilt at this point.
        var calculationChannelProxy = new CalculationChannelProxy(this,
                                                                  localization,
                                                                  calculationChannel,
                                                                  PhysicalChannelsNames,
                                                                  globalUnits,
                                                                  m_UnitSelector);
        m_CalculationChannels.Add(calculationChannelProxy);
        AddItem(calculationChannelProxy);
      }
    }

    public bool IsReadOnly { get; private set; }

    public ILogicAnalyticCalibrationSampleContainer AnalyticCalibrationSampleContainer { get { return m_AnalyticCalibrationSampleContainer; } }

    public ILogicGlobalSettings GlobalSettings
    {
      get { return m_GlobalSettings; }
    }

    /// <summary>
    /// Physical names come first, then calculation names; duplicates across the two kinds are not
    /// removed.
    /// </summary>
    public IEnumerable<string> AllChannelsNames
    {
      get { return PhysicalChannelsNames.Concat(CalculationChannelsNames); }
    }

    public IEnumerable<string> AllActiveChannelsNames
    {
      get { return GetAllActiveChannelNames(); }
    }

    /// <summary>
    /// Like the other name properties, this is a lazy query, so it reflects the sets at the time it
    /// is enumerated rather than when the property was read.
    /// </summary>
    public IEnumerable<string> PhysicalChannelsNames
    {
      get { return m_PhysicalChannels.Select(GetId); }
    }

    public IEnumerable<string> AllActivePhysicalChannelNames
    {
      get { return m_PhysicalChannels.Where(IsActive).Select(GetId); }
    }

    public IEnumerable<string> AllInactivePhysicalChannelNames
    {
      get { return m_PhysicalChannels.Where(IsNotActive).Select(GetId); }
    }
    
    public IEnumerable<string> UltraSonicChannelsNames
    {
      get { return UltrasonicChannels.Select(usc => usc.ChannelId); }
    }

    public IEnumerable<string> AllActiveUltraSonicChannelsNames
    {
      get { return UltrasonicChannels.Where(IsActive).Select(GetId); }
    }

    public IEnumerable<string> AllInactiveUltraSonicChannelsNames
    {
      get { return UltrasonicChannels.Where(IsNotActive).Select(GetId); }
    }

    public IEnumerable<string> RefractometerChannelsNames
    {
      get { return RefractometerChannels.Select(GetId); }
    }

    public IEnumerable<string> AllActiveRefractometerChannelsNames
    {
      get { return RefractometerChannels.Where(IsActive).Select(GetId); }
    }

    public IEnumerable<string> AllInactiveRefractometerChannelsNames
    {
      get { return RefractometerChannels.Where(IsNotActive).Select(GetId); }
    }

    public IEnumerable<string> CalculationChannelsNames
    {
      get { return m_CalculationChannels.Select(GetId); }
    }

    /// <summary>
    /// IsActive, IsNotActive and GetId are used as method groups by the name properties. They read
    /// IsActive.Value at enumeration time.
    /// </summary>
    private bool IsActive(ChannelProxy channel)
    {
      return channel.IsActive.Value;
    }

    private bool IsNotActive(ChannelProxy channel)
    {
      return !channel.IsActive.Value;
    }

    private string GetId(ChannelProxy channel)
    {
      return channel.ChannelId;
    }

    public IEnumerable<string> AllActiveCalculationChannelsNames
    {
      get { return m_CalculationChannels.Where(IsActive).Select(GetId); }
    }

    public IEnumerable<string> AllInactiveCalculationChannelsNames
    {
      get { return m_CalculationChannels.Where(IsNotActive).Select(GetId); }
    }

    /// <summary>
    /// Names are taken from AllProcessInputs of the collection built in ReadFromDataSource.
    /// </summary>
    public IEnumerable<string> ProcessInputsNames
    {
      get { return m_ProcessInputs.AllProcessInputs.Select(inp => inp.Name); }
    }

    public ILogicMeasurementTasks MeasurementTasks { get { return m_MeasurementTasks; } }

    public ILogicProcessInputs ProcessInputs { get { return m_ProcessInputs; }  }

    public ILogicProcessOutputs ProcessOutputs { get { return m_ProcessOutputs; } }

    public ILogicDefinitions LogicDefinitions { get { return m_Definitions; } }

    /// <summary>
    /// Counts every physical proxy, active or not; UnusedPhysicalChannelsCount counts only the
    /// inactive ones.
    /// </summary>
    public int RealPhysicalChannelsCount { get { return m_PhysicalChannels.Count; } }


    public uint UnusedPhysicalChannelsCount { get { return GetInactivePhysicalChannelsCount(); } }

    public ITransmitterValue<bool> IsHpiMeasure { get { return m_IsHpiMeasure; } }



    public ITransmitterUnitSelector UnitSelector { get { return m_UnitSelector; } }

    /// <summary>
    /// Saves the data-source setup object held here through DeviceData and returns its result.
    /// </summary>
    public bool Save(string fileName)
    {
      return m_DeviceData.SaveSetup(m_Setup, fileName);
    }

    /// <summary>
    /// Returns the first task, in collection order, whose task-level CalculationChannels holds the
    /// id. Channels attached to measurement points are not searched. Null is returned when there
    /// are no tasks or no match.
    /// </summary>
    public ILogicMeasurementTask GetMeasurementTaskForCalculationChannel(string calculationChannelId)
    {
      if (m_MeasurementTasks == null)
      {
        return null;
      }

      if (m_MeasurementTasks.MeasurementTasks == null || !m_MeasurementTasks.MeasurementTasks.Any())
      {
        return null;
      }

      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        var channel = measurementTask.CalculationChannels.FirstOrDefault(ch => ch.ChannelId == calculationChannelId);
        if (channel != null)
        {
          return measurementTask;
        }
      }

      return null;
    }

    /// <summary>
    /// The guards return null for a missing or empty task collection before the lookup is delegated
    /// to the collection.
    /// </summary>
    public ILogicMeasurementPoint GetMeasurementPointForChannel(string channelId)
    {
      if (m_MeasurementTasks == null)
      {
        return null;
      }

      if (m_MeasurementTasks.MeasurementTasks == null || !m_MeasurementTasks.MeasurementTasks.Any())
      {
        return null;
      }

      return m_MeasurementTasks.GetMeasurementPoint(channelId);
    }

    public ILogicUltraSonicMeasurementPoint GetUltraSonicMeasurementPointForChannel(string channelId)
    {
      if (m_MeasurementTasks == null)
      {
        return null;
      }

      if (m_MeasurementTasks.MeasurementTasks == null || !m_MeasurementTasks.MeasurementTasks.Any())
      {
        return null;
      }

      return m_MeasurementTasks.GetUltransonicMeasurementPoint(channelId);
    }

    public ILogicRefractometerMeasurementPoint GetRefractometerMeasurementPointForChannel(string channelId)
    {
      if (m_MeasurementTasks == null)
      {
        return null;
      }

      if (m_MeasurementTasks.MeasurementTasks == null || !m_MeasurementTasks.MeasurementTasks.Any())
      {
        return null;
      }

      return m_MeasurementTasks.GetRefractometerMeasurementPoint(channelId);
    }

    /// <summary>
    /// For each task in order, the task-level calculation channels are checked first, then each
    /// measurement point's own calculation channel. The first exact id match wins, otherwise null
    /// is returned.
    /// </summary>
    public ILogicCalculationChannel GetLogicCalculationChannel(string channelId)
    {
      if (m_MeasurementTasks == null)
      {
        return null;
      }

      if (m_MeasurementTasks.MeasurementTasks == null || !m_MeasurementTasks.MeasurementTasks.Any())
      {
        return null;
      }

      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        var channel = measurementTask.CalculationChannels.FirstOrDefault(cc => cc.ChannelId == channelId);
        if (channel != null)
        {
          return channel;
        }

        foreach (var measurementPoint in measurementTask.MeasurementPoints)
        {
          channel = measurementPoint.CalculationChannel;
          if (channel != null && channel.ChannelId == channelId)
          {
            return channel;
          }
        }
        
      }

      return null;
    }

    /// <summary>
    /// Unlike the lookups above, this does not check m_MeasurementTasks for null. Within each task,
    /// a task-level calculation channel with the id wins. Otherwise the first point whose ChannelId
    /// Contains the id is taken: it returns that point's calculation channel alarms when the
    /// channel's id matches exactly, else the point's own alarms. With no match the result is a new
    /// empty list.
    /// </summary>
    public IEnumerable<ILogicAlarm> GetAlarmsForGivenChannelId(string channelId)
    {
      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        var calculationChannel = measurementTask.CalculationChannels.FirstOrDefault(cc => cc.ChannelId == channelId);
        if (calculationChannel != null)
        {
          return calculationChannel.Alarms.Alarms;
        }

        var measurementPoint = measurementTask.MeasurementPoints.FirstOrDefault(mp => mp.ChannelId.Contains(channelId));
        if (measurementPoint != null)
        {
          calculationChannel = measurementPoint.CalculationChannel;
          if (calculationChannel != null && calculationChannel.ChannelId == channelId)
          {
            return calculationChannel.Alarms.Alarms;
          }

          return measurementPoint.Alarms.Alarms;
        }
      }

      return new List<ILogicAlarm>();
    }

    /// <summary>
    /// Returns 0 cast to ELoggerCol when the channel id is unknown or the channel has no primary
    /// series; otherwise returns the logger column of that series.
    /// </summary>
    public ELoggerCol GetPrimaryMeasure(string channelId)
    {
      var dsChannel = m_Setup.Channels.FirstOrDefault(ch => ch.ChannelID == channelId);
      if (dsChannel == null)
      {
        return 0;
      }

      var dsDataSeries = dsChannel.PrimarySeries;
      if (dsDataSeries == null)
      {
        return 0;
      }

      return dsDataSeries.LoggerColId;
    }

    public event EventHandler SetupChanged;
    public event EventHandler SetupValueChanged;

    /// <summary>
    /// Clears the task collection flag, each MeasurementTask's changed flag and each
    /// MultiPointCalibrationFacade's point-count flag before committing through base.Apply. Undo
    /// reads these same flags, so after Apply it takes the item-level path unless new structural
    /// changes are made.
    /// </summary>
    public override void Apply()
    {
      if (m_MeasurementTasks.IsMeasurementTaskCollectionChanged)
      {
        m_MeasurementTasks.IsMeasurementTaskCollectionChanged = false;
      }

      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        var task = measurementTask as MeasurementTask;
        if (task != null)
        {
          if (task.IsMeasurementTaskChanged)
          {
            task.IsMeasurementTaskChanged = false;
          }
          foreach (var point in measurementTask.UltraSonicMeasurementPoints)
          {
            var multiPointCalibrationFacade = point.FurtherSettings.FieldCalibration.MultiPointCalibration as MultiPointCalibrationFacade;
            if (multiPointCalibrationFacade != null)
            {
              if (multiPointCalibrationFacade.IsCalibrationPointsCountChanged)
              {
                multiPointCalibrationFacade.IsCalibrationPointsCountChanged = false;
              }
            }
          }
        }
      }
     
      base.Apply();
      IsChanged = false;
    }

    /// <summary>
    /// Undo has two paths. If the task collection, any task, any calibration point count, or the
    /// fluid or material definitions changed, the whole model is rebuilt from the data source and
    /// SetupChanged and SetupValueChanged are raised. Otherwise only item values are rolled back
    /// and the wiring is refreshed. The foreach casts each entry to MeasurementTask, so another
    /// implementation would throw InvalidCastException.
    /// </summary>
    public override void Undo()
    {
      var tasksChanged = false;
      var calPointsChanged = false;
      foreach (MeasurementTask measurementTask in m_MeasurementTasks.MeasurementTaskList)
      {
        tasksChanged |= measurementTask.IsMeasurementTaskChanged;
        foreach (var point in measurementTask.UltraSonicMeasurementPoints)
        {
          var multiPointCalibrationFacade = point.FurtherSettings.FieldCalibration.MultiPointCalibration as MultiPointCalibrationFacade;
          if (multiPointCalibrationFacade != null)
          {
            calPointsChanged |= multiPointCalibrationFacade.IsCalibrationPointsCountChanged;
          }
        }
      }

      var definitionsChanged = m_Definitions.FluidDefinitions.AreFluidDefinitionsChanged ||
                               m_Definitions.MaterialDefinitions.AreMaterialDefinitionsChanged;

      if (m_MeasurementTasks.IsMeasurementTaskCollectionChanged || tasksChanged || calPointsChanged || definitionsChanged)
      {
        ReadFromDataSource();

        if (SetupChanged != null)
        {
          SetupChanged(this, null);
        }

        if (SetupValueChanged != null)
        {
          SetupValueChanged(this, null);
        }
      }
      else
      {
        UndoChanges();
        UpdateRulesForLinkagesRemoteActionsAndProcessInputs();
        Synchronized();
        IsChanged = false;
      }
    }

    /// <summary>
    /// The base handling runs first; afterwards every change in any child is forwarded as
    /// SetupValueChanged when anyone is subscribed.
    /// </summary>
    public override void ItemIsChangedChanged(IEditState item, bool isChanged)
    {
      base.ItemIsChangedChanged(item, isChanged);

      if (SetupValueChanged == null)
      {
        return;
      }

      SetupValueChanged(this, null);
    }

    internal ISetup SourceSetup { get { return m_Setup; } }

    internal IEnumerable<PhysicalChannelProxy> PhysicalChannels { get { return m_PhysicalChannels; } }
    /// <summary>
    /// Both views filter by the Type tag and then Cast. A proxy whose tag is Ultrasonic or
    /// Refractometer but whose class differs would throw InvalidCastException when enumerated.
    /// </summary>
    private IEnumerable<UltraSonicChannelProxy> UltrasonicChannels { get { return m_PhysicalChannels.Where(pc => pc.Type == EPhysicalChannelType.Ultrasonic).Cast<UltraSonicChannelProxy>(); } }
    private IEnumerable<RefractometerChannelProxy> RefractometerChannels { get { return m_PhysicalChannels.Where(pc => pc.Type == EPhysicalChannelType.Refractometer).Cast<RefractometerChannelProxy>(); } }
    internal IEnumerable<CalculationChannelProxy> CalculationChannels { get { return m_CalculationChannels; } }

    internal TransmitterUnitSelector TransmitterUnitSelector { get { return m_UnitSelector; }}

    internal ILogicDeviceDescription DeviceDescription { get { return m_GlobalSettings.DeviceDescription; } }

    internal uint GetInactivePhysicalChannelsCount()
    {
      return (uint)m_PhysicalChannels.Count(p => !p.IsActive.Value);
    }

    /// <summary>
    /// HashSet enumeration order is not specified, so "first" here means any inactive channel, not
    /// a particular one; null is returned if all are active. The same holds for the ultrasonic and
    /// refractometer variants below.
    /// </summary>
    internal CalculationChannelProxy GetInactiveCalculationChannel()
    {
      return m_CalculationChannels.FirstOrDefault(ch => !ch.IsActive.Value);
    }

    internal UltraSonicChannelProxy GetInactiveUltrasonicChannel()
    {
      return UltrasonicChannels.FirstOrDefault(p => !p.IsActive.Value);
    }

    internal RefractometerChannelProxy GetInactiveRefractometerChannel()
    {
      return RefractometerChannels.FirstOrDefault(p => !p.IsActive.Value);
    }

    /// <summary>
    /// Returns the physical proxy with this id only if it is inactive, otherwise null; the
    /// calculation variant below works the same way.
    /// </summary>
    internal PhysicalChannelProxy GetSpecificInactivePhysicalChannel(string id)
    {
      return m_PhysicalChannels.FirstOrDefault(p => !p.IsActive.Value && p.ChannelId == id);
    }

    internal CalculationChannelProxy GetSpecificInactiveCalculationChannel(string id)
    {
      return m_CalculationChannels.FirstOrDefault(ch => !ch.IsActive.Value && ch.ChannelId == id);
    }

    /// <summary>
    /// Scans the selected fluid of every measurement point for a descriptor and hash equal to the
    /// argument. Any exception while walking the chain is logged and the result is true, so the
    /// fluid is reported as in use.
    /// </summary>
    internal bool IsUserFluidInUse(IDescriptorAndHash descriptorAndHash)
    {
      try
      {
        foreach (var mTask in MeasurementTasks.MeasurementTasks)
        {
          foreach (var logicMeasurementPoint in mTask.MeasurementPoints)
          {
            var descriptor = logicMeasurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluid.DescriptorAndHash.Descriptor;
            var hash = logicMeasurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluid.DescriptorAndHash.Hash;
            if (descriptorAndHash.IsEqual(descriptor, hash))
            {
              return true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        s_Log.LogError(string.Format("Exception caught in IsUserFluidInUser: {0}",ex));
        // there should be data that can be used then
        return true;
      }

      return false;
    }

    /// <summary>
    /// Checks the material of every pipe coat on ultrasonic points; coats without a selected
    /// material are skipped. As with fluids, an exception makes the result true.
    /// </summary>
    internal bool IsUserMaterialInUse(IDescriptorAndHash descriptorAndHash)
    {
      try
      {
        foreach (var mTask in MeasurementTasks.MeasurementTasks)
        {
          foreach (var logicMeasurementPoint in mTask.UltraSonicMeasurementPoints)
          {
            var coats = logicMeasurementPoint.PipeAndTransducers.Pipe.Coats;
            foreach (var coat in coats)
            {
              var material = coat.Material.SelectedMaterial;
              if (material != null && material.DescriptorAndHash.IsEqual(descriptorAndHash))
              {
                return true;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        s_Log.LogError(string.Format("Exception caught in IsUserFluidInUser: {0}", ex));
        // there should be data that can be used then
        return true;
      }

      return false;
    }

    /// <summary>
    /// Only points whose MeasurementAndFluid is a MeasurementAndFluidFacade have their media list
    /// refreshed.
    /// </summary>
    internal void UpdateFluidsList()
    {
      foreach (var mTask in MeasurementTasks.MeasurementTasks)
      {
        foreach (var logicMeasurementPoint in mTask.MeasurementPoints)
        {
          var mAndF = logicMeasurementPoint.MeasurementAndFluid as MeasurementAndFluidFacade;
          if (mAndF != null)
          {
            mAndF.UpdateMediaList();
          }
        }
      }
    }

    /// <summary>
    /// Only pipes that are a PipeFacade have their materials list refreshed.
    /// </summary>
    internal void UpdateMaterialsList()
    {
      foreach (var mTask in MeasurementTasks.MeasurementTasks)
      {
        foreach (var logicMeasurementPoint in mTask.UltraSonicMeasurementPoints)
        {
          var pipe = logicMeasurementPoint.PipeAndTransducers.Pipe as PipeFacade;
          if (pipe != null)
          {
            pipe.UpdateMaterialsList();
          }
        }
      }
    }

    /// <summary>
    /// Writes the value only when the recomputed flag differs from the current one, so an unchanged
    /// flag triggers no set.
    /// </summary>
    internal void UpdateIsHpiMeasure()
    {
      var isHpiMeasure = GetIsHpiMeasure();
      if (isHpiMeasure == m_IsHpiMeasure.Value)
      {
        return;
      }
      m_IsHpiMeasure.Value = GetIsHpiMeasure();
    }

    /// <summary>
    /// Wiring runs in this order: physical-point remote actions first, then calculation-channel
    /// remote actions, then process-output sources and scaling.
    /// </summary>
    internal void UpdateRulesForLinkagesRemoteActionsAndProcessInputs()
    {
      SetInputsInPhysicalChannelLinkagesAndRemoteActions();
      SetInputsInCalculationChannelRemoteActions();
      UpdateMeasurementTasksForProcessOutputs();
    }

    internal EHpiMode GetHpiMode()
    {
      return m_GlobalSettings.DeviceDescription.HpiModule.Value;
    }

    /// <summary>
    /// True when at least one measurement task reports HPI measuring; false for an empty task
    /// collection.
    /// </summary>
    private bool GetIsHpiMeasure()
    {
      var result = m_MeasurementTasks.MeasurementTasks.Any(measurementTask => measurementTask.IsHpiMeasure.Value);
      return result;
    }

    /// <summary>
    /// Duplicate ids are removed within each kind by the HashSets, but not across kinds, and the
    /// order inside each set is not specified.
    /// </summary>
    private IEnumerable<string> GetAllActiveChannelNames()
    {
      var physicalChannelNames =
        m_PhysicalChannels.Where(p => p.IsActive.Value).Aggregate(new HashSet<string>(),
                                                                  (s, p) =>
                                                                  {
                                                                    s.Add(p.ChannelId);
                                                                    return s;
                                                                  });
      var calculationChannelNames =
        m_CalculationChannels.Where(p => p.IsActive.Value).Aggregate(new HashSet<string>(),
                                                                  (s, p) =>
                                                                  {
                                                                    s.Add(p.ChannelId);
                                                                    return s;
                                                                  });

      return physicalChannelNames.Concat(calculationChannelNames);
    }

    /// <summary>
    /// Runs on every UnitSelector.UnitChanged event. UpdateUnits runs first; then the IsChanged
    /// flags of the global sound speed and density units decide which task and point units are
    /// overwritten.
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private void UnitChanged(object sender, EventArgs args)
    {
      UpdateUnits();

      var newSoundSpeed = m_GlobalSettings.DeviceDisplay.GlobalUnits.UnitSoundSpeed;
      var newDensity = m_GlobalSettings.DeviceDisplay.GlobalUnits.UnitDensity;
      var soundSpeedChanged = newSoundSpeed.IsChanged;
      var densityChanged = newDensity.IsChanged;

      foreach (var mTask in m_MeasurementTasks.MeasurementTasks)
      {
        if (soundSpeedChanged)
        {
          mTask.SoundSpeedUnit.Value = newSoundSpeed.Value;
        }

        foreach (var logicMeasurementPoint in mTask.MeasurementPoints)
        {
          // The analytic result chooses whether the analytics unit label follows sound speed or
          // density. NormSoundSpeed uses GPP.SoundSpeed, while Density and NormDensity use
          // GPP.Density. Any other result keeps its label, and a null selector unit leaves it
          // unchanged.
          var meda = logicMeasurementPoint.MeasurementAndFluid.SelectedFluid;
          var result = meda.AnalyticMeasureResult.Value;

          // Sound speed and density units are handled independently, so both are updated when
          // both changed.
          if (soundSpeedChanged)
          {
            logicMeasurementPoint.MeasurementAndFluid.Measure.SoundSpeedUnit.Value = newSoundSpeed.Value;
            if (EAnalyticResult.NormSoundSpeed == result)
            {
              var gUnit = m_UnitSelector.GetUnit(GPP.SoundSpeed);
              if (gUnit != null)
              {
                meda.AnalyticsGlobalUnit.Value = LordeNo.Localization.Localizator.GetGPPUnit(gUnit);
              }
            }
          }
          if (densityChanged)
          {
            if (EAnalyticResult.Density == result || EAnalyticResult.NormDensity == result)
            {
              var gUnit = m_UnitSelector.GetUnit(GPP.Density);
              if (gUnit != null)
              {
                meda.AnalyticsGlobalUnit.Value = LordeNo.Localization.Localizator.GetGPPUnit(gUnit);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Remote actions of calculation channels are given the process inputs and their channel's
    /// alarms. This covers both task-level channels and the channel attached to each measurement
    /// point. Only RemoteActionFacade instances are updated.
    /// </summary>
    private void SetInputsInCalculationChannelRemoteActions()
    {
      var processInputs = m_ProcessInputs as ProcessInputsCollection;

      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        foreach (var calculationChannel in measurementTask.CalculationChannels)
        {
          foreach (var remoteAction in calculationChannel.RemoteActions.RemoteActions)
          {
            var remoteActionFacade = remoteAction as RemoteActionFacade;
            if (remoteActionFacade != null)
            {
              SetCalculationChannelRemoteActionInputs(remoteActionFacade, calculationChannel, processInputs);
            }
          }
        }

        foreach (var measurementPoint in measurementTask.MeasurementPoints)
        {
          var calculationChannel = measurementPoint.CalculationChannel;
          if (calculationChannel == null)
          {
            continue;
          }

          foreach (var remoteAction in calculationChannel.RemoteActions.RemoteActions)
          {
            var remoteActionFacade = remoteAction as RemoteActionFacade;
            if (remoteActionFacade != null)
            {
              SetCalculationChannelRemoteActionInputs(remoteActionFacade, calculationChannel, processInputs);
            }
          }
        }
      }
    }

    /// <summary>
    /// Inputs are passed before alarms.
    /// </summary>
    private static void SetCalculationChannelRemoteActionInputs(RemoteActionFacade remoteAction, ILogicCalculationChannel calculationChannel, ProcessInputsCollection processInputs)
    {
      var alarms = calculationChannel.Alarms.Alarms;

      remoteAction.UpdateProcessInputs(processInputs.AllProcessInputs);
      remoteAction.UpdateAlarms(alarms);
    }

    /// <summary>
    /// A point that has its own calculation channel has the validation rules of its own remote
    /// actions removed; that channel's remote actions are wired separately. The direct cast throws
    /// if such an action is not a RemoteActionFacade. Points without a calculation channel get the
    /// process inputs and their own alarms.
    /// </summary>
    private void SetInputsInPhysicalChannelLinkagesAndRemoteActions()
    {
      foreach (var measurementTask in m_MeasurementTasks.MeasurementTasks)
      {
        var mPoints = measurementTask.MeasurementPoints;
        if (mPoints == null)
        {
          continue;
        }

        foreach (var measurementPoint in mPoints)
        {
          if (measurementPoint.CalculationChannel != null)
          {
            foreach (var remoteAction in measurementPoint.RemoteActions.RemoteActions)
            {
              ((RemoteActionFacade) remoteAction).RemoveValidationRules();
            }
            continue;
          }

          foreach (var remoteAction in measurementPoint.RemoteActions.RemoteActions)
          {
            var remoteActionFacade = remoteAction as RemoteActionFacade;
            if (remoteActionFacade != null)
            {
              remoteActionFacade.UpdateProcessInputs(m_ProcessInputs.AllProcessInputs);
              remoteActionFacade.UpdateAlarms(measurementPoint.Alarms.Alarms);
            }
          }
        }
      }
    }

    /// <summary>
    /// Only outputs whose source is a ProcessOutputSource are updated. Their scaling is updated too
    /// when it is a ProcessOutputScaling.
    /// </summary>
    private void UpdateMeasurementTasksForProcessOutputs()
    {
      foreach (var processOutput in m_ProcessOutputs.AllProcessOutputs)
      {
        var source = processOutput.Source as ProcessOutputSource;
        if (source != null)
        {
          source.UpdateMeasurementTasks(m_MeasurementTasks);
          var mainMode = processOutput.Scaling as ProcessOutputScaling;
          if (mainMode != null)
          {
            mainMode.UpdateMeasurementTasks(m_MeasurementTasks);
          }
         
        }
      }
    }

    /// <summary>
    /// Kept across rebuilds; ReadFromDataSource only refreshes its user substances.
    /// </summary>
    private readonly LordeNo.Contracts.MediaLibraries.IMediaLibrariesFactory m_MediaLibrariesFactory;
    /// <summary>
    /// The channel sets are created once and cleared and refilled on each rebuild, so references
    /// handed out to them stay valid.
    /// </summary>
    private readonly HashSet<CalculationChannelProxy> m_CalculationChannels;
    private readonly ISetup m_Setup;
    /// <summary>
    /// Holds both ultrasonic and refractometer proxies, told apart by their Type.
    /// </summary>
    private readonly HashSet<PhysicalChannelProxy> m_PhysicalChannels;
    private readonly DeviceData m_DeviceData;

    /// <summary>
    /// These fields are replaced on every ReadFromDataSource call, so callers should not cache the
    /// objects across an Undo that rebuilds.
    /// </summary>
    private TransmitterValue<bool> m_IsHpiMeasure;
    private GlobalSettings m_GlobalSettings;
    private MeasurementTasksCollection m_MeasurementTasks;
    private ILogicProcessInputs m_ProcessInputs;
    private ILogicProcessOutputs m_ProcessOutputs;
    private LogicDefinitions m_Definitions;
    private TransmitterUnitSelector m_UnitSelector;
    /// <summary>
    /// Set only when the data source has sample containers; on a rebuild with none it keeps its
    /// earlier value.
    /// </summary>
    private ILogicAnalyticCalibrationSampleContainer m_AnalyticCalibrationSampleContainer;

    private static readonly Source s_Log = new Source("Logic.LogicSetup");
  }


}
