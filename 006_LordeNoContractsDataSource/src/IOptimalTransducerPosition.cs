namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the optimal transducer placement.
    /// </summary>
    public interface IOptimalTransducerPosition
    {
        /// <summary>
        /// Gets the transducer distance.
        /// </summary>
        IQualifiedReadOnlyFluxusProperty<double> TransducerDistance { get; }

        /// <summary>
        /// Gets the wave injector plate distance.
        /// </summary>
        Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorPlateDistance { get; }

        /// <summary>
        /// Gets the wave injector clamp distance.
        /// </summary>
        Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorClampDistance { get; }

        /// <summary>
        /// Gets the wave injector transducer position.
        /// </summary>
        Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorTransducerPosition { get; }

        /// <summary>
        /// Gets the wave injector box position scale.
        /// </summary>
        Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorBoxPositionScale { get; }
    }
}
