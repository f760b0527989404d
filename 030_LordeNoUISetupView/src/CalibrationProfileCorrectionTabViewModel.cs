using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{  
  /// <summary>
  /// ViewModel of ProfileCorrection tab of Calibration content
  /// </summary>
  public class CalibrationProfileCorrectionTabViewModel : SetupViewModelBase
  {
    /// <summary>
    /// Wraps each profile correction value of the logic object in its own view model; every wrapper
    /// created here must be released in UnsubscribeEvents.
    /// </summary>
    public CalibrationProfileCorrectionTabViewModel(ILogicProfileCorrection profileCorrection)
      :
      base(profileCorrection)
    {
      // The usage switch is the value that turns profile correction on or off for the device.
      ProfileCorrectionUsage = new TransmitterValueUsageViewModel(profileCorrection.Usage);
      // The laminar and turbulent Reynolds bounds delimit the transition zone that the
      // interpolation type applies to.
      ReynoldBoundsLaminar = new TransmitterValueGppViewModel(profileCorrection.ReynoldBoundsLaminar);
      ReynoldBoundsTurbolent = new TransmitterValueGppViewModel(profileCorrection.ReynoldBoundsTurbolence);
      InterpolationType = new TransmitterValueEnumViewModel<EInterpolationType>(profileCorrection.TransitionZoneInterpolationType);
      DisturbSourceDistance = new TransmitterValueGppViewModel(profileCorrection.DisturbSourceDistance);
      FactorKLaminar = new TransmitterValueGppViewModel(profileCorrection.FactorKLaminar);
      // Coefficients Lt0 to Lt7 map one to one onto CoefficientLt0 to CoefficientLt7; keep the
      // numbering aligned when adding or removing one.
      CoeffLt0 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt0);
      CoeffLt1 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt1);
      CoeffLt2 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt2);
      CoeffLt3 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt3);
      CoeffLt4 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt4);
      CoeffLt5 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt5);
      CoeffLt6 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt6);
      CoeffLt7 = new TransmitterValueGppViewModel(profileCorrection.CoefficientLt7);
    }

    /// <summary>
    /// Gets or sets the profilecorrection usage
    /// </summary>
    public TransmitterValueUsageViewModel ProfileCorrectionUsage { get; private set; }

    /// <summary>
    /// Gets or sets the interpolation type
    /// </summary>
    public TransmitterValueEnumViewModel<EInterpolationType> InterpolationType { get; private set; } 

    /// <summary>
    /// Gets or sets the reynold bound for laminar flow
    /// </summary>
    public TransmitterValueGppViewModel ReynoldBoundsLaminar { get; private set; }

    /// <summary>
    /// Gets or sets the reynold bound for turbulent flow
    /// </summary>
    public TransmitterValueGppViewModel ReynoldBoundsTurbolent { get; private set; }

    /// <summary>
    /// Gets or sets the distance to disturb source
    /// </summary>
    public TransmitterValueGppViewModel DisturbSourceDistance { get; private set; }

    /// <summary>
    /// Gets or sets the factor between k-Value of laminar and shear stress
    /// </summary>
    public TransmitterValueGppViewModel FactorKLaminar { get; private set; }

    /// <summary>
    /// Gets or sets the first coefficient of shear - stress function
    /// </summary>
    public TransmitterValueGppViewModel CoeffLt0 { get; private set; }

    /// <summary>
    /// Gets or sets the second coefficient of shear - stress function
    /// </summary>
    public TransmitterValueGppViewModel CoeffLt1 { get; private set; }
    /// <summary>
    /// Third to eighth coefficients of the shear stress function, in the same order as the logic
    /// object's CoefficientLt2 to CoefficientLt7.
    /// </summary>
    public TransmitterValueGppViewModel CoeffLt2 { get; private set; }
    public TransmitterValueGppViewModel CoeffLt3 { get; private set; }
    public TransmitterValueGppViewModel CoeffLt4 { get; private set; }
    public TransmitterValueGppViewModel CoeffLt5 { get; private set; }
    public TransmitterValueGppViewModel CoeffLt6 { get; private set; }
    public TransmitterValueGppViewModel CoeffLt7 { get; private set; }

    #region Properties

    /// <summary>
    /// Gets the profile correction header
    /// </summary>
    public string ProfileCorrectionHeader { get { return Localizator.GetText(ECategory.SetupView, "ProfileCorrectionUsage"); } }

    /// <summary>
    /// Gets the reynold bounds header
    /// </summary>
    public string ReynoldBoundsHeader { get { return Localizator.GetText(ECategory.UISetupView, "SetupViewFieldCalibrationReynoldBounds"); } }

    /// <summary>
    /// Gets the transition zone interpolation header
    /// </summary>
    public string TransitionZoneInterpolationHeader { get { return Localizator.GetText(ECategory.SetupView, "ProfileCorrectionTransitionZoneInterpolation"); } }

    #endregion Properties

    /// <summary>
    /// Releases every wrapper built in the constructor; a wrapper left out here keeps its device
    /// subscription alive after the tab is closed.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      ProfileCorrectionUsage.UnsubscribeEvents();
      InterpolationType.UnsubscribeEvents();
      ReynoldBoundsLaminar.UnsubscribeEvents();
      ReynoldBoundsTurbolent.UnsubscribeEvents();
      DisturbSourceDistance.UnsubscribeEvents();
      FactorKLaminar.UnsubscribeEvents();
      CoeffLt0.UnsubscribeEvents();
      CoeffLt1.UnsubscribeEvents();
      CoeffLt2.UnsubscribeEvents();
      CoeffLt3.UnsubscribeEvents();
      CoeffLt4.UnsubscribeEvents();
      CoeffLt5.UnsubscribeEvents();
      CoeffLt6.UnsubscribeEvents();
      CoeffLt7.UnsubscribeEvents();

      // Base cleanup runs last, after all child wrappers have detached.
      base.UnsubscribeEvents();
    }
  }
}
