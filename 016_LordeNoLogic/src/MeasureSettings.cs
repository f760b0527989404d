/*
 * Groups the measurement settings into two child containers: the measurement values and the
 * miscellaneous signal-processing values. Both are created in the constructor with this object as
 * their container and are registered in that order. The internal setters write straight to the
 * main-mode flags for gas, HPI and concentration measuring, without going through any transmitter
 * value wrapper.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class MeasureSettings : TransmitterItemContainerBase, ILogicMeasureSettings
  {
    private readonly IMainModes m_PhysicalMainModes;
    private readonly Measure m_Measure;
    private readonly Models.Setup.MeasureMiscellaneous m_Miscellaneous;

    public MeasureSettings(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IMainModes mainModes, IMeasuring measuring, IV25Settings v25Settings, TransmitterUnitSelector unitSelector, ILogicDeviceDescription deviceDescription)
      : base(container, nameLocalizationInfo, true)
    {
      m_PhysicalMainModes = mainModes;
      // Measure must exist before MeasureMiscellaneous is used. The miscellaneous read-only switch
      // reaches Measure's power-on flag through this container's Measure property.
      m_Measure = new Measure(this, Localization.MeasurementParameterContainerMeasurement, mainModes, measuring, v25Settings, unitSelector, deviceDescription);
      m_Miscellaneous = new Models.Setup.MeasureMiscellaneous(this, Localization.MeasurementParameterContainerMiscellanious, measuring, v25Settings);
      AddItem(m_Measure);
      AddItem(m_Miscellaneous);
    }


    public ILogicMeasure Measure
    {
      get { return m_Measure; }
    }

    public ILogicMeasuringMiscellaneous Miscellaneous
    {
      get { return m_Miscellaneous; }
    }

    internal void SetIsGasMeasureEnabled(bool isEnabled)
    {
      // Assigns the physical main-mode value directly, so no transmitter value of this group is
      // involved in the change.
      m_PhysicalMainModes.IsGasMeasureEnabled.Value = isEnabled;
    }

    internal void SetIsHpiMeasureEnabled(bool isEnabled)
    {
      m_PhysicalMainModes.IsHpiMeasureEnabled.Value = isEnabled;
    }

    internal void SetIsAnalyticsMeasureEnabled(bool isEnabled)
    {
      m_PhysicalMainModes.IsConcentrationMeasureEnabled.Value = isEnabled;
    }
  }
}
