/*
 * Presents one generated embedded-file record as Fluxus properties whose setter and getter lambdas
 * write and read that record's fields directly, with no copy held here. The same record stays
 * reachable through GeneratedEmbeddedFile, which GlobalSetups.Update collects into the setup's
 * array. MaxSize is the only property not backed by the record; it is a read-only value taken from
 * the ArmFluxus defaults.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.ArmFluxus;

namespace LordeNo.DataSource.Common.Models.Setup.GlobalSetup
{
    internal class EmbeddedFile : ModelBase,IEmbeddedFile
    {
        /// <summary>
        /// Public so GlobalSetups.Update can gather the records without going through the interface
        /// properties.
        /// </summary>
        public readonly LordeNo.DataSource.Common.Generated.EmbeddedFile GeneratedEmbeddedFile;


        public EmbeddedFile(LordeNo.DataSource.Common.Generated.EmbeddedFile embeddedFile, DataChangedHandler handler)
            : base(handler)
        {
            GeneratedEmbeddedFile = embeddedFile;

            this.MaxSize = new ReadOnlyFluxusProperty<int>( "MaxSize",
                ArmFluxusDefaults.Values.SetupEmbedFilesMaxSumSize.AsInt.Default,
                ArmFluxusDefaults.Values.SetupEmbedFilesMaxSumSize.AsInt );


            // The lambdas capture the constructor parameter rather than the field, but both refer
            // to the same object. The default is BoolTrue.
            this.Activated = new FluxusProperty<bool>( "Activated" ,
                ac => this.SetValue( ref embeddedFile.Activated, ac )
                , () => embeddedFile.Activated,
                ArmFluxusDefaults.Values.User.BoolTrue );


            // Stored in the uint DataType field. The getter casts back without an Enum.IsDefined
            // check, so an unlisted number comes back as that raw enum value.
            this.Type = new FluxusPropertySupportedValues<EEmbeddedFileType>( "Type",
                t => this.SetValue( ref embeddedFile.DataType, (uint)t ),
                () => (EEmbeddedFileType)embeddedFile.DataType,
                new EEmbeddedFileType[] { EEmbeddedFileType.Text, EEmbeddedFileType.Text },
                new CustomDefaultContainer<EEmbeddedFileType>( default( EEmbeddedFileType ) ) );

            // Follows the Type pattern, storing the enum as a number in the uint Kind field.
            this.Kind = new FluxusPropertySupportedValues<EEmbeddedFileKind>( "Kind",
                t => this.SetValue( ref embeddedFile.Kind, (uint)t ),
                () => (EEmbeddedFileKind)embeddedFile.Kind,
                new EEmbeddedFileKind[] { EEmbeddedFileKind.User, default( EEmbeddedFileKind ) },
                new CustomDefaultContainer<EEmbeddedFileKind>( default( EEmbeddedFileKind ) ) );

            // Id passes an extra argument of 8 that Name and Description omit.
            this.Id = new FluxusPropertyWithString( "Id",
                s => this.SetValue( ref embeddedFile.ID, s ), () => embeddedFile.ID,8 );

            this.Name = new FluxusPropertyWithString( "Name",
                    s => this.SetValue( ref embeddedFile.Name, s ), () => embeddedFile.Name );

            this.Description = new FluxusPropertyWithString( "Description",
                s => this.SetValue( ref embeddedFile.Description, s ), () => embeddedFile.Description );

            // The default is a zero-length array rather than null.
            this.Content = new FluxusProperty<byte[]>(  "Content" ,
                c => this.SetValue( ref embeddedFile.Content, c ),
                () => embeddedFile.Content,
                new CustomDefaultContainer<byte[]>( new byte[ 0 ] ) );
        }

        #region interface IEmbeddedFile

        public IReadOnlyFluxusProperty<int> MaxSize { get; private set; }

        public IFluxusProperty<bool> Activated { get; private set; }

        public IFluxusPropertyWithSupportedValues<EEmbeddedFileType> Type { get; private set; }
        public IFluxusPropertyWithSupportedValues<EEmbeddedFileKind> Kind { get; private set; }

        public IFluxusPropertyWithString Id { get; private set; }

        public IFluxusPropertyWithString Name { get; private set; }

        public IFluxusPropertyWithString Description { get; private set; }

        public IFluxusProperty<byte[]> Content { get; private set; }

        #endregion


    }
}
