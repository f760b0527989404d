/*
 * Builds a read-only, display-ready view of one signal snapshot, grouped into pipe, fluid,
 * transducer, measurement and fluid-detection values, each carrying a localized name that is
 * computed when it is read. The constructor reads every source value once. String and integer
 * values are stored as they are. Double values are converted into their default unit, get the
 * shared UnitSelector, and are collected in m_PropertiesWithUnits. The group accessors all return
 * this same instance, so every interface view reaches the same fields. SetTransmitterUnitSelector
 * can be called afterwards to give all unit-bearing properties the transmitter context they need
 * for unit lookup.
 */
namespace LordeNo.Logic
{
  using System;
  using System.Collections.Generic;
  using LordeNo.Contracts.Common;
  using LordeNo.Contracts.Logic;
  using LordeNo.Contracts.DataSource;
  using LordeNo.Definitions;
  using LordeNo.Localization;
  using LordeNo.Localization.Setup;
  using LordeNo.Localization.UI;

  public class SnapProperties : ISnapProperties, ISnapPipeProperties, ISnapFluidProperties, ISnapTransducerProperties, ISnapMeasureProperties, ISnapFluidDetectionProperties
  {
    // DataSource
    private readonly ISignalSnap m_SourceSnap;
    /// <summary>
    /// Shared by every unit-bearing property. It must be assigned before any AddPropertyWithUnit
    /// call, because each property keeps this reference.
    /// </summary>
    private readonly UnitSelector m_UnitSelector;

    // Members
    private readonly List<SnapProperty> m_PropertiesWithUnits;
    private readonly SnapProperty<string> m_WallMaterial;
    private readonly SnapProperty m_OuterDiameter;
    private readonly SnapProperty m_WallThickness;
    private readonly SnapProperty<string> m_Fluid;
    private readonly SnapProperty m_FluidTemperature;
    private readonly SnapProperty m_Soundspeed;
    private readonly SnapProperty<string> m_SerialNumber;
    private readonly SnapProperty m_Distance;
    private readonly SnapProperty m_MisPositioning;
    private readonly SnapProperty m_GeomMisPositioning;
    private readonly SnapProperty<int> m_SoundPaths;
    private readonly SnapProperty m_KeilTemperature;
    private readonly SnapProperty m_KoppelTemperature;
    private readonly SnapProperty<string> m_TransitTime;
    private readonly SnapProperty m_TransitTimeExpected;
    private readonly SnapProperty m_TransitTimeMeasured;
    private readonly SnapProperty m_Gain;
    private readonly SnapProperty m_SNR;
    private readonly SnapProperty m_SCNR;
    private readonly SnapProperty m_SCNRUp;
    private readonly SnapProperty m_SCNRDown;
    private readonly SnapProperty m_WindowStart;
    private readonly SnapProperty m_SamplingRate;
    private readonly SnapProperty m_PipeFrom;
    private readonly SnapProperty m_PipeTo;
    private readonly SnapProperty m_FluidFrom;
    private readonly SnapProperty m_FluidTo;

