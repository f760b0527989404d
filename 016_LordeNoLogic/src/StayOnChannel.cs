/*
 * Exposes the measuring source's stay-on-channel byte as a numeric transmitter value, together
 * with a derived factory-default flag. The rules added below tie the two together: while the flag
 * is true, the value is locked at 1.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class StayOnChannel : TransmitterItemContainerBase, ILogicStayOnChannel
  {
    private readonly TransmitterValue<bool> m_IsFactoryDefault;
    private readonly TransmitterValue m_Value;

    public StayOnChannel(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IMeasuring measuring)
      : base(container, nameLocalizationInfo, true)
    {
      // Computed from the byte and true only when it equals 1. The setter ignores writes, so the
      // flag changes only when the underlying value changes.
      m_IsFactoryDefault = new TransmitterValue<bool>(this, Localization.MeasuringStayOnChannelIsFactoryDefault, () => 1 == measuring.StayOnChannel.Value, x => { });
      // The setter casts the incoming double to byte, so the fractional part is dropped; for
      // example, 2.7 is stored as 2.
      m_Value = new TransmitterValue(this, Localization.MeasuringStayOnChannel, () => measuring.StayOnChannel.Value, value => measuring.StayOnChannel.Value = (byte)value, () => new GPPUnit("NUM", 1, 0, 0), measuring.StayOnChannel.ToDouble(), false);

      AddItem(m_IsFactoryDefault);
      AddItem(m_Value);
    }

    public ITransmitterValue<bool> IsFactoryDefault
    {
      get { return m_IsFactoryDefault; }
    }

    public ITransmitterValue StayOnChannelValue
    {
      get { return m_Value; }
    }

    public override void AddRules()
    {
      AddAllRules();
      base.AddRules();
    }

    private void AddAllRules()
    {
      // When the flag is relevant and true, the value is made read-only and set to 1. That is the
      // byte it already holds, since the flag is true only at 1.
      Rule.IfRelevantAndTrue(IsFactoryDefault).SetReadOnly(StayOnChannelValue);
      Rule.IfRelevantAndTrue(IsFactoryDefault).SetValue(StayOnChannelValue, 1d);
    }
  }
}
