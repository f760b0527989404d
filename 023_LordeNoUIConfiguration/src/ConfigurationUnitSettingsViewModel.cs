/*
 * Shows the current configuration's units as child view models: one per global unit, and one per
 * physical property for channel units. ReadFromConfiguration rebuilds both lists, both when
 * LordeNoConfigurationChanged is called and after either reset command. Each child's
 * ConfigurationChanged event is forwarded to this tab's OnConfigurationChanged. The reset commands
 * rewrite the unit settings, then rebuild the lists and raise a single change signal.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.UI.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;


namespace LordeNo.UI.Configuration
{
  public class ConfigurationUnitSettingsViewModel : ConfigurationViewModelBase
  {
    #region constructor / destructor

    public ConfigurationUnitSettingsViewModel()
      : base(TabTypes.ConfigUnits, () => global::LordeNo.Localization.UI.UI.ConfigurationViewUnits, false, linkToRestoreOnFileChange: false)
    {
      // Both handlers ignore the command parameter.
      ResetGlobalUnitsCommand = new RelayCommandWithParameter(this.OnResetGlobalUnits, ViewModelBase.Logic.ApplicationReportManager);
      ResetChannelUnitsCommand = new RelayCommandWithParameter(this.OnResetChannelUnits, ViewModelBase.Logic.ApplicationReportManager);

      // The lists start empty. The constructor does not call ReadFromConfiguration, so they stay
      // empty until a configuration change or a reset fills them.
      GlobalUnits = new ObservableCollection<GlobalUnitViewModel>();
      ChannelUnits = new ObservableCollection<ChannelUnitViewModel>();
    }

    #endregion constructor / destructor

    #region public properties

    /// <summary>
    /// These are assigned only in the constructor. After that, the same instances are cleared and
    /// refilled, so bound views keep the same collection objects.
    /// </summary>
    public ObservableCollection<GlobalUnitViewModel> GlobalUnits
    {
      get { return m_GlobalUnits; }
      private set
      {
        if (value == m_GlobalUnits) return;
        m_GlobalUnits = value;
        OnPropertyChanged(() => GlobalUnits);
      }
    }
    private ObservableCollection<GlobalUnitViewModel> m_GlobalUnits;

    public ObservableCollection<ChannelUnitViewModel> ChannelUnits
    {
      get { return m_ChannelUnits; }
      private set
      {
        if (value == m_ChannelUnits) return;
        m_ChannelUnits = value;
        OnPropertyChanged(() => ChannelUnits);
      }
    }
    private ObservableCollection<ChannelUnitViewModel> m_ChannelUnits;

    #endregion public properties

    #region public commands

    public ICommand ResetGlobalUnitsCommand { get; private set; }
    public ICommand ResetChannelUnitsCommand { get; private set; }

    #endregion public commands

    #region public methods

    /// <summary>
    /// The units are rebuilt before the base handling runs, so the lists already match the new
    /// configuration.
    /// </summary>
    public override void LordeNoConfigurationChanged() //read configuration again in order to recreate the units
    {
      ReadFromConfiguration();
      base.LordeNoConfigurationChanged();
    }

    #endregion public methods

    #region private event handlers

    /// <summary>
    /// Every child view model is wired to this handler, so editing any single unit raises this
    /// tab's change notification.
    /// </summary>
    private void UnitConfigurationChanged(object sender, EventArgs e)
    {
      SignalConfigurationChanged();
    }

    #endregion private event handlers

    #region private command handlers

    private void OnResetGlobalUnits(object parameter)
    {
      // Each global unit is set to use the unit selected in XML, with SelectedUnitId set to -1.
      // The edits happen inside the suspension scope, and the view models are rebuilt from these
      // values only after it is disposed.
      using (var suspender = ConfigManager.SuspendChangeNotifications(ConfigManager.CurrentConfiguration.GlobalConfig.UnitsConfig))
      {
        foreach (var unitConfig in CurrentConfig.GlobalConfig.UnitsConfig.Units)
        {
          unitConfig.UseUnitAsSelectedInXML = true;
          unitConfig.SelectedUnitId = -1;
        }
      }
      this.ReadFromConfiguration();
      this.SignalConfigurationChanged();
    }

    private void OnResetChannelUnits(object parameter)
    {
      // Same reset as for global units, applied only to the channel units; the global units are
      // left untouched.
      using (var suspender = ConfigManager.SuspendChangeNotifications(ConfigManager.CurrentConfiguration.GlobalConfig.UnitsConfig))
      {
        foreach (var unitConfig in CurrentConfig.GlobalConfig.UnitsConfig.ChannelUnits)
        {
          unitConfig.UseUnitAsSelectedInXML = true;
          unitConfig.SelectedUnitId = -1;
        }
      }
      this.ReadFromConfiguration();
      this.SignalConfigurationChanged();
    }

    #endregion private command handlers

    #region private methods

    private void ReadFromConfiguration()
    {
      // The handlers are detached before clearing, so discarded view models can no longer trigger
      // this tab's change signal.
      foreach (var globalUnitVM in this.GlobalUnits)
      {
        globalUnitVM.ConfigurationChanged -= this.UnitConfigurationChanged; //disconnect event
      }
      foreach (var unitChannelVM in this.ChannelUnits)
      {
        unitChannelVM.ConfigurationChanged -= this.UnitConfigurationChanged; //disconnect event
      }
      this.GlobalUnits.Clear();
      this.ChannelUnits.Clear();

      var unitsConfig = CurrentConfig.GlobalConfig.UnitsConfig;
      foreach (var unitConfigI in unitsConfig.Units)
      {
        var newVM = new GlobalUnitViewModel(unitConfigI);
        newVM.ConfigurationChanged += this.UnitConfigurationChanged;
        this.GlobalUnits.Add(newVM);
      }
      // Three channel units with properties A, A and B yield two view models, the first holding
      // two entries. GroupBy orders the groups by each key's first occurrence.
      var unitsByGPP = unitsConfig.ChannelUnits.GroupBy(oneElem => oneElem.GlobalPhysicalProperty); //create GroupingList
      foreach (var unitByGppI in unitsByGPP)
      {
        var newVM = new ChannelUnitViewModel((GPP)unitByGppI.Key, unitByGppI);
        newVM.ConfigurationChanged += this.UnitConfigurationChanged;
        // Writing to the field adds to the same collection that ChannelUnits exposes.
        m_ChannelUnits.Add(newVM);
      }
    }

    private void SignalConfigurationChanged()
    {
      OnConfigurationChanged();
    }

    #endregion private methods
  }
}
