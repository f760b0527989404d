using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
  /// <summary>
  /// ViewModel of Miscellaneous tab of Special Measurement Content
  /// </summary>
  public class MiscellaneousTabViewModel : SetupViewModelBase
  {
    /// <summary>
    /// Collects the special measurement, threshold, window stretch and LWT dispersion values of one
    /// logic object into flat view model properties.
    /// </summary>
    public MiscellaneousTabViewModel(ILogicMiscellaneous miscellaneous)
      :
      base(miscellaneous)
    {
      // Six usage switches for the special measurement settings, each wrapped on its own.
      ILogicSpecialMeasurement specialMeasurementSettings = miscellaneous.SpecialMeasurementSettings;
      GainDampingUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.GainDamping);
      SoundspeedToTemperatureUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.SoundspeedToTemperature);
      WindowAdjustmentUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.WindowAdjustment);
      SiCnrUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.SiCnr);
      TlMaxMeanUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.TlMaxMean);
      TransmitterEnergyFixedHiUsage = new TransmitterValueUsageViewModel(specialMeasurementSettings.TransmitterEnergyFixedHi);

      // Threshold usage and the four front and back bounds come from the same thresholds object.
      ILogicThresholds thresholds = miscellaneous.Thresholds;
      SignalThresholdsUsage = new TransmitterValueUsageViewModel(thresholds.Usage);
      FrontUpper = new TransmitterValueGppViewModel(thresholds.FrontUpper);
      FrontLower = new TransmitterValueGppViewModel(thresholds.FrontLower);
      BackUpper = new TransmitterValueGppViewModel(thresholds.BackUpper);
      BackLower = new TransmitterValueGppViewModel(thresholds.BackLower);

      // Window stretch and LWT dispersion each pair a usage switch with a factor.
      ILogicWindowStretch windowStretch = miscellaneous.WindowStretch;
      WindowStretchUsage = new TransmitterValueUsageViewModel(windowStretch.Usage);
      WindowStretchFactor = new TransmitterValueGppViewModel(windowStretch.Factor);

      ILogicLwtDispersion lwtDispersion = miscellaneous.LwtDispersion;
      LwtDispersionUsage = new TransmitterValueUsageViewModel(lwtDispersion.Usage);
      LwtDispersionFactor = new TransmitterValueGppViewModel(lwtDispersion.Factor);
    }

    /// <summary>
    /// Gets or sets the gain damping usage
    /// </summary>
    public TransmitterValueUsageViewModel GainDampingUsage { get; private set; }

    /// <summary>
    /// Gets or sets the soundspeed to temperature usage
    /// </summary>
    public TransmitterValueUsageViewModel SoundspeedToTemperatureUsage { get; private set; }

    /// <summary>
    /// Gets or sets the window adjustment usage
    /// </summary>
    public TransmitterValueUsageViewModel WindowAdjustmentUsage { get; private set; }

    /// <summary>
    /// Gets or sets the si cnr usage
    /// </summary>
    public TransmitterValueUsageViewModel SiCnrUsage { get; private set; }

    /// <summary>
    /// Gets or sets the tl max mean usage
    /// </summary>
    public TransmitterValueUsageViewModel TlMaxMeanUsage { get; private set; }

    /// <summary>
    /// Gets or sets the transmitter energy fixed hi usage
    /// </summary>
    public TransmitterValueUsageViewModel TransmitterEnergyFixedHiUsage { get; private set; }

    /// <summary>
    /// Gets or sets the signal thresholds usage
    /// </summary>
    public TransmitterValueUsageViewModel SignalThresholdsUsage { get; private set; }

    /// <summary>
    /// Gets or sets the window stretch usage
    /// </summary>
    public TransmitterValueUsageViewModel WindowStretchUsage { get; private set; }

    /// <summary>
    /// Gets or sets the LWT Dispersion usage
    /// </summary>
    public TransmitterValueUsageViewModel LwtDispersionUsage { get; private set; }

    /// <summary>
    /// Gets or sets the front upper
    /// </summary>
    public TransmitterValueGppViewModel FrontUpper { get; private set; }

    /// <summary>
    /// Gets or sets the front lower
    /// </summary>
    public TransmitterValueGppViewModel FrontLower { get; private set; }

    /// <summary>
    /// Gets or sets the back upper
    /// </summary>
    public TransmitterValueGppViewModel BackUpper { get; private set; }

    /// <summary>
    /// Gets or sets the back lower
    /// </summary>
    public TransmitterValueGppViewModel BackLower { get; private set; }

    /// <summary>
    /// Gets or sets the window stretch factor
    /// </summary>
    public TransmitterValueGppViewModel WindowStretchFactor { get; private set; }

    /// <summary>
    /// Gets or sets the LWT dispersion factor
    /// </summary>
    public TransmitterValueGppViewModel LwtDispersionFactor { get; private set; }

    #region Properties

    /// <summary>
    /// Gets the special measurement setup header
    /// </summary>
    public string SpecialMeasurementSetupHeader { get { return Localizator.GetText(ECategory.UISetupView, "SetupViewSpecialMeasurementSetupsHeader"); } }

    /// <summary>
    /// Gets the signal thresholds header
    /// </summary>
    public string SignalThresholdsHeader { get { return Localizator.GetText(ECategory.SetupView, "ThresholdsUsage"); } }

    /// <summary>
    /// Gets the window stretch header
    /// </summary>
    public string WindowStretchHeader { get { return Localizator.GetText(ECategory.SetupView, "WindowStretchUsage"); } }

    /// <summary>
    /// Gets the LWT Dispersion header
    /// </summary>
    public string LwtDispersionHeader { get { return Localizator.GetText(ECategory.SetupView, "LwtDispersionUsage"); } }

    #endregion Properties

    /// <summary>
    /// Every wrapper created in the constructor is released here; add new wrappers to both places.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      GainDampingUsage.UnsubscribeEvents();
      SoundspeedToTemperatureUsage.UnsubscribeEvents();
      WindowAdjustmentUsage.UnsubscribeEvents();
      SiCnrUsage.UnsubscribeEvents();
      TlMaxMeanUsage.UnsubscribeEvents();
      TransmitterEnergyFixedHiUsage.UnsubscribeEvents();
      
      SignalThresholdsUsage.UnsubscribeEvents();
      WindowStretchUsage.UnsubscribeEvents();
      LwtDispersionUsage.UnsubscribeEvents();
      FrontUpper.UnsubscribeEvents();
      FrontLower.UnsubscribeEvents();
      BackUpper.UnsubscribeEvents();
      BackLower.UnsubscribeEvents();
      WindowStretchFactor.UnsubscribeEvents();
      LwtDispersionFactor.UnsubscribeEvents();

      // Base cleanup runs after all child wrappers have detached.
      base.UnsubscribeEvents();
    }
  }
}