    public SnapProperties(ISignalSnap signalSnap, UnitSelector unitSelector)
    {
      // The source must be stored before the fluid-detection steps below, because
      // IsFluidDetectionMode reads m_SourceSnap. The same holds for the unit selector and the list
      // on the next lines, which AddPropertyWithUnit uses.
      m_SourceSnap = signalSnap;
      m_UnitSelector = unitSelector;
      m_PropertiesWithUnits = new List<SnapProperty>();

      var pipeProperties = signalSnap.PipeProperties;

      // The generic static overload stores the raw value. The double fields below get the
      // unit-aware overload that matches the type of their source property (plain or Optional).
      AddProperty(out m_WallMaterial, pipeProperties.WallMaterial, () => Setup.ChannelPipeWallMaterial);
      this.AddProperty(out m_OuterDiameter, pipeProperties.OuterDiameter, () => Setup.PipeOuterDiameter);
      this.AddProperty(out m_WallThickness, pipeProperties.WallThickness, () => Setup.ChannelPipeWallThickness);

      var fluidProperties = signalSnap.FluidProperties;

      AddProperty(out m_Fluid, fluidProperties.FluidName, () => Setup.ChannelFluidMedium);
      this.AddProperty(out m_FluidTemperature, fluidProperties.FluidTemperature, () => Setup.ChannelFluidTemperature_Short);
      this.AddProperty(out m_Soundspeed, fluidProperties.Soundspeed, () => Setup.ChannelFluidMediumSOS);

      var transducerProperties = signalSnap.TransducerProperties;

      AddProperty(out m_SerialNumber, transducerProperties.SerialNumber, () => Setup.ChannelTransducerUsedSerialNumber);
      this.AddProperty(out m_Distance, transducerProperties.Distance, () => Setup.ChannelTransducerMountingDistance);
      this.AddProperty(out m_MisPositioning, transducerProperties.MisPositioning, () => Setup.ChannelTransducerMisPositioning);
      this.AddProperty(out m_GeomMisPositioning, transducerProperties.GeomMisPositioning, () => Setup.ChannelTransducerGeomMisPositioning);
      AddProperty(out m_SoundPaths, transducerProperties.SoundPaths, () => Setup.ChannelTransducerMountingSoundPaths);
      this.AddProperty(out m_KeilTemperature, transducerProperties.KeilTemperature, () => Localizator.GetGPP(GPP.Percent));
      this.AddProperty(out m_KoppelTemperature, transducerProperties.WiKoppelTemperature, () => UI.SignalViewWISensorKoppelTemp);

      var measureProperties = signalSnap.MeasureProperties;

      this.AddProperty(out m_TransitTimeExpected, measureProperties.TransitTimeExpected, () => UI.SignalViewTransitTimeExpected);
      this.AddProperty(out m_TransitTimeMeasured, measureProperties.TransitTimeMeasured, () => UI.SignalViewTransitTimeMeasured);
      // Gain, SNR and SCNR reuse the descriptions of the matching logger columns, so the labels
      // stay the same as in the logger.
      this.AddProperty(out m_Gain, measureProperties.Gain, () => GetDescriptionFromColID(ELoggerCol.Gain));
      this.AddProperty(out m_SNR, measureProperties.SNR, () => GetDescriptionFromColID(ELoggerCol.SNR));
      this.AddProperty(out m_SCNR, measureProperties.SCNR, () => GetDescriptionFromColID(ELoggerCol.SCNR));
      this.AddProperty(out m_SCNRUp, measureProperties.SCNRUp, () => GetLocalizationForSCNRUp());
      this.AddProperty(out m_SCNRDown, measureProperties.SCNRDown, () => GetLocalizationForSCNRDown());
      this.AddProperty(out m_WindowStart, measureProperties.WindowStart, () => string.Empty);
      this.AddProperty(out m_SamplingRate, measureProperties.SamplingRate, () => string.Empty);

      // Special case, because the TransitTime expects the artificial TransitTime from SARTG vs. SARTD property
      m_TransitTime = new SnapProperty<string>(() => UI.SignalViewTransitTime);
      // TransitTime has no source value of its own. It becomes available when either transit time
      // is available, and stays unavailable (Value returns null) when neither is.
      if (m_TransitTimeExpected.IsAvailable || m_TransitTimeMeasured.IsAvailable)
      {
        // In fluid-detection mode the value is the mode's localized text. Otherwise it is an empty
        // string, which is still an available value.
        string transitTimeMeasured = IsFluidDetectionMode ? Setup.SnapFluidDetectionMode : string.Empty;
        m_TransitTime.Initialize(transitTimeMeasured);
      }

      // Special snap property case
      var fluidDetectionProperty = signalSnap.FluidDetectionProperties.Property;
      // These four stay unavailable, and outside m_PropertiesWithUnits, unless the snapshot's
      // fluid-detection data is relevant.
      AddFluidDetectionProperty(out m_PipeFrom, fluidDetectionProperty.PipeFrom, () => Setup.SnapFluidDetectionModePipeFrom);
      AddFluidDetectionProperty(out m_PipeTo, fluidDetectionProperty.PipeTo, () => Setup.SnapFluidDetectionModePipeTo);
      AddFluidDetectionProperty(out m_FluidFrom, fluidDetectionProperty.FluidFrom, () => Setup.SnapFluidDetectionModeFluidFrom);
      AddFluidDetectionProperty(out m_FluidTo, fluidDetectionProperty.FluidTo, () => Setup.SnapFluidDetectionModeFluidTo);

      // Set time to us:
      IUnit microSecondUnit = Units.Time.MicroSeconds3Prec;
      // This runs after all fields are created. The out parameters assign a property even when it
      // stays unavailable, so none of these calls sees null. From here on, Unit returns
      // microseconds whatever the UnitSelector would choose.
      m_TransitTimeExpected.SetConstantUnit(microSecondUnit);
      m_TransitTimeMeasured.SetConstantUnit(microSecondUnit);
      m_PipeFrom.SetConstantUnit(microSecondUnit);
      m_PipeTo.SetConstantUnit(microSecondUnit);
      m_FluidFrom.SetConstantUnit(microSecondUnit);
      m_FluidTo.SetConstantUnit(microSecondUnit);
      m_WindowStart.SetConstantUnit(microSecondUnit);
      m_SamplingRate.SetConstantUnit(microSecondUnit);
    }

