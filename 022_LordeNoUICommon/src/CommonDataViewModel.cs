/*
 * Keeps a UI list of connection view models in step with a logic layer that adds, removes and
 * activates connections, and passes UI requests (dialogs, window title, overview chart, snaps) out
 * as events for the view to handle. Initialize must run before the connection members are used: it
 * subscribes to the logic events, adds the virtual connection, and inserts every other connection
 * just before it so the virtual one stays last. Logic events are marshalled onto the dispatcher
 * captured at construction. Files to open wait in PendingFilesToOpen and are fed one at a time
 * into an idle or newly added connection, each finished load requesting another connection while
 * files remain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Common
{
    public class CommonDataViewModel : NotifyBase
    {
        private static readonly Source s_Log = new Source(@"UI.Common.CommonDataViewModel");

        public CommonDataViewModel()
        {
            // Captures the dispatcher of the constructing thread; Invoke later runs every logic
            // callback on it.
            m_DispatcherObject = Dispatcher.CurrentDispatcher;
            PendingFilesToOpen = new Queue<string>();
            Connections = new ObservableCollection<ConnectionViewModel>();
            // Subscribed before Initialize, so ConnectionsChanged also sees the initial adds; it
            // reads Logic, which Initialize sets before its first Add.
            Connections.CollectionChanged += new NotifyCollectionChangedEventHandler(ConnectionsChanged);
            Edition = LordeNoEdition.Standard;
        }

        public ILogic Logic { get; private set; }

        public VirtualConnectionViewModel VirtualConnection { get; private set; }

        public ObservableCollection<ConnectionViewModel> Connections { get; private set; }

        public bool IsReader
        {
            // OEM counts as a Reader edition too.
            get { return Edition == LordeNoEdition.Reader || Edition == LordeNoEdition.OEM; }
        }

        public bool IsOEM
        {
            get { return Edition == LordeNoEdition.OEM; }
        }

        public LordeNoEdition Edition { get; set; }

        public ConnectionViewModel ActiveConnection
        {
            get { return this.m_ActiveConnection; }
            set
            {
                // The setter does not store the value: it asks the logic to activate the
                // connection, and the field changes only when the logic raises ConnectionActivated
                // and SetConnection runs. Setting null passes a null model to the logic.
                if (value == this.m_ActiveConnection)
                    return;

                Logic.ActivateConnection(value != null ? value.Model : null);
            }
        }

        public event EventHandler<ConnectionEventArgs> ActiveConnectionChanged;
        public event EventHandler<ConnectionEventArgs> ConnectionAddedEvent;
        public event EventHandler<ConnectionEventArgs> ConnectionRemovedEvent;
        public event EventHandler<RequestOpenDialogEventArgs> RequestOpenDialog;
        public event EventHandler<RequestUpdateWindowTitleArgs> RequestUpdateWindowTitle;
        public event EventHandler<EventArgs> RequestUpdateOverviewChart;
        public event EventHandler<RequestSnapVisibilityEventArgs> RequestShowSnap;

        public void Initialize(ILogic logic)
        {
            Logic = logic;
            // Handlers are attached before the current connections are copied, so connections the
            // logic adds afterwards arrive through ConnectionAdded.
            Logic.ConnectionActivated += new EventHandler<LogicConnectionEventArgs>(this.ConnectionActivated);
            Logic.ConnectionAdded += new EventHandler<LogicConnectionEventArgs>(ConnectionAdded);
            Logic.ConnectionRemoved += new EventHandler<LogicConnectionEventArgs>(ConnectionRemoved);

            VirtualConnection = new VirtualConnectionViewModel(Logic.VirtualConnection);
            // The virtual connection goes in first, so AddConnection's insert at Count - 1 keeps
            // it at the end.
            Connections.Add(VirtualConnection);
            foreach (ILogicConnection connectionModel in Logic.Connections)
            {
                // Virtual entries in the logic's list are skipped because the virtual connection
                // is already wrapped above.
                if (!connectionModel.IsVirtualConnection)
                    AddConnection(connectionModel);
            }

            if (Logic.ActiveConnection != null)
                SetConnection(Connections.FirstOrDefault((ConnectionViewModel c) => c.Model == Logic.ActiveConnection));
        }

        public void OpenDialog(DialogViewModelBase dialogModel)
        {
            // Like the other request helpers below, this does nothing when no handler is attached.
            if (RequestOpenDialog == null)
                return;
            RequestOpenDialog(this, new RequestOpenDialogEventArgs(dialogModel));
        }

        public void UpdateWindowTitle(string newTitle)
        {
            if (RequestUpdateWindowTitle == null)
                return;
            RequestUpdateWindowTitle(this, new RequestUpdateWindowTitleArgs(newTitle));
        }

        public void ShowSnap(SignalSnapLinkViewModel snapLink)
        {
            if (RequestShowSnap == null)
                return;
            RequestShowSnap(this, new RequestSnapVisibilityEventArgs(snapLink));
        }

        public void UpdateOverview()
        {
            if (RequestUpdateOverviewChart == null)
                return;
            RequestUpdateOverviewChart(this, EventArgs.Empty);
        }

        /// <summary>
        /// Missing paths are logged and dropped. If the active connection is a real one whose
        /// device control is idle, the first queued file opens there at once; otherwise a new
        /// connection is requested, and AddConnection dequeues the next file when the logic reports
        /// it. Example: three existing files with an idle active connection open the first
        /// immediately; its finished load requests a connection for the second, whose finished load
        /// requests one for the third.
        /// </summary>
        public void OpenFiles(string[] files)
        {
            if (!files.Any())
                return;

            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    CommonDataViewModel.s_Log.LogWarning(string.Format("OpenFiles - {0} does not exist", file));
                }
                else
                {
                    PendingFilesToOpen.Enqueue(file);
                }
            }

            // Files queued by earlier calls count too, so this proceeds even when none of the new
            // paths exist but older ones still wait.
            if (!PendingFilesToOpen.Any())
                return;

            if (ActiveConnection != null && !ActiveConnection.IsVirtualConnection && ActiveConnection.DeviceControl.IsIdle)
            {
                OpenFile(ActiveConnection, PendingFilesToOpen.Dequeue());
            }
            else
            {
                Logic.AddConnection();
            }
        }

        /// <summary>
        /// Shared by OpenFiles, AddConnection and DeviceControl_FileLoadingFinished; each dequeue
        /// takes the oldest waiting file.
        /// </summary>
        public Queue<string> PendingFilesToOpen;
        private ConnectionViewModel m_ActiveConnection;
        private readonly Dispatcher m_DispatcherObject;

        private void ConnectionActivated(object sender, LogicConnectionEventArgs args)
        {
            // The lookup and update run synchronously on the captured dispatcher. If no view model
            // wraps the activated model, connection is null and the active connection is cleared
            // unless it is already null.
            this.Invoke((System.Action)(() =>
            {
                ConnectionViewModel connection = Connections.FirstOrDefault(c => c.Model == args.Connection);
                if (this.ActiveConnection == connection)
                    return;
                this.SetConnection(connection);
            }), DispatcherPriority.Normal);
        }

        private void ConnectionAdded(object sender, LogicConnectionEventArgs args)
        {
            this.Invoke((System.Action)(() => this.AddConnection(args.Connection)), DispatcherPriority.Normal);
        }

        private void ConnectionRemoved(object sender, LogicConnectionEventArgs args)
        {
            this.Invoke((System.Action)(() => this.RemoveConnection(args.Connection)), DispatcherPriority.Normal);
        }

        private void Connection_CloseRequested(object sender, EventArgs e)
        {
            // Closing from the UI only asks the logic to remove the connection; the view model is
            // dropped later in RemoveConnection when the logic raises ConnectionRemoved.
            ConnectionViewModel connection = sender as ConnectionViewModel;
            if (connection == null)
                return;

            Logic.RemoveConnection(connection.Model);
        }

        private void DeviceControl_FileLoadingFinished(object sender, EventArgs e)
        {
            var dc = sender as DeviceControlViewModel;
            // The handler unhooks itself so one load triggers at most one follow-up request;
            // OpenFile hooks it again for the next file, and an empty queue ends the chain.
            dc.FileLoadingFinished -= DeviceControl_FileLoadingFinished;

            if (!PendingFilesToOpen.Any())
                return;

            Logic.AddConnection();
        }

        private void Connection_DeviceControlLRUChanged(object sender, EventArgs e)
        {
            var dc = sender as DeviceControlViewModel;
            if (dc == null)
                return;

            // When one device control raises FileOrDeviceLRUChanged, every other connection's
            // device control runs UpdateAllLRUs; the sender itself is skipped.
            foreach (var c in Connections)
            {
                if (c.DeviceControl != dc)
                    c.DeviceControl.UpdateAllLRUs();
            }
        }

        private void ConnectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Sends a UI reorder of the connections back to the logic. Nothing is sent while the
            // counts differ, as while an add or remove is still being mirrored, and the last item,
            // the virtual connection in Connections, is left out of both the comparison and the
            // order sent. Example: logic order A, B, V against UI order B, A, V differs at index
            // 0, so the order B, A is sent.
            int count = this.Connections.Count;
            if (count != this.Logic.Connections.Count<ILogicConnection>())
                return;

            for (int index = 0; index < count - 1; ++index)
            {
                ILogicConnection logicConnection = this.Logic.Connections.ElementAt<ILogicConnection>(index);
                if (this.Connections[index].Model != logicConnection)
                {
                    IEnumerable<ILogicConnection> order = this.Connections.Take<ConnectionViewModel>(count - 1).Select<ConnectionViewModel, ILogicConnection>((Func<ConnectionViewModel, ILogicConnection>)(c => c.Model));
                    this.Logic.SynchronizeConnectionOrder(order);
                    break;
                }
            }
        }

        /// <summary>
        /// Runs the delegate synchronously on the captured dispatcher; a failure is logged and
        /// rethrown as a DataException whose message holds the original exception text, so callers
        /// see DataException whatever the original type was.
        /// </summary>
        private void Invoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            try
            {
                m_DispatcherObject.Invoke(method, priority, args);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Invoke - failed with exception: {0}", ex);
                s_Log.LogError(msg);
                throw new System.Data.DataException(msg);
            }
        }

        private void AddConnection(ILogicConnection connection)
        {
            // Hooks the close and device-control handlers that RemoveConnection later unhooks.
            // Listeners hear of the new connection before the virtual connection does, and a
            // waiting file is then opened on it.
            var con = new ConnectionViewModel(connection);
            con.CloseConnectionRequested += Connection_CloseRequested;
            con.DeviceControl.FileOrDeviceLRUChanged += this.Connection_DeviceControlLRUChanged;

            // Count - 1 needs at least one item; Initialize adds the virtual connection before any
            // call here.
            Connections.Insert(Connections.Count - 1, con);

            if (ConnectionAddedEvent != null)
                ConnectionAddedEvent(this, new ConnectionEventArgs(con));

            VirtualConnection.AddConnection(con);
            if (!PendingFilesToOpen.Any())
                return;
            OpenFile(con, PendingFilesToOpen.Dequeue());
        }

        private void RemoveConnection(ILogicConnection connection)
        {
            // Models without a view model are ignored.
            ConnectionViewModel con = Connections.FirstOrDefault(c => c.Model == connection);
            if (con == null)
                return;

            con.CloseConnectionRequested -= Connection_CloseRequested;
            con.DeviceControl.FileOrDeviceLRUChanged -= Connection_DeviceControlLRUChanged;
            // Also unhooked in case a file is still loading, so a removed connection's finished
            // load cannot request another connection.
            con.DeviceControl.FileLoadingFinished -= DeviceControl_FileLoadingFinished;
            Connections.Remove(con);

            if (ConnectionRemovedEvent != null)
                ConnectionRemovedEvent(this, new ConnectionEventArgs(con));

            VirtualConnection.RemoveConnection(con);
        }

        private void OpenFile(ConnectionViewModel connection, string file)
        {
            // Hooked before the file is opened so a finish raised during OpenFile is not missed.
            connection.DeviceControl.FileLoadingFinished += new EventHandler<EventArgs>(this.DeviceControl_FileLoadingFinished);
            connection.OpenFile(file);
        }

        private void SetConnection(ConnectionViewModel newConnection)
        {
            // Compare-unit changes are undone when leaving the virtual connection, and on every
            // real connection when entering it; either case sets the flag that Activate receives.
            // Switching from real A to real B leaves it false; from A to the virtual connection
            // sets it true.
            bool virtualConnectionChanged = false;

            if (ActiveConnection != null && ActiveConnection.IsVirtualConnection)
            {
                virtualConnectionChanged = true;
                ActiveConnection.UndoCompareUnitChanges();
            }

            if (newConnection != null && newConnection.IsVirtualConnection)
            {
                virtualConnectionChanged = true;
                foreach (ConnectionViewModel connection in Connections)
                {
                    if (!connection.IsVirtualConnection)
                        connection.UndoCompareUnitChanges();
                }
            }

            // Written to the field because the ActiveConnection setter would only send the request
            // back to the logic.
            m_ActiveConnection = newConnection;
            OnPropertyChanged(() => this.ActiveConnection);
            // With no connection active, Activate, the overview update and ActiveConnectionChanged
            // are skipped.
            if (this.ActiveConnection == null)
                return;

            ActiveConnection.Activate(virtualConnectionChanged);
            UpdateOverview();
            if (this.ActiveConnectionChanged == null)
                return;
            this.ActiveConnectionChanged(this, new ConnectionEventArgs(this.ActiveConnection));
        }
    }
}
