namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represent the EditAndShows contract object.
    /// </summary>
    public interface IEditAndShows
    {
        /// <summary>
        /// Gets the language identifier.
        /// </summary>
        IFluxusPropertyWithSupportedValues<EDisplayLanguage> LanguageID { get; }

        /// <summary>
        /// Gets the display channel toggle interval.
        /// </summary>
        IFluxusProperty<EDisplayToggleInterval> DisplayChannelToggleInterval { get; }

        /// <summary>
        /// Gets the BTU display toggle interval.
        /// </summary>
        Optional<IFluxusProperty<EDisplayToggleInterval>> BTUDisplayToggleInterval { get; }

        /// <summary>
        /// Gets a value indicating whether the display should be frozen, if
        /// the measure mode changes.
        /// </summary>
        IFluxusProperty<bool> IsKeepDisplayValueMeasureEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the circumference feature is enabled.
        /// </summary>
        IFluxusProperty<bool> IsCircumferenceEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the pipe coating feature is enabled.
        /// </summary>
        IFluxusProperty<bool> IsPipeCoatingEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the second pipe lining feature is enabled.
        /// </summary>
        IFluxusProperty<bool> IsPipeLining2Enabled { get; }

        /// <summary>
        /// Gets a value indicating whether the measured soundspeed should be compared
        /// automatically.
        /// </summary>
        IFluxusProperty<bool> IsCompareSoundspeedEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the natural gas user feature is enabled.
        /// </summary>
        IFluxusProperty<bool> IsNaturalGasUserEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the Pt100/Pt1000 correction is enabled.
        /// </summary>
        IFluxusProperty<bool> IsPt100Pt1000CorrectionEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the processing error features have a
        /// delay is enabled.
        /// </summary>
        IFluxusProperty<bool> IsProcErrorDelayEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the distance between transducers should be
        /// remembered.
        /// </summary>
        IFluxusProperty<bool> IsRememberTransducerDistanceEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether full text edit feature is enabled.
        /// </summary>
        IFluxusProperty<bool> IsFullTextEditEnabled { get; }
    }
}
