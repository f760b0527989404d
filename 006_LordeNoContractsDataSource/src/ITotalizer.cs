/*
 * Totalizer settings: precision and increment timeout, plus bool switches for recall, wrapping,
 * volume and heat, clearing, difference and display options.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ITotalizer
    {
        /// <summary>
        /// Precision digits and increment timeout each pair a value with its own UseDefault flag.
        /// </summary>
        IQualifiedFluxusProperty<uint> PrecisionDigits { get; }

        IFluxusProperty<bool> PrecisionDigitsUseDefault { get; }

        IQualifiedFluxusProperty<ushort> IncrementTimeout { get; }

        IFluxusProperty<bool> IncrementTimeoutUseDefault { get; }

        IFluxusProperty<bool> IsRecallLastValuesEnabled { get; }

        IFluxusProperty<bool> IsWrappingValuesEnabled { get; }

        IFluxusProperty<bool> IsVolumeAndHeatTotalizingEnabled { get; }

        IFluxusProperty<bool> IsClearTotalsBy3xCEnabled { get; }

        IFluxusProperty<bool> IsShowDifferenceEnabled { get; }

        IFluxusProperty<bool> IsShowTotalsOnLowerDisplayLineEnabled { get; }

        /// <summary>
        /// Optional, so a totalizer may not offer this flag at all.
        /// </summary>
        Optional<IFluxusProperty<bool>> IsAutoToggleTotalizerEnabled { get; }
    }
}