    /// <summary>
    /// Replaces the selector on each listed property, so calling it again overrides the earlier
    /// one. It takes effect on the next Unit or Value read, because units are looked up lazily.
    /// </summary>
    public void SetTransmitterUnitSelector(ITransmitterUnitSelector transmitterUnitSelector)
    {
      foreach (var property in m_PropertiesWithUnits)
      {
        property.SetTransmitterUnitSelector(transmitterUnitSelector);
      }
    }

    #region ISnapProperties Members

    /// <summary>
    /// Each group accessor returns this instance, so callers get a narrowed interface onto the same
    /// shared fields rather than a separate object.
    /// </summary>
    public ISnapPipeProperties Pipe
    {
      get { return this; }
    }

    public ISnapFluidProperties Fluid
    {
      get { return this; }
    }

    public ISnapTransducerProperties Transducer
    {
      get { return this; }
    }

    public ISnapMeasureProperties Measure
    {
      get { return this; }
    }

    public ISnapFluidDetectionProperties FluidDetection
    {
      get { return this; }
    }

    #endregion

    #region ISnapPipeProperties Members

    public ISnapProperty<string> WallMaterial
    {
      get { return m_WallMaterial; }
    }

    public ISnapProperty OuterDiameter
    {
      get { return m_OuterDiameter; }
    }

    public ISnapProperty WallThickness
    {
      get { return m_WallThickness; }
    }

    #endregion

    #region ISnapFluidProperties Members

    public ISnapProperty<string> FluidName
    {
      get { return m_Fluid; }
    }

    public ISnapProperty FluidTemperature
    {
      get { return m_FluidTemperature; }
    }

    public ISnapProperty Soundspeed
    {
      get { return m_Soundspeed; }
    }

    #endregion

    #region ISnapTransducerProperties Members

    public ISnapProperty<string> SerialNumber
    {
      get { return m_SerialNumber; }
    }

    public ISnapProperty Distance
    {
      get { return m_Distance; }
    }

    public ISnapProperty MisPositioning
    {
      get { return m_MisPositioning; }
    }

    public ISnapProperty GeomMisPositioning
    {
      get { return m_GeomMisPositioning; }
    }

    public ISnapProperty<int> SoundPaths
    {
      get { return m_SoundPaths; }
    }

    public ISnapProperty KeilTemperature
    {
      get { return m_KeilTemperature; }
    }

    public ISnapProperty KoppelTemperature
    {
      get { return m_KoppelTemperature; }
    }
    #endregion

    #region ISnapMeasureProperties Members

    /// <summary>
    /// A string property, so callers read the mode text through Value rather than a converted
    /// number.
    /// </summary>
    public ISnapProperty<string> TransitTime
    {
      get { return m_TransitTime; }
    }

    public ISnapProperty TransitTimeExpected
    {
      get { return m_TransitTimeExpected; }
    }

    public ISnapProperty TransitTimeMeasured
    {
      get { return m_TransitTimeMeasured; }
    }

    public ISnapProperty Gain
    {
      get { return m_Gain; }
    }

    public ISnapProperty SNR
    {
      get { return m_SNR; }
    }

    public ISnapProperty SCNR
    {
      get { return m_SCNR; }
    }

    public ISnapProperty SCNRUp
    {
      get { return m_SCNRUp; }
    }

    public ISnapProperty SCNRDown
    {
      get { return m_SCNRDown; }
    }

    public ISnapProperty WindowStart
    {
      get { return m_WindowStart; }
    }

    public ISnapProperty SamplingRate
    {
      get { return m_SamplingRate; }
    }

