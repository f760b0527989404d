using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Configuration.Contracts;
using LordeNo.Logic.AutoUpdate;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using System;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LordeNo.Logic.Models;

namespace LordeNo.Logic
{

    /// <summary>
    /// Logik-Komponente, steht der Oberfläche zur Verfügung
    /// </summary>
    public class Logic : ILogic
    {
        
        #region Constructor

        /// <summary>
        /// The order of steps matters: ConfigManager must exist before the updater, report manager
        /// and virtual connection that take it, and the virtual connection must exist before
        /// AddConnection.
        /// </summary>
        public Logic ( ILordeNoFactory factory, Version lordenoVersion, ApplicationWorkingMode applicationWorkingMode)
        {

            m_LordeNoFactory = factory;
            m_DeviceDataFactory = factory.CreateDeviceDataFactory ();
            ConfigManager = factory.CreateConfigurationManager ( true, applicationWorkingMode.LordeNoReaderMode );
         
            AutoUpdater = new AutoUpdater ( ConfigManager, lordenoVersion, applicationWorkingMode.LordeNoReaderMode );

            ApplicationReportManager = factory.CreateApplicationReportManager ( ConfigManager, lordenoVersion, applicationWorkingMode.LordeNoReaderMode );
            
            EditStateValueProvider = new EditStateValueProvider ();

            m_ExampleSetupProvider = new ExampleSetupProvider ();
            m_ExampleSetups         = new List<ISetupInformation> ();
            // Fills m_ExampleSetups once, from the provider's list at construction time.
            GetStandardExampleSetups ();

            // Must be assigned before the list below, because the VirtualConnection property reads
            // this field.
            m_VirtualConnection = new VirtualConnection ( factory, ConfigManager );
            // The virtual connection is placed first and stays the last element. Every real
            // connection is inserted in front of it.
            m_Connections = new List<ILogicConnection> { VirtualConnection };
            // Creates and activates the first real connection. m_SendSetupTargetsManager is still
            // null at this point, so the send-target updates inside are skipped.
            AddConnection ();

            // Created after the first connection, so it is built from a list that already holds
            // one real connection.
            m_SendSetupTargetsManager = new SendSetupTargetsManager(this);

            // Forces the static initialisation of DeviceDataXMLSerializer to run now instead of on
            // first use.
            RuntimeHelpers.RunClassConstructor ( typeof ( DeviceDataXMLSerializer ).TypeHandle );

            // Sets the mode globally through a static call on DataSet, so it applies to all data
            // sets, not just this instance.
            DataSet.SetApplicationWorkingMode ( applicationWorkingMode );

        }

        public Logic ( Version lordenoVersion, ApplicationWorkingMode applicationWorkingMode) : 
            this( new DefaultLordeNoFactory(), lordenoVersion, applicationWorkingMode )
        {
        }

        #endregion Constructor

        #region Fields

        private readonly ILordeNoFactory m_LordeNoFactory;

        private readonly IDeviceDataFactory m_DeviceDataFactory;

        private readonly List<ILogicConnection> m_Connections;

        private readonly IExampleSetupProvider  m_ExampleSetupProvider;

        private readonly List<ISetupInformation> m_ExampleSetups;

        private readonly VirtualConnection m_VirtualConnection;
        
        private readonly SendSetupTargetsManager m_SendSetupTargetsManager;

        #endregion

        #region Properties

        /// <summary>
        /// Die aktuell ausgewählte Verbindung.
        /// </summary>
        public ILogicConnection ActiveConnection { get; private set; }

        /// <summary>
        /// Die virtuelle Verbindung zur Anzeige von aktiven Datensätzen.
        /// </summary>
        public IVirtualConnection VirtualConnection { get { return m_VirtualConnection; } }

        /// <summary>
        /// Logik zur Konfigurationsverwaltung.
        /// </summary>
        public IConfigurationManager ConfigManager { get; private set; }

        /// <summary>
        /// Logik für die Softwareaktualisierung.
        /// </summary>
        public IAutoUpdater AutoUpdater { get; private set; }

        public IEditStateValueProvider EditStateValueProvider {
            get; private set;
        }

        public IApplicationReportManager ApplicationReportManager { get; private set; }

        /// <summary>
        /// Logik zum Senden von Setups somit auch zum Überschreiben des FactorySetups
        /// </summary>
        public ISendSetupTargetsManager SendSetupTargetsManager { get { return m_SendSetupTargetsManager; } }

        /// <summary>
        /// Liste der verwalteten Verbindungen.
        /// </summary>
        public IEnumerable<ILogicConnection> Connections { get { return m_Connections; } }

