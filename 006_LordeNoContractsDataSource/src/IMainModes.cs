namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the MAIN MODESs contract object.
    /// </summary>
    public interface IMainModes
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="IMainModes"/> is program protection enabled.
        /// </summary>
        IFluxusProperty<bool> IsProgramProtectionEnabled { get; }

        /// <summary>
        /// Gets the program protection code.
        /// </summary>
        IFluxusPropertyWithString ProgramProtectionCode { get; }

        /// <summary>
        /// Gets a value indicating whether the gas measured value should be calculated.
        /// </summary>
        IFluxusProperty<bool> IsGasMeasureEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the HPI measured value should be calculated.
        /// </summary>
        IFluxusProperty<bool> IsHpiMeasureEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the concentration value should be calculated.
        /// </summary>
        IFluxusProperty<bool> IsConcentrationMeasureEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the wave injector should be activated.
        /// </summary>
        IFluxusProperty<bool> IsWaveInjectorEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the fast food mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is fast food mode enabled; otherwise, <c>false</c>.
        /// </value>
        Optional<IFluxusProperty<bool>> IsFastFoodModeEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the pigg detection mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pigg detection mode enabled; otherwise, <c>false</c>.
        /// </value>
        IFluxusProperty<bool> IsPigDetectionModeEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether flow direction mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is flow direction mode enabled; otherwise, <c>false</c>.
        /// </value>
        IFluxusProperty<bool> IsFlowDirectionModeEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether measure on power on mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is measure on power on mode enabled; otherwise, <c>false</c>.
        /// </value>
        Optional<IFluxusProperty<bool>> IsMeasureOnPowerOnEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether delayed measure mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is delayed measure mode enabled; otherwise, <c>false</c>.
        /// </value>
        Optional<IFluxusProperty<bool>> IsDelayedMeasureEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether current loop as active mode enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is current loops as active mode enabled; otherwise, <c>false</c>.
        /// </value>
        Optional<IFluxusProperty<bool>> IsCurrentLoopsAsActiveEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether auto light off mode is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is  auto light off mode enabled; otherwise, <c>false</c>.
        /// </value>
        IFluxusProperty<bool> IsAutoLightOffEnabled { get; }

        /// <summary>
        /// Gets the standard gas conditions.
        /// </summary>
        INormConditions StdGasConditions { get; }

        /// <summary>
        /// Gets the standard hpi conditions.
        /// </summary>
        INormConditions StdHpiConditions { get; }

        /// <summary>
        /// Gets the standard analytics conditions.
        /// </summary>
        INormConditions StdAnalyticsConditions { get; }
    }
}
