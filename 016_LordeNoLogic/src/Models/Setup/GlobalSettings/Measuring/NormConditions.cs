/*
 * Wraps one standard-conditions source as a container with two children, a norm temperature and a
 * norm pressure. Both are built with the supplied unit selector and registered in the constructor.
 * Measure creates three of these, one each for gas, analytics and HPI. Its rules mark both values
 * not equipped when the matching option is missing.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.DeviceSettings.Measuring;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.Models.Setup.GlobalSettings.Measuring
{
  public class NormConditions : TransmitterItemContainerBase, ILogicNormConditions
  {
    private readonly TransmitterValue m_NormTemperature;
    private readonly TransmitterValue m_NormPressure;

    public NormConditions(ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      ITransmitterUnitSelector transmitterUnitSelector,
      INormConditions normConditions)
      : base(container, nameLocalizationInfo, true)
    {
      m_NormTemperature = new TransmitterValue(this, Localization.MeasureNormTemperature, transmitterUnitSelector, normConditions.Temperature, "");
      m_NormPressure = new TransmitterValue(this, Localization.MeasureNormPressure, transmitterUnitSelector, normConditions.Pressure, "");

      AddItem(m_NormTemperature);
      AddItem(m_NormPressure);
    }

    public ITransmitterValue NormTemperature
    {
      get { return m_NormTemperature; }
    }

    public ITransmitterValue NormPressure
    {
      get { return m_NormPressure; }
    }
  }
}