        /// <summary>
        /// Liste der Standardsetups, welche mit der Software zur Verfügung gestellt werden.
        /// </summary>
        public IEnumerable<ISetupInformation> StandardExampleSetups { get { return m_ExampleSetups; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Ändert die aktuell ausgewählte Verbindung.
        /// </summary>
        /// <param name="connection">Die auszuwählende Verbindung.</param>
        public void ActivateConnection ( ILogicConnection connection )
        {
            // Re-activating the current connection raises no event and does not touch the setup
            // matchers.
            if ( ActiveConnection == connection )
            {
                return;
            }
            // A null connection is accepted and clears the active connection. A non-null
            // connection is ignored unless it is in m_Connections.
            if ( connection != null && !m_Connections.Contains ( connection ) )
            {
                return;
            }

            // SetupMatching nur bzw. zurücksetzen, wenn eine Berührung am virtuellen Channel sein kann.
            if ( ActiveConnection != null )
            {
                // Matchers are only released or refreshed when the virtual connection is left or
                // entered; switching between two real connections skips this.
                if ( ActiveConnection.IsVirtualConnection || ( connection != null && connection.IsVirtualConnection ) )
                {
                    ILogicDeviceData activeDeviceData = ActiveConnection.DeviceData;
                    if ( activeDeviceData != null )
                    {
                        ILogicDeviceDataSelection selection = activeDeviceData.Selection;
                        (selection as DeviceDataSelection)?.ReleaseSetupMatcher ();
                    }

                    // Falls wir uns auf einer "echten" Verbindung mit dem virtuellen Channel befinden, die MatchingPointSets noch neu holen.
                    if ( connection != null )
                    {
                        ILogicDeviceData connectionDeviceData = connection.DeviceData;
                        if ( connectionDeviceData != null )
                        {
                            (connectionDeviceData.Selection as DeviceDataSelection).UpdateDataSetsPointsModus ();
                        }
                    }
                }
            }

            // Set before the event fires, so handlers see the new connection as ActiveConnection.
            ActiveConnection = connection;

            // Verbindung ändern
            ConnectionActivated?.Invoke ( this, new LogicConnectionEventArgs ( connection ) );

            // Wenn wir einen aktiven Kanal haben, aber keinen aktiven Datensatz, interessante Datensätze aktivieren
            if ( ActiveConnection != null && ActiveConnection.IsVirtualConnection )
            {
                // Runs after ConnectionActivated, so handlers see the virtual connection before a
                // data set is activated on it.
                m_VirtualConnection.ActivateAnyDataSetIfNoneIsActive ();
            }

        }

        /// <summary>
        /// Fügt eine neue Verbindung hinzu.
        /// </summary>
        public void AddConnection ()
        {
            IDataProvider dataProvider = m_LordeNoFactory.CreateDataProvider ();
            var connection = new Connection ( m_VirtualConnection, m_LordeNoFactory.CreateExcelGenerator ( ConfigManager ), m_DeviceDataFactory, ConfigManager, dataProvider, m_ExampleSetupProvider );
            // Count - 1 is the index of the virtual connection. With [A, V], the new C gives [A,
            // C, V].
            m_Connections.Insert ( m_Connections.Count - 1, connection );

            // Verbindung hinzugefügt
            ConnectionAdded?.Invoke ( this, new LogicConnectionEventArgs ( connection ) );
            
            m_VirtualConnection.AddConnection ( connection );
            // Each new connection becomes the active one.
            ActivateConnection ( connection );

            // Liste aller verfügbaren Ziele zum Senden welche von den TCP Adressen der Verbindungen abhängen, hier aktualisieren
            connection.ConnectionStateChanged += OnConnectionStateChanged;
            // Needed because the constructor's first AddConnection ran before the manager existed.
            // Later calls refresh the send targets right away.
            HandleConnectionStateChanged();
        }

        /// <summary>
        /// Used by SynchronizeConnectionOrder to remove every real connection and keep only the
        /// virtual one.
        /// </summary>
        private static readonly Predicate<ILogicConnection> s_MatchNonVirtualConnectionsPredicate = c => !c.IsVirtualConnection;
        /// <summary>
        /// Entfernt eine Verbindung.
        /// Existiert keine Verbindung mehr, wird eine neue hinzugefügt.
        /// Ist die zu entfernende Verbindung die aktive, wird eine andere Verbindung aktiviert.
        /// </summary>
        /// <param name="connection">Die zu entfernende Verbindung</param>
        public void RemoveConnection ( ILogicConnection connection )
        {
            // The handler is detached before any early return, so even a connection that is not
            // removed stops updating send targets.
            connection.ConnectionStateChanged -= OnConnectionStateChanged;
            if ( connection == VirtualConnection )
            {
                HandleConnectionStateChanged();
                return;
            }

            bool isActive = connection == ActiveConnection;
            // The position is captured before removal, so the neighbour in front can be activated
            // afterwards.
            int index = m_Connections.IndexOf ( connection );
            bool done = m_Connections.Remove ( connection );
            if ( !done )
            {
                HandleConnectionStateChanged();
                return;
            }

            // Verbindung entfernt
            ConnectionRemoved?.Invoke ( this, new LogicConnectionEventArgs ( connection ) );

            // Every non-virtual entry in m_Connections is created as Connection by AddConnection,
            // so this cast holds for listed entries.
            Connection con = (Connection) connection;
            m_VirtualConnection.RemoveConnection ( con );
            con.Dispose ();
            // A count below 2 means only the virtual connection is left, so a fresh real
            // connection is added and activated.
            if ( m_Connections.Count < 2 )
            {
                AddConnection ();
            }
            else if ( isActive )
            {
                // Activates the entry in front of the removed one, or the first entry when index 0
                // was removed. With [A, B, V], removing A activates B.
                ActivateConnection ( m_Connections.ElementAt ( Math.Max ( 0, index - 1 ) ) );
            }
            HandleConnectionStateChanged();
            UpdateLeastRecentUsedTcpConnections();
        }

        /// <summary>
        /// Schließt alle Verbindungen.
        /// </summary>
        public void CloseAllConnections ()
        {
            // Iterates over a copy, so Close can change m_Connections without breaking the loop.
            List<ILogicConnection> connections = m_Connections.ToList ();
            foreach ( ILogicConnection connection in connections )
            {
                connection.Close ();
                connection.ConnectionStateChanged -= OnConnectionStateChanged;
            }
            HandleConnectionStateChanged();
            UpdateLeastRecentUsedTcpConnections();
        }

        /// <summary>
        /// Aktiviert einen Datensatz und die Verbindung, zu welcher der Datensatz gehört.
        /// </summary>
        /// <param name="dataSet">Der zu aktivierende Datensatz.</param>
        public void ActivateDataSet ( ILogicDataSet dataSet )
        {
            foreach ( ILogicConnection connection in m_Connections )
            {
                var deviceData = connection.DeviceData;
                if ( deviceData != null )
                {
                    // A data set matches when it is in the list or is the current or factory
                    // setup. Every matching connection is activated in turn.
                    if ( deviceData.DataSets.Contains ( dataSet ) || deviceData.CurrentSetup == dataSet || deviceData.FactorySetup == dataSet )
                    {
                        ActivateConnection ( connection );
                        dataSet.Selection.IsActive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Behandelt die Aktualiserung eines Verbindungszustandes.
        /// </summary>
        /// <param name="sender">Das Sender-Objekt</param>
        /// <param name="args">Informationen für die Aktualisierung einer Verbindung</param>
        private void OnConnectionStateChanged ( object sender, LogicConnectionStateEventArgs args )
        {
            HandleConnectionStateChanged();
        }

        /// <summary>
        /// Lädt die Standardsetups.
        /// </summary>
        private void GetStandardExampleSetups ()
        {
            m_ExampleSetups.Clear ();
            m_ExampleSetups.AddRange ( m_ExampleSetupProvider.ExampleSetups );
        }

        /// <summary>
        /// Informiert den SendSetupTargetsManager über Zustandsänderungen.
        /// </summary>
        private void HandleConnectionStateChanged()
        {
            // The manager is still null during the constructor's first AddConnection.
            if ( SendSetupTargetsManager == null )
            {
                return;
            }

            m_SendSetupTargetsManager.HandleConnectionStateChanged ();
        }

        /// <summary>
        /// Informiert den SendSetupTargetsManager über eine Änderung der Reihenfolge der Verbindungen.
        /// </summary>
        private void UpdateLeastRecentUsedTcpConnections()
        {
            if ( SendSetupTargetsManager == null )
            {
                return;
            }

            m_SendSetupTargetsManager.UpdateLruTcpConnections ();
        }

        /// <summary>
        /// Synchronisiert die Reihenfolge der Verbindungen mit der <paramref name="orderedConnectionList"/>.
        /// </summary>
        /// <param name="orderedConnectionList">
        ///  Liste der Verbindungen in der Reihenfolge, wie die neue Verbindungsliste aussehen soll.
        /// </param>
        public void SynchronizeConnectionOrder ( IEnumerable<ILogicConnection> orderedConnectionList )
        {
            // Takes all entries but the last, which are the real connections without the virtual
            // one.
            var currentConnections = m_Connections.Take ( m_Connections.Count - 1 ).ToArray ();
            var connectionsToSynchronize = orderedConnectionList as ILogicConnection[] ?? orderedConnectionList.ToArray ();
            bool done = currentConnections.Length == connectionsToSynchronize.Length && !currentConnections.Except ( connectionsToSynchronize ).Any ();

            // Afterwards only the virtual connection remains, and the given order is inserted in
            // front of it. This keeps the virtual connection last.
            m_Connections.RemoveAll ( s_MatchNonVirtualConnectionsPredicate );
            m_Connections.InsertRange ( 0, connectionsToSynchronize );
            // Every element must be a Connection, or the cast throws when Rebuild enumerates the
            // list.
            m_VirtualConnection.Rebuild ( connectionsToSynchronize.Cast<Connection> () );
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Ereignis, welches eine Änderung an der aktivierten Verbindung beschreibt.
        /// </summary>
        public event EventHandler<LogicConnectionEventArgs> ConnectionActivated;
        /// <summary>
        /// Ereignis, welches das Hinzufügen einer Verbindung beschreibt.
        /// </summary>
        public event EventHandler<LogicConnectionEventArgs> ConnectionAdded;
        /// <summary>
        /// Ereignis, welches das Entfernen einer Verbindung beschreibt.
        /// </summary>
        public event EventHandler<LogicConnectionEventArgs> ConnectionRemoved;

        #endregion Events
    }
}
