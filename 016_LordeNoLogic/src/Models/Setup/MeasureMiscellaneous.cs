/*
 * Holds the miscellaneous signal-processing settings: seven usage switches from the measuring
 * source, two V25 flags, and one channel-offset child per channel the source reports. Everything
 * is built and registered by Initialize, which the constructor calls.
 * AreMiscellaneousSettingsDifferentFromDefault reports whether any of these values has left its
 * default state. SetMiscellaneousSettingsReadOnly locks or unlocks the group as a whole. It does
 * nothing while the sibling Measure container's power-on flag is read-only, and it keeps the two
 * V25 flags read-only when unlocking.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Common;

namespace LordeNo.Logic.Models.Setup
{
  public class MeasureMiscellaneous : TransmitterItemContainerBase, ILogicMeasuringMiscellaneous
  {
    /// <summary>
    /// Typed as the concrete owner so that the read-only switch can reach the sibling Measure
    /// container.
    /// </summary>
    private readonly MeasureSettings m_MeasureSettings;
    private readonly IMeasuring m_Measuring;
    private readonly IV25Settings m_V25Settings;

    private TransmitterValue<EUsage> m_HardwareCheck;
    private TransmitterValue<EUsage> m_SmallPipePerLambda;
    private TransmitterValue<EUsage> m_KvrCorrection;
    private TransmitterValue<EUsage> m_LambWaveAdvance;
    private TransmitterValue<EUsage> m_LambWave2Point0;
    private TransmitterValue<EUsage> m_AlphaCorrection;
    private TransmitterValue<EUsage> m_UseWedgeTemp;
    private TransmitterValue<bool> m_IsVeryLowFlowEnabled;
    private TransmitterValue<bool> m_IsTransitTimeStatisticsEnabled;
    /// <summary>
    /// Filled in Initialize with one entry per channel offset. HashSet does not define an
    /// enumeration order, so OffsetDeltaTCalibrations may list channels in a different order than
    /// the source.
    /// </summary>
    private HashSet<ILogicChannelOffset> m_ChannelOffsetCalibrations;

    public MeasureMiscellaneous(MeasureSettings container,
      LocalizationInfo nameLocalizationInfo,
      IMeasuring measuring, IV25Settings v25Settings)
      : base(container, nameLocalizationInfo, true)
    {
      m_MeasureSettings = container;
      m_Measuring = measuring;
      m_V25Settings = v25Settings;

      Initialize();
    }

    public ITransmitterValue<EUsage> HardwareCheck
    {
      get { return m_HardwareCheck; }
    }

    public ITransmitterValue<EUsage> SmallPipePerLambda
    {
      get { return m_SmallPipePerLambda; }
    }

    public ITransmitterValue<EUsage> KvrCorrection
    {
      get { return m_KvrCorrection; }
    }

    public ITransmitterValue<EUsage> LambWaveAdvance
    {
      get { return m_LambWaveAdvance; }
    }

    public ITransmitterValue<EUsage> LambWave2Point0
    {
      get { return m_LambWave2Point0; }
    }

    public ITransmitterValue<EUsage> AlphaCorrection
    {
      get { return m_AlphaCorrection; }
    }

    public ITransmitterValue<EUsage> UseWedgeTemp
    {
      get { return m_UseWedgeTemp; }
    }

    public ITransmitterValue<bool> IsVeryLowFlowEnabled { get { return m_IsVeryLowFlowEnabled; } }
    public ITransmitterValue<bool> IsTransitTimeStatisticsEnabled { get { return m_IsTransitTimeStatisticsEnabled; } }

    public IEnumerable<ILogicChannelOffset> OffsetDeltaTCalibrations { get { return m_ChannelOffsetCalibrations; } }

    /// <summary>
    /// Returns true as soon as any usage switch is explicitly On or Off, since any other EUsage
    /// value counts as default. The offsets are scanned only when all seven switches pass.
    /// </summary>
    public bool AreMiscellaneousSettingsDifferentFromDefault
    {
      get
      {
        if (m_HardwareCheck.Value == EUsage.On ||
            m_HardwareCheck.Value == EUsage.Off ||
            m_SmallPipePerLambda.Value == EUsage.On ||
            m_SmallPipePerLambda.Value == EUsage.Off ||
            m_KvrCorrection.Value == EUsage.On ||
            m_KvrCorrection.Value == EUsage.Off ||
            m_LambWaveAdvance.Value == EUsage.On ||
            m_LambWaveAdvance.Value == EUsage.Off ||
            m_LambWave2Point0.Value == EUsage.On ||
            m_LambWave2Point0.Value == EUsage.Off ||
            m_AlphaCorrection.Value == EUsage.On ||
            m_AlphaCorrection.Value == EUsage.Off ||
            m_UseWedgeTemp.Value == EUsage.On ||
            m_UseWedgeTemp.Value == EUsage.Off)
        {
          return true;
        }
        // Any offset whose delta-T calibration is not exactly 0 makes the settings non-default.
        // With no offsets, Any returns false. For example, with all switches at default, offsets
        // of 0 and 0.5 give true, while 0 and 0 give false.
        return m_ChannelOffsetCalibrations.Any(offset => !offset.DeltaTCalibration.Value.Equals(0d));
      }
    }

    /// <summary>
    /// While Measure's power-on flag is read-only, this call changes nothing. Otherwise the whole
    /// group takes the requested state. Both locking and unlocking therefore leave the two V25
    /// flags read-only.
    /// </summary>
    public void SetMiscellaneousSettingsReadOnly(bool isReadOnly)
    {
      if (m_MeasureSettings.Measure.IsMeasureOnPowerOnEnabled.IsReadOnly)
      {
        return;
      }
      SetIsReadOnly(isReadOnly);

      // When unlocking, this makes sure the V25 flags end up read-only whatever SetIsReadOnly did
      // to the children.
      if (!isReadOnly)
      {
        SetV25SettingsAlwaysToReadonly();
      }
    }

    /// <summary>
    /// The nine fixed settings are registered first. The channel offsets follow, one per entry in
    /// the source's channel-offset property.
    /// </summary>
    private void Initialize()
    {
      m_HardwareCheck = new UsageTransmitterValue(this, Localization.SignalProcessingHardwareCheck, m_Measuring.HardwareCheck);
      m_SmallPipePerLambda = new UsageTransmitterValue(this, Localization.SignalProcessingSmallPipePerLambda, m_Measuring.SmallPipePerLambda);
      m_KvrCorrection = new UsageTransmitterValue(this, Localization.SignalProcessingKvrCorrection, m_Measuring.KVRCorrection);
      m_LambWaveAdvance = new UsageTransmitterValue(this, Localization.SignalProcessingLambdaWaveAdvance, m_Measuring.LambWaveAdvance);
      m_LambWave2Point0 = new UsageTransmitterValue(this, Localization.SignalProcessingLambdaWave2PointZero, m_Measuring.LambWaveZweiPunktNull);
      m_AlphaCorrection = new UsageTransmitterValue(this, Localization.SignalProcessingAlphaCorrection, m_Measuring.AlphaCorrection);
      m_UseWedgeTemp = new UsageTransmitterValue(this, Localization.SignalProcessingUseWedgeTemp, m_Measuring.UseWedgeTemp);
      m_IsVeryLowFlowEnabled = new TransmitterValue<bool>(this, Localization.SignalProcessingVeryLowFlow, m_V25Settings.VeryLowFlow);
      m_IsTransitTimeStatisticsEnabled = new TransmitterValue<bool>(this, Localization.SignalProcessingTransitTimeStatistics, m_V25Settings.TransitTimeStatistics);

      AddItem(m_HardwareCheck);
      AddItem(m_SmallPipePerLambda);
      AddItem(m_KvrCorrection);
      AddItem(m_LambWaveAdvance);
      AddItem(m_LambWave2Point0);
      AddItem(m_AlphaCorrection);
      AddItem(m_UseWedgeTemp);
      AddItem(m_IsVeryLowFlowEnabled);
      AddItem(m_IsTransitTimeStatisticsEnabled);

      m_ChannelOffsetCalibrations = new HashSet<ILogicChannelOffset>();
      var channelOffsets = m_Measuring.ChannelOffsets;
      // ChannelOffset takes the irrelevance flag, the negation of the source's IsRelevant.
      bool isIrrelevant = !m_Measuring.ChannelOffsets.IsRelevant;
      foreach (var iChannel in channelOffsets.Property)
      {
        // Each channel is named from the shared container text plus its channel id, and all
        // channels receive the same irrelevance flag.
        var channel = new ChannelOffset(this, new LocalizationInfo((() => LordeNo.Localization.Setup.Setup.ChannelOffsetContainer), iChannel.ChannelId), iChannel, isIrrelevant);
        // Each channel goes both into the local set, which the default check and
        // OffsetDeltaTCalibrations read, and into this container's items.
        m_ChannelOffsetCalibrations.Add(channel);
        AddItem(channel);
      }
    }

    /// <summary>
    /// Only ever locks these two flags; nothing in this class unlocks them directly.
    /// </summary>
    private void SetV25SettingsAlwaysToReadonly()
    {
      m_IsVeryLowFlowEnabled.IsReadOnly = true;
      m_IsTransitTimeStatisticsEnabled.IsReadOnly = true;
    }
  }
}
