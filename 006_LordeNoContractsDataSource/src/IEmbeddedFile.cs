namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents an embedded file.
    /// </summary>
    public interface IEmbeddedFile
    {
        /// <summary>
        /// Gets the maximum size..
        /// </summary>
        IReadOnlyFluxusProperty<int> MaxSize { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IEmbeddedFile"/> is activated.
        /// </summary>
        IFluxusProperty<bool> Activated { get; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        IFluxusPropertyWithSupportedValues<EEmbeddedFileType> Type { get; }

        /// <summary>
        /// Gets the kind.
        /// </summary>
        IFluxusPropertyWithSupportedValues<EEmbeddedFileKind> Kind { get; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        IFluxusPropertyWithString Id { get; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        IFluxusPropertyWithString Name { get; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        IFluxusPropertyWithString Description { get; }

        /// <summary>
        /// Gets the content.
        /// </summary>
        IFluxusProperty<byte[]> Content { get; }
    }
}
