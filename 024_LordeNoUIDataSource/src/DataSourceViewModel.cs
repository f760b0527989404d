/*
 * A tab view model for the data source page that tracks connections and setup edits. The
 * constructor subscribes to shared connection events and to device-data changes on the existing
 * non-virtual connections. Each of these events recomputes the
 * single-connection-without-device-data flag. Initialize hooks the active data set's setup-change
 * event and the device's setup-restore event. Setup changes only set a flag, and ReInitialize
 * later acts on it by re-initializing the data set and marking it changed.
 */
using System;
using System.Linq;

using LordeNo.UI.Common;
using System.Windows.Input;
using LordeNo.Localization.UI;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.DataSource
{
  using UI = LordeNo.Localization.UI.UI;

  public class DataSourceViewModel : TabViewModelBase
  {
    /// <summary>
    /// Setup-value events set this flag and ReInitialize clears it, so the data set is rebuilt once
    /// per batch of edits rather than on every change.
    /// </summary>
    bool m_SetupValuesChanged;

    public DataSourceViewModel() : base(TabTypes.DataSource, TabUpdateType.DataSet, () => UI.DataSourceView, true, true, false)
    {
      m_SetupValuesChanged = false;

      AddConnectionCommand = new RelayCommand(OnAddConnection, OnCanAddConnection, Logic.ApplicationReportManager);

      CommonData.ActiveConnectionChanged += CommonData_ActiveConnectionChanged;
      CommonData.ConnectionAddedEvent += CommonData_ConnectionAdded;
      CommonData.ConnectionRemovedEvent += CommonData_ConnectionRemoved;

      // Connections that exist before construction are hooked here; later ones are hooked in
      // CommonData_ConnectionAdded and unhooked in CommonData_ConnectionRemoved.
      foreach (ConnectionViewModel connection in CommonData.Connections.Where(c=>!c.IsVirtualConnection)) {
        connection.ActiveDeviceDataChanged += Connection_ActiveDeviceDataChanged;
      }

      // This computes the initial value so the binding is correct before any event fires.
      UpdateHasOnlyOneConnectionTabWithNoDeviceData();
    }

    // Commands

    public ICommand AddConnectionCommand { get; private set; }

    // Properties

    public bool HasOnlyOneConnectionTabWithNoDeviceData { get; private set; }

    /// <summary>
    /// Reads and writes go straight to the stored configuration, so the expanded state follows
    /// CurrentConfig rather than this instance.
    /// </summary>
    public bool IsDeviceConnectionSettingsExpanded
    {
      get 
      {
        return CurrentConfig.DataSourceConfig.IsDeviceConfigurationExpanded;
      }

      set 
      {
        CurrentConfig.DataSourceConfig.IsDeviceConfigurationExpanded = value;
        OnPropertyChanged(() => IsDeviceConnectionSettingsExpanded);
      }
    }

    public bool IsDeviceModbusQuantitiesExpanded 
    {
      get 
      {
        return CurrentConfig.DataSourceConfig.IsModbusQuantitiesExpanded;
      }

      set 
      {
        CurrentConfig.DataSourceConfig.IsModbusQuantitiesExpanded = value;
        OnPropertyChanged(() => IsDeviceModbusQuantitiesExpanded);
      }
    }

    // Events Callbacks

    void CommonData_ActiveConnectionChanged(object sender, ConnectionEventArgs e)
    {
      // ActiveDeviceControl is reported as changed so that bindings re-read it for the new active
      // connection.
      OnPropertyChanged(() => this.ActiveDeviceControl);
    }

    void CommonData_ConnectionAdded(object sender, ConnectionEventArgs e)
    {
      e.Connection.ActiveDeviceDataChanged += Connection_ActiveDeviceDataChanged;
      UpdateHasOnlyOneConnectionTabWithNoDeviceData();
    }

    void CommonData_ConnectionRemoved(object sender, ConnectionEventArgs e)
    {
      e.Connection.ActiveDeviceDataChanged -= Connection_ActiveDeviceDataChanged;
      UpdateHasOnlyOneConnectionTabWithNoDeviceData();
    }

    void Connection_ActiveDeviceDataChanged(object sender, ActiveDeviceDataChangedEventArgs e)
    {
      UpdateHasOnlyOneConnectionTabWithNoDeviceData();
    }

    public override void UpdateEnabledState()
    {
      IsEnabled = true;
    }

    protected override void Initialize()
    {
      // Removing the handler before adding it keeps exactly one subscription, even if Initialize
      // runs more than once for the same objects.
      ActiveDataSet.DataSet.LogicSetup.SetupValueChanged -= OnSetupValueChanged;
      ActiveDataSet.DataSet.LogicSetup.SetupValueChanged += OnSetupValueChanged;

      ActiveDeviceData.DeviceData.CurrentSetupRestored -= OnCurrentSetupRestored;
      ActiveDeviceData.DeviceData.CurrentSetupRestored += OnCurrentSetupRestored;
    }

    protected override void ReInitialize()
    {
      if (!m_SetupValuesChanged) {
        return;
      }

      // The flag is cleared before rebuilding, so a setup change raised during Initialize sets it
      // again and is handled on the next call.
      m_SetupValuesChanged = false;
      ActiveDataSet.Initialize();
      ActiveDataSet.IsChanged = true;
    }

    void OnSetupValueChanged(object sender, EventArgs e)
    {
      m_SetupValuesChanged = true;
    }

    void OnCurrentSetupRestored(object sender, EventArgs args)
    {
      // Without an active data set there is nothing to mark as restored.
      if (!HasActiveDataSet) {
        return;
      }

      ActiveConnection.ActivateSetupTab();
      ActiveDataSet.IsRestored = true;
    }

    // commands

    void OnAddConnection()
    {
      Logic.AddConnection();
    }

    bool OnCanAddConnection()
    {
      return true;
    }

    void UpdateHasOnlyOneConnectionTabWithNoDeviceData()
    {
      HasOnlyOneConnectionTabWithNoDeviceData = false;

      // With two non-virtual connections the property stays false. With exactly one, it becomes
      // the negation of HasDeviceData on the first entry in Connections.
      if (CommonData.Connections.Count(c=>!c.Model.IsVirtualConnection) == 1) {
        ConnectionViewModel connection = CommonData.Connections.First();
        HasOnlyOneConnectionTabWithNoDeviceData = (connection != null && !connection.HasDeviceData);
      }

      // The change notification is raised on every call, whether or not the value changed, because
      // the auto-property setter raises nothing itself.
      OnPropertyChanged(() => HasOnlyOneConnectionTabWithNoDeviceData);

    }


  }
}
