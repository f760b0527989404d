namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the OVERRIDE USAGE of a <see cref="IPhysicalChannel"/>.
    /// </summary>
    public interface IOverrideUsage
    {
        /// <summary>
        /// Gets the start measure mode.
        /// </summary>
        IFluxusProperty<EStartMeasureMode> StartMeasMode { get; }

        /// <summary>
        /// Gets a value indicating whether to start measure mode only in this mode.
        /// </summary>
        IFluxusProperty<bool> StartMeasModeOnlyThisMode { get; }

        /// <summary> 
        /// Gets the gas measure usage.
        /// </summary>
        IFluxusProperty<EUsage> GasMeasureUsage { get; }

        /// <summary>
        /// Gets the HPI measure usage.
        /// </summary>
        IFluxusProperty<EUsage> HPIMeasureUsage { get; }

        /// <summary>
        /// Gets the pig detection usage.
        /// </summary>
        IFluxusProperty<EUsage> PigDetectionUsage { get; }

        /// <summary>
        /// Gets the si CNR usage.
        /// </summary>
        IFluxusProperty<EUsage> SiCNRUsage { get; }

        /// <summary>
        /// Gets the window adjust usage.
        /// </summary>
        Optional<IFluxusProperty<EUsage>> WindowAdjustUsage { get; }

        /// <summary>
        /// Gets the sound to temp usage.
        /// </summary>
        Optional<IFluxusProperty<EUsage>> Sound2TempUsage { get; }

        /// <summary>
        /// Gets the gain damping usage.
        /// </summary>
        IFluxusProperty<EUsage> GainDampingUsage { get; }

        /// <summary>
        /// Gets the tl max/mean usage.
        /// </summary>
        IFluxusProperty<EUsage> TlMaxMeanUsage { get; }

        /// <summary>
        /// Gets the transition energy fixed high usage.
        /// </summary>
        IFluxusProperty<EUsage> TransmEnergyFixedHiUsage { get; }
        
        /// <summary>
        /// Gets the DSP turbulent mode.
        /// </summary>
        IFluxusProperty<EUsage> DSPTurbulentMode { get; }

        /// <summary>
        /// Gets a value indicating whether hpi to always detect fluid.
        /// </summary>
        IFluxusProperty<bool> HPIAlwaysDetectFluid { get; }
    }
}
