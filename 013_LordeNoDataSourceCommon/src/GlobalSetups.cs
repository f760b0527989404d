/*
 * Builds the tree of setup models for one generated GlobalSetups record. Each section model gets
 * its own sub-record plus the shared dataChangedHandler, and some also receive device flags such
 * as IsV25Imported or whether the front end is E1PAandTDC. Embedded files are held as wrapper
 * objects in an observable collection, and additions to or removals from it are reported as
 * ChangedCurrentSetup. The collection is not mirrored into the record automatically; Update
 * rebuilds the record's EmbeddedFiles array from it.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.GlobalSetup;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace LordeNo.DataSource.Common
{
    internal class GlobalSetups : ModelBase, IGlobalSetups
    {
        private readonly Generated.GlobalSetups m_Setups;


        private readonly IMainModes m_MainModes;
        private readonly ILoggerSetup m_LoggerSetup;
        private readonly IDeviceConnections m_Connections;
        private readonly IEditAndShows m_EditAndShows;
        private readonly ITotalizer m_Totalizer;
        private readonly IMeasuring m_Measuring;
        private readonly IGlobalUnits m_GlobalUnits;
        private readonly IV25Settings m_V25Settings;
        /// <summary>
        /// Live list handed out by EmbeddedFiles and passed to LoggerSetup. Update casts each item
        /// to the concrete EmbeddedFile, so only that type may be added.
        /// </summary>
        private readonly ObservableCollection<IEmbeddedFile> m_EmbeddedFiles;


        public GlobalSetups( Generated.GlobalSetups setups, PhysicalChannel[] physicalChannels, DeviceDescription device, DataChangedHandler dataChangedHandler )
            : base( dataChangedHandler )
        {
            m_Setups = setups;

            m_MainModes = new MainModes( setups.MainModes, dataChangedHandler, device );
            m_Connections = new Connections( setups.Connections, device, dataChangedHandler );
            m_EditAndShows = new EditAndShows( setups.EditAndShows, device.IsV25Imported.Value, dataChangedHandler );
            m_Totalizer = new Totalizer( setups.Totalizer, device.IsV25Imported.Value, dataChangedHandler );
            m_Measuring = new Measuring( setups.FlowAndCalc, setups.DspMeasure, physicalChannels, device.FrontEndModule.Value == EFrontEndMode.E1PAandTDC, dataChangedHandler );
            // Null is replaced by a zero-length array before the Select below, which would
            // otherwise throw on null. The record itself is changed, so a later read sees an empty
            // array rather than null.
            if( setups.EmbeddedFiles == null )
            {
                setups.EmbeddedFiles = new Generated.EmbeddedFile[ 0 ];
            }

            m_GlobalUnits = new GlobalUnits( setups.Units, dataChangedHandler );
            m_V25Settings = new V25Settings( setups.V25Settings, device.IsV25Imported.Value, dataChangedHandler );

            // Each wrapper keeps the same generated object it was built from. Edits to a file's
            // properties therefore reach the record's array entries at once, while membership
            // changes wait for Update.
            m_EmbeddedFiles = new ObservableCollection<IEmbeddedFile>( setups.EmbeddedFiles.Select( ef => new Models.Setup.GlobalSetup.EmbeddedFile( ef, dataChangedHandler ) ) );
            // Subscribed after the collection is filled, so the initial load raises no change
            // notification.
            m_EmbeddedFiles.CollectionChanged += m_EmbeddedFiles_CollectionChanged;

            // Created last because it needs m_EmbeddedFiles. It also gets setups.V25Settings, the
            // same sub-record m_V25Settings wraps.
            m_LoggerSetup = new LoggerSetup( setups.SerialAndLogger, setups.V25Settings, m_EmbeddedFiles, dataChangedHandler );
        }

        /// <summary>
        /// Adding or removing files reports ChangedCurrentSetup; edits inside a file go through that
        /// file's own handler instead.
        /// </summary>
        private void m_EmbeddedFiles_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            this.FireChanged( EDeviceDataChangeAction.ChangedCurrentSetup );
        }

        /// <summary>
        /// ExpandableObjectConverter lets a PropertyGrid show this section as an expandable node;
        /// the other section getters carry it for the same reason.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IMainModes MainModes
        {
            get
            {
                return m_MainModes;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public ILoggerSetup LoggerSetup
        {
            get
            {
                return m_LoggerSetup;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IDeviceConnections Connections
        {
            get
            {
                return m_Connections;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IEditAndShows EditAndShows
        {
            get
            {
                return m_EditAndShows;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public ITotalizer Totalizer
        {
            get
            {
                return m_Totalizer;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IMeasuring Measuring
        {
            get
            {
                return m_Measuring;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IGlobalUnits GlobalUnits
        {
            get
            {
                return m_GlobalUnits;
            }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IV25Settings V25Settings
        {
            get
            {
                return m_V25Settings;
            }
        }

        /// <summary>
        /// Returns the live collection itself, so adding or removing through it fires the change
        /// handler above.
        /// </summary>
        public System.Collections.Generic.ICollection<IEmbeddedFile> EmbeddedFiles
        {
            get
            {
                return this.m_EmbeddedFiles;
            }
        }

        /// <summary>
        /// Replaces m_Setups.EmbeddedFiles with the collection's generated objects in their current
        /// order. For example, two loaded files plus one added give a three-element array. Until
        /// this runs, additions and removals are not reflected in the record.
        /// </summary>
        public void Update()
        {
            m_Setups.EmbeddedFiles = m_EmbeddedFiles.Select( ef => ( (Models.Setup.GlobalSetup.EmbeddedFile)ef ).GeneratedEmbeddedFile ).ToArray();
        }
    }
}
