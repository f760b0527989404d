/*
 * Builds the measurement group of transmitter settings. Each field wraps one property of the
 * main-mode, measuring or V25 data sources, either as a transmitter value or as a sub-container.
 * Initialize registers all of these wrappers as children of this container. The constructor stores
 * the sources before calling Initialize, because every wrapper reads them at construction.
 * AddRules then adds equipment rules that mark each set of norm conditions as not equipped when
 * the device description shows the matching option is absent, and only afterwards runs the base
 * rules.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.GlobalSettings.Measuring;
using LordeNo.Contracts.Common;

namespace LordeNo.Logic
{
  /// <summary>
  /// The public properties return the fields directly, so callers share the same instances that
  /// Initialize creates and registers as children.
  /// </summary>
  public class Measure : TransmitterItemContainerBase, ILogicMeasure
  {
    /// <summary>
    /// Supplies the mode flags and all three standard-condition sets that the wrappers below read.
    /// </summary>
    private readonly IMainModes m_MainModes;
    private readonly IMeasuring m_Measuring;
    private readonly IV25Settings m_V25Settings;
    private readonly TransmitterUnitSelector m_UnitSelector;
    /// <summary>
    /// Read only by AddAllRules, to decide which norm-condition sets count as equipped.
    /// </summary>
    private readonly ILogicDeviceDescription m_DeviceDescription;
    /// <summary>
    /// These sub-containers are not readonly because they are assigned in Initialize rather than
    /// directly in the constructor.
    /// </summary>
    private CareBoot m_CareBoot;
    private FastFoodAdaption m_FastFoodAdaption;
    private StayOnChannel m_StayOnChannel;

    private TransmitterValue<bool> m_IsMeasureOnPowerOnEnabled;
    private TransmitterValue<bool> m_IsDelayedMeasureEnabled;
    private TransmitterValue<bool> m_IsFastFoodModeEnabled;
    private TransmitterValue<bool> m_IsPigDetectionModeEnabled;
    private TransmitterValue<bool> m_IsFlowDirectionModeEnabled;
    private TransmitterValue<bool> m_IsSteamInInletEnabled;
    private TransmitterValue<bool> m_IsDynamicDampingEnabled;
    private TransmitterValue m_NormTemperature;
    private TransmitterValue m_NormPressure;
    private TransmitterValue<EUsage> m_SmartDamping;
    private TransmitterValue<EUsage> m_MultiPointCalibrationUsage;

    /// <summary>
    /// There is one norm-condition container per medium (gas, analytics and HPI), and each is bound
    /// to its own standard-conditions source in Initialize.
    /// </summary>
    private NormConditions m_GasNormConditions;
    private NormConditions m_AnalyticNormConditions;
    private NormConditions m_HpiNormConditions;

    /// <summary>
    /// All sources must be assigned before Initialize runs, since every wrapper it builds reads
    /// from them at construction.
    /// </summary>
    public Measure(ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo, 
      IMainModes mainModes, 
      IMeasuring measuring,
      IV25Settings v25Settings, 
      TransmitterUnitSelector unitSelector,
      ILogicDeviceDescription deviceDescription)
      : base(container, nameLocalizationInfo, true)
    {
      m_MainModes = mainModes;
      m_Measuring = measuring;
      m_V25Settings = v25Settings;
      m_UnitSelector = unitSelector;
      m_DeviceDescription = deviceDescription;
      Initialize();
    }

    public ILogicCareBoot CareBoot
    {
      get { return m_CareBoot; }
    }

    public ILogicFastFoodAdaption FastFootAdaption
    {
      get { return m_FastFoodAdaption; }
    }

    public ILogicStayOnChannel StayOnChannel
    {
      get { return m_StayOnChannel; }
    }

    public LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring.ILogicNormConditions GasNormConditions
    {
      get { return m_GasNormConditions; }
    }

    public LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring.ILogicNormConditions AnalyticNormConditions
    {
      get { return m_AnalyticNormConditions; }
    }

    public LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring.ILogicNormConditions HpiNormConditions
    {
      get { return m_HpiNormConditions; }
    }

    public ITransmitterValue<EUsage> MultipointCalibrationUsage { get { return m_MultiPointCalibrationUsage; } }

    public ITransmitterValue<bool> IsMeasureOnPowerOnEnabled { get { return m_IsMeasureOnPowerOnEnabled; } }
    public ITransmitterValue<bool> IsDelayedMeasureEnabled { get { return m_IsDelayedMeasureEnabled; } }
    public ITransmitterValue<bool> IsFastFoodModeEnabled { get { return m_IsFastFoodModeEnabled; } }
    public ITransmitterValue<bool> IsPigDetectionModeEnabled { get { return m_IsPigDetectionModeEnabled; } }
    public ITransmitterValue<bool> IsFlowDirectionModeEnabled { get { return m_IsFlowDirectionModeEnabled; } }
    public ITransmitterValue<bool> IsSteamInInletEnabled { get { return m_IsSteamInInletEnabled; } }
    public ITransmitterValue<bool> IsDynamicDampingEnabled { get { return m_IsDynamicDampingEnabled; } }
    public ITransmitterValue<EUsage> SmartDamping { get { return m_SmartDamping; } }

    /// <summary>
    /// AddAllRules reaches the norm-condition children through their public properties, so it
    /// relies on Initialize having filled them, which the constructor already does.
    /// </summary>
    public override void AddRules()
    {
      AddAllRules();
      base.AddRules();
    }

    /// <summary>
    /// Wraps each source property and then registers every wrapper. The bool flags come from the
    /// main modes, except steam-in-inlet and dynamic damping, which come from the V25 settings.
    /// </summary>
    private void Initialize()
    {
      m_IsMeasureOnPowerOnEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsMeasureOnPowerOnEnabled, m_MainModes.IsMeasureOnPowerOnEnabled);
      m_IsDelayedMeasureEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsDelayedMeasureEnabled, m_MainModes.IsDelayedMeasureEnabled);
      m_IsFastFoodModeEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsFastFoodModeEnabled, m_MainModes.IsFastFoodModeEnabled);
      m_IsPigDetectionModeEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsPigDetectionModeEnabled, m_MainModes.IsPigDetectionModeEnabled);
      m_IsFlowDirectionModeEnabled = new TransmitterValue<bool>(this, Localization.MeasureIsFlowDirectionModeEnabled, m_MainModes.IsFlowDirectionModeEnabled);
      m_IsSteamInInletEnabled = new TransmitterValue<bool>(this, Localization.MeasuringSteamInInlet, m_V25Settings.SteamInInlet);
      m_IsDynamicDampingEnabled = new TransmitterValue<bool>(this, Localization.MeasuringDynamicDamping, m_V25Settings.DynamicDamping);
      // Both of these are bound to the gas standard conditions. The gas, analytics and HPI sets
      // below each get their own NormConditions container.
      m_NormTemperature = new TransmitterValue(this, Localization.MeasureNormTemperature, m_UnitSelector, m_MainModes.StdGasConditions.Temperature, "");
      m_NormPressure = new TransmitterValue(this, Localization.MeasureNormPressure, m_UnitSelector, m_MainModes.StdGasConditions.Pressure, "");
      // The two EUsage settings are built as UsageTransmitterValue and stored in the
      // TransmitterValue<EUsage> fields.
      m_SmartDamping = new UsageTransmitterValue(this, Localization.MeasuringSmartDamping, m_Measuring.SmartDamping);
      m_MultiPointCalibrationUsage = new UsageTransmitterValue(this, Localization.MeasuringMultipointCalibrationUsage, m_Measuring.MultiPointCalibration);
      m_CareBoot = new CareBoot(this, Localization.MeasuringCareBoot, m_Measuring);
      // FastFoodAdaption receives the fast-food mode flag created above. That flag must therefore
      // be constructed before this line, or null would be passed in.
      m_FastFoodAdaption = new FastFoodAdaption(this, Localization.MeasuringFastFoodAdaption, m_Measuring, m_IsFastFoodModeEnabled);
      m_StayOnChannel = new StayOnChannel(this, Localization.MeasuringStayOnChannel, m_Measuring);

      m_GasNormConditions = new NormConditions(this, Localization.MeasureGasNormConditions, m_UnitSelector, m_MainModes.StdGasConditions);
      m_AnalyticNormConditions = new NormConditions(this, Localization.MeasureAnalyticNormConditions, m_UnitSelector, m_MainModes.StdAnalyticsConditions);
      m_HpiNormConditions = new NormConditions(this, Localization.MeasureHpiNormConditions, m_UnitSelector, m_MainModes.StdHpiConditions);

      // A new setting needs both a construction line above and an AddItem line here to become a
      // child of this container.
      AddItem(m_IsMeasureOnPowerOnEnabled);
      AddItem(m_IsDelayedMeasureEnabled);
      AddItem(m_IsFastFoodModeEnabled);
      AddItem(m_IsPigDetectionModeEnabled);
      AddItem(m_IsFlowDirectionModeEnabled);
      AddItem(m_IsSteamInInletEnabled);
      AddItem(m_IsDynamicDampingEnabled);
      AddItem(m_NormTemperature);
      AddItem(m_NormPressure);
      AddItem(m_SmartDamping);
      AddItem(m_MultiPointCalibrationUsage);
      AddItem(m_CareBoot);
      AddItem(m_FastFoodAdaption);
      AddItem(m_StayOnChannel);
      AddItem(m_GasNormConditions);
      AddItem(m_AnalyticNormConditions);
      AddItem(m_HpiNormConditions);
    }


    /// <summary>
    /// Each rule keys on a device-description fact, not on any setting held in this container.
    /// </summary>
    private void AddAllRules()
    {
      // If the device has no gas option, the gas norm temperature and pressure are marked not
      // equipped. The analytics pair on the next line follows the concentration option in the same
      // way.
      Rule.IfConstantlyFalse(m_DeviceDescription.IsGasEquipped.Value).SetNotEquipped(GasNormConditions.NormTemperature, GasNormConditions.NormPressure);
      Rule.IfConstantlyFalse(m_DeviceDescription.MiscEquipment.IsConcentrationEquipped.Value).SetNotEquipped(AnalyticNormConditions.NormTemperature, AnalyticNormConditions.NormPressure);
      // The HPI pair uses the opposite test. It is marked not equipped when the HPI module is
      // constantly NoHpi, so a device without an HPI module loses these two values whatever its
      // gas and concentration options are.
      Rule.IfConstantlyTrue(m_DeviceDescription.HpiModule.Value == EHpiMode.NoHpi).SetNotEquipped(HpiNormConditions.NormTemperature, HpiNormConditions.NormPressure);
    }
  }
}
