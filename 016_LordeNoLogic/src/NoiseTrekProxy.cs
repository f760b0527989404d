/*
 * Wraps a noise-trek configuration as a container of six transmitter values: a usage flag, the
 * mode and four time settings. Each value reads the current field on the stored configuration
 * through a lambda and writes back through another, so the proxy keeps no copy of the data. The
 * four times share one unit factory and convert incoming doubles to uint before storing them.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class NoiseTrekProxy : TransmitterItemContainerBase
    {
        #region members

        /// <summary>
        /// Held for the proxy's lifetime and dereferenced in Initialize, so it must be non-null
        /// when the constructor runs.
        /// </summary>
        private readonly INoisetrek m_Noisetrek;

        #endregion

        #region NoiseTrekProxy

        public NoiseTrekProxy(ITransmitterItemContainer container,
                              LocalizationInfo nameLocalizationInfo,
                              INoisetrek noiseTrek)
            : base(container, nameLocalizationInfo, true)
        {
            m_Noisetrek = noiseTrek;
            Initialize();
        }

        #endregion

        #region properties

        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue<ENoiseTrekMode> NoiseTrekMode { get; private set; }

        public TransmitterValue TransitTimeToNoiseTrek { get; private set; }

        public TransmitterValue NoiseTrekToTransitTime { get; private set; }

        public TransmitterValue CheckTransitTime { get; private set; }

        public TransmitterValue KeepCheckingTime { get; private set; }


        #endregion

        #region private methods

        private void Initialize()
        {
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, m_Noisetrek.Usage);

            NoiseTrekMode = new TransmitterValue<ENoiseTrekMode>(this,
                                                                 Localization.NoiseTrekMode,
                                                                 () => m_Noisetrek.NoiseTrekMode.Value,
                                                                 SetNoiseTrekMode);

            // The setter casts the incoming double to uint, which drops any fraction, so 2.7 is
            // stored as 2. The last argument is evaluated once here, while the getter lambda reads
            // the current value on every call; the three values below follow the same pattern.
            TransitTimeToNoiseTrek = new TransmitterValue(
              this,
              Localization.NoiseTrekTransitTimeToNoiseTrek,
              () => m_Noisetrek.TTtoNT.Value,
              tt => m_Noisetrek.TTtoNT.Value = (uint)tt, GetTimeUnit,
              m_Noisetrek.TTtoNT.ToDouble());

            NoiseTrekToTransitTime = new TransmitterValue(
              this,
              Localization.NoiseTrekNoiseTrekToTransitTime,
              () => m_Noisetrek.NTtoTT.Value,
              tt => m_Noisetrek.NTtoTT.Value = (uint)tt, GetTimeUnit,
              m_Noisetrek.NTtoTT.ToDouble());

            CheckTransitTime = new TransmitterValue(
              this,
              Localization.NoiseTrekCheckTransitTime,
              () => m_Noisetrek.CheckTT.Value,
              t => m_Noisetrek.CheckTT.Value = (uint)t, GetTimeUnit,
              m_Noisetrek.CheckTT.ToDouble());

            KeepCheckingTime = new TransmitterValue(
              this,
              Localization.NoiseTrekKeepChecking,
              () => m_Noisetrek.KeepChecking.Value,
              t => m_Noisetrek.KeepChecking.Value = (uint)t, GetTimeUnit,
              m_Noisetrek.KeepChecking.ToDouble());

            AddItem(Usage);
            AddItem(NoiseTrekMode);
            AddItem(TransitTimeToNoiseTrek);
            AddItem(NoiseTrekToTransitTime);
            AddItem(CheckTransitTime);
            AddItem(KeepCheckingTime);
        }

        /// <summary>
        /// A request for ParallelBeam returns early and leaves the stored mode unchanged; any other
        /// mode is written through.
        /// </summary>
        private void SetNoiseTrekMode(ENoiseTrekMode mode)
        {
            if (ENoiseTrekMode.ParallelBeam == mode)
                return;

            m_Noisetrek.NoiseTrekMode.Value = mode;
        }

        /// <summary>
        /// Builds a fresh seconds unit on each call; all four time values pass this method as their
        /// unit source.
        /// </summary>
        private IUnit GetTimeUnit()
        {
            return new GPPUnit("s", 1, 0, 0);
        }

        #endregion

    }
}