    #endregion

    #region ISnapFluidDetectionProperties Members

    /// <summary>
    /// Read from the source on every access rather than cached. Both the constructor and callers
    /// see the source's current flag.
    /// </summary>
    public bool IsFluidDetectionMode
    {
      get { return m_SourceSnap.FluidDetectionProperties.IsRelevant; }
    }

    public ISnapProperty PipeFrom
    {
      get { return m_PipeFrom; }
    }

    public ISnapProperty PipeTo
    {
      get { return m_PipeTo; }
    }

    public ISnapProperty FluidFrom
    {
      get { return m_FluidFrom; }
    }

    public ISnapProperty FluidTo
    {
      get { return m_FluidTo; }
    }

    #endregion

    /// <summary>
    /// Marks the property available whatever the source value is, so a null string or zero still
    /// counts as present.
    /// </summary>
    private static void AddProperty<T>(out SnapProperty<T> property, ISignalSnapProperty<T> sourceProperty, Func<string> localizationFunction)
    {
      property = new SnapProperty<T>(localizationFunction);
      property.Initialize(sourceProperty.Value);
    }

    /// <summary>
    /// For an Optional source that is not relevant, the property keeps IsAvailable false, so its
    /// Value reads 0 and it never joins m_PropertiesWithUnits.
    /// </summary>
    private void AddProperty(out SnapProperty property, Optional<IQualifiedSignalSnapProperty<double>> sourceProperty, Func<string> localizationFunction)
    {
      property = new SnapProperty(localizationFunction);
      if (!sourceProperty.IsRelevant)
      {
        return;
      }

      AddPropertyWithUnit(ref property, sourceProperty.Property.Unit, sourceProperty.Property.Value);
    }

    /// <summary>
    /// A non-optional source is always treated as present and always gets a unit.
    /// </summary>
    private void AddProperty(out SnapProperty property, IQualifiedSignalSnapProperty<double> sourceProperty, Func<string> localizationFunction)
    {
      property = new SnapProperty(localizationFunction);
      AddPropertyWithUnit(ref property, sourceProperty.Unit, sourceProperty.Value);
    }

    /// <summary>
    /// Gated on the live IsFluidDetectionMode, so in normal mode the value is never read and the
    /// property stays unavailable.
    /// </summary>
    private void AddFluidDetectionProperty(out SnapProperty property, IQualifiedSignalSnapProperty<double> sourceProperty, Func<string> localizationFunction)
    {
      property = new SnapProperty(localizationFunction);
      if (!IsFluidDetectionMode)
      {
        return;
      }

      AddPropertyWithUnit(ref property, sourceProperty.Unit, sourceProperty.Value);
    }

    /// <summary>
    /// Stores the value converted to the default unit, together with the unit's GPP.
    /// SnapProperty.Value later uses that GPP to ask the UnitSelector for a display unit and
    /// converts back. The ref parameter lets the caller's out variable keep the same, now
    /// initialized, object.
    /// </summary>
    private void AddPropertyWithUnit(ref SnapProperty property, IUnit unit, double value)
    {
      property.Initialize(unit.GPP, unit.ToDefaultValue(value, false), m_UnitSelector);
      m_PropertiesWithUnits.Add(property);
    }

    /// <summary>
    /// Joins the SCNR column description, a space, and the UI text for the upstream transit
    /// direction. It is rebuilt on every LocalizedName read.
    /// </summary>
    private static string GetLocalizationForSCNRUp()
    {
      return GetDescriptionFromColID(ELoggerCol.SCNR) + " " + Localizator.GetText(ECategory.UI, "SignalViewTransitTimeUp");
    }

    /// <summary>
    /// The same as the upstream label, but with the downstream UI text.
    /// </summary>
    private static string GetLocalizationForSCNRDown()
    {
      return GetDescriptionFromColID(ELoggerCol.SCNR) + " " + Localizator.GetText(ECategory.UI, "SignalViewTransitTimeDown");
    }

    /// <summary>
    /// Two-step lookup: the logger column is mapped to a resource ID, and the ID to its localized
    /// description.
    /// </summary>
    private static string GetDescriptionFromColID(ELoggerCol colID)
    {
      string rID = ColConversions.GetRIDFromLoggerCol(colID);
      return Localizator.GetDescriptionFromRID(rID);
    }
  }
}
