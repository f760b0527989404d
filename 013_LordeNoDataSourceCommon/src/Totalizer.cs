/*
 * Adapts the generated totalizer block of the global setup into editable properties. Each property
 * gets a setter and a getter lambda that write to and read from fields of m_Totalizer, with writes
 * going through ModelBase.SetValue. Precision and IncrementTimeout use a stored 0 to mean use the
 * default. Each has a separate UseDefault boolean derived from that same field, so a value
 * property and its UseDefault partner stay consistent only through the helper methods below.
 * Precision is also stored one higher than the digit count shown.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.Contracts.Common;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class Totalizer : ModelBase, ITotalizer
    {
        #region private fields
        private readonly GlobalSetupsTotalizer m_Totalizer;
        #endregion
        
        #region ctor
        public Totalizer(GlobalSetupsTotalizer totalizer, bool isV25Imported, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // Stored as given, with no substitute for null as V25Settings uses, and every lambda
            // below dereferences it on access.
            m_Totalizer = totalizer;

            PrecisionDigits =
                new QualifiedFluxusProperty<uint>("PrecisionDigits",
                    value => SetPrecisionDigits(value),
                    () => GetPrecisionDigits(),
                    ArmFluxusDefaults.MinMax.RealUserValPrecision.AsUInt, new GPPUnit("", 1d, 0d, 0),
                    new CustomDefaultContainer<uint>(1u));

            // Derived, not stored: true exactly when Precision is 0, so setting PrecisionDigits to
            // any value makes this read false.
            PrecisionDigitsUseDefault =
                new FluxusProperty<bool>("PrecisionDigitsUseDefault",
                    value => SetPrecisionDigitsUseDefault(value),
                    () => m_Totalizer.Precision == 0,
                    ArmFluxusDefaults.Values.User.BoolTrue);

            IncrementTimeout =
                new QualifiedFluxusProperty<ushort>("IncrementTimeout",
                    value => SetIncrementTimeout(value),
                    () => GetIncrementTimeout(),
                    ArmFluxusDefaults.MinMax.TotalizerTimeout.AsUShort,
                    Time.Seconds0Prec, new CustomDefaultContainer<ushort>(1));

            // Same derivation as PrecisionDigitsUseDefault but on IncrementTimeout;
            // SetIncrementTimeout(0) stores 0 and so turns this back to true.
            IncrementTimeoutUseDefault =
                new FluxusProperty<bool>("IncrementTimeoutUseDefault",
                    value => SetIncrementTimeoutUseDefault(value),
                    () => m_Totalizer.IncrementTimeout == 0,
                    ArmFluxusDefaults.Values.User.BoolTrue);

            // Plain flags map one-to-one to fields of m_Totalizer with no encoding; the defaults
            // given are those reported by the property, not values written here.
            IsRecallLastValuesEnabled =
                new FluxusProperty<bool>("IsRecallLastValuesEnabled",
                    v => SetValue(ref m_Totalizer.IsRecallEnab, v),
                    () => m_Totalizer.IsRecallEnab,
                    ArmFluxusDefaults.Values.User.BoolTrue);

            IsWrappingValuesEnabled =
                new FluxusProperty<bool>("IsWrappingValuesEnabled",
                    v => SetValue(ref m_Totalizer.isWrapEnab, v),
                    () => m_Totalizer.isWrapEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse);

            IsVolumeAndHeatTotalizingEnabled =
                new FluxusProperty<bool>("IsVolumeAndHeatTotalizingEnabled",
                    v => SetValue(ref m_Totalizer.isVolumeAndThermalEnab, v),
                    () => m_Totalizer.isVolumeAndThermalEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse);

            IsClearTotalsBy3xCEnabled =
                new FluxusProperty<bool>("IsClearTotalsBy3xCEnabled",
                    v => SetValue(ref m_Totalizer.isResetBy3xKeyClearEnab, v),
                    () => m_Totalizer.isResetBy3xKeyClearEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse);

            IsShowDifferenceEnabled =
                new FluxusProperty<bool>("IsShowDifferenceEnabled",
                    v => SetValue(ref m_Totalizer.isShowDifferenceEnab, v),
                    () => m_Totalizer.isShowDifferenceEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse);

            IsShowTotalsOnLowerDisplayLineEnabled =
                new FluxusProperty<bool>("IsShowTotalsOnLowerDisplayLineEnabled",
                    v => SetValue(ref m_Totalizer.isShowOnLowerLineEnab, v),
                    () => m_Totalizer.isShowOnLowerLineEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse);

            // Only the auto-toggle flag depends on isV25Imported; the flags above are always
            // available.
            IsAutoToggleTotalizerEnabled = new Optional<IFluxusProperty<bool>>(
                new FluxusProperty<bool>("IsAutoToggleTotalizerEnabled",
                    v => SetValue(ref m_Totalizer.isAutoToggleEnab, v),
                    () => m_Totalizer.isAutoToggleEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse),
                    isV25Imported);
        }
        #endregion

        #region methods
        private void SetIncrementTimeoutUseDefault(bool value)
        {
            // True stores 0 to mark the default. False keeps a nonzero stored timeout, or replaces
            // 0 with IncrementTimeout.DefaultValue so the property leaves default mode. Example:
            // with stored 0 and value false, DefaultValue is stored; with stored 30 and value
            // false, it stays 30.
            var useDef = value
                ? (ushort) 0
                : m_Totalizer.IncrementTimeout == 0 
                    ? IncrementTimeout.DefaultValue 
                    : m_Totalizer.IncrementTimeout;
            SetValue(ref m_Totalizer.IncrementTimeout, useDef);
        }

        private void SetIncrementTimeout(ushort value)
        {
            SetValue(ref m_Totalizer.IncrementTimeout, value);
        }

        private ushort GetIncrementTimeout()
        {
            // A stored 0 means default and is reported as 1, matching the 1 passed to
            // CustomDefaultContainer at construction.
            return m_Totalizer.IncrementTimeout == 0
                    ? (ushort)1
                    : m_Totalizer.IncrementTimeout;
        }

        /// <summary>
        /// Same rule as the timeout: true stores 0, false keeps a nonzero Precision or falls back
        /// to the default. The default is written with the same +1 offset applied by
        /// SetPrecisionDigits.
        /// </summary>
        private void SetPrecisionDigitsUseDefault(bool value)
        {
            // Example: stored 0 and value false writes DefaultValue + 1, so GetPrecisionDigits
            // then returns DefaultValue; stored 4 and value false stays 4, read back as 3 digits.
            var useDef = value
                ? 0
                : m_Totalizer.Precision == 0
                    ? PrecisionDigits.DefaultValue + 1
                    : m_Totalizer.Precision;
            SetValue(ref m_Totalizer.Precision, useDef);
        }

         private void SetPrecisionDigits(uint value)
        {
            // Adds one so that 0 digits is stored as 1 and stays distinct from the stored 0 that
            // means default; 2 digits is stored as 3.
            SetValue(ref m_Totalizer.Precision, value + 1);
        }

        private uint GetPrecisionDigits()
        {
            // Reverses the +1 offset; a stored 0 (default mode) reads as 0 digits, the same as a
            // stored 1.
            return m_Totalizer.Precision == 0
                ? 0
                : m_Totalizer.Precision - 1;
        }
        #endregion

        #region public properties
        public IQualifiedFluxusProperty<uint> PrecisionDigits { get; private set; }

        public IFluxusProperty<bool> PrecisionDigitsUseDefault { get; private set; }
  
        public IQualifiedFluxusProperty<ushort> IncrementTimeout { get; private set; }

        public IFluxusProperty<bool> IncrementTimeoutUseDefault { get; private set; }
   
        public IFluxusProperty<bool> IsRecallLastValuesEnabled { get; private set; }

        public IFluxusProperty<bool> IsWrappingValuesEnabled { get; private set; }
 
        public IFluxusProperty<bool> IsVolumeAndHeatTotalizingEnabled { get; private set; }

        public IFluxusProperty<bool> IsClearTotalsBy3xCEnabled { get; private set; }

        public IFluxusProperty<bool> IsShowDifferenceEnabled { get; private set; }
 
        public IFluxusProperty<bool> IsShowTotalsOnLowerDisplayLineEnabled { get; private set; }

        public Optional<IFluxusProperty<bool>> IsAutoToggleTotalizerEnabled { get; private set; }
        #endregion
    }
}
