/*
 * Serializes requests to a measuring device through one background worker and tracks the
 * connection state and per-command progress in between. Each public operation checks for the
 * Online state, queues a command object, or reports NotConnected to its callback at once. The
 * worker drains the queue and runs one command at a time, publishing it as the active command
 * while it runs. The bound transport calls back through the ITransportSink members; those calls
 * move the state, forward received data or timeouts to the active command, and drive a phase
 * machine (Idle, Send, Wait, Receive). That machine combines several estimators into a per-mille
 * progress value for the sink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Concurrent;

using GardeVik.Tools.TraceLog;

using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;


namespace LordeNo.DataProvider.ArmFluxus
{
    using ConnectionSettings = LordeNo.Contracts.DataProvider.ConnectionSettings;


    /// <summary>
    /// m_SyncRoot guards the connection state, the active command, the command phase and the
    /// estimators. Calls into the sink, into callers' callbacks and into command data handlers are
    /// made outside the lock in most members.
    /// </summary>
    public sealed class ArmFluxus : IArmFluxus, ITransportSink
    {
        /// <summary>
        /// Serves two purposes in milliseconds: the worker's longest idle wait between queue
        /// checks, and the period of the progress timer during the Wait phase.
        /// </summary>
        private const int WaitTimerInterval = 100;

        private static readonly GardeVik.Tools.TraceLog.Source s_Log = 
            new GardeVik.Tools.TraceLog.Source("ArmFluxus");

        /// <summary>
        /// The only thread that executes commands, so at most one command is active at a time.
        /// </summary>
        private readonly BackgroundWorker m_CommandExecutor = new BackgroundWorker();
        /// <summary>
        /// Set by EnqueueCommand and by Dispose to wake the worker before its 100 ms wait runs out.
        /// </summary>
        private readonly AutoResetEvent m_CommandEnqueuedEvent = new AutoResetEvent(false);

        private bool m_Disposed;

        /// <summary>
        /// One lock object for all shared state. Monitor locks are re-entrant, so Dispose can call
        /// Unbind and Disconnect while holding it.
        /// </summary>
        private object m_SyncRoot;
        private IArmFluxusSink m_Sink;
        private ITransport m_Transport;
        private EConnectionState m_State;
        private MonitoringMode m_MonitoringMode;
        /// <summary>
        /// Filled by the request methods from any thread and drained only by the worker and by
        /// CancelAllCommands.
        /// </summary>
        private ConcurrentQueue<CommandBase> m_Commands;
        /// <summary>
        /// Non-null only while ExecuteCommand runs a command. Transport callbacks route data,
        /// timeouts and connect events to it.
        /// </summary>
        private CommandBase m_ActiveCommand;
        /// <summary>
        /// Both speed estimators are created in Bind from the transport's speeds, so they are null
        /// until a transport is bound.
        /// </summary>
        private TransferSpeedEstimator m_SendSpeedEstimator;
        private TransferSpeedEstimator m_ReceiveSpeedEstimator;
        private CommandDurationEstimator m_CommandDurationEstimator;
        private ReceiveSizeEstimator m_ReceiveSizeEstimator;
        /// <summary>
        /// Restarted when a command's first progress report arrives. All progress times are
        /// measured from that point.
        /// </summary>
        private Stopwatch m_CommandStopWatch;
        /// <summary>
        /// Moves Idle to Send on the first progress report, Send to Wait when sending completes,
        /// Wait to Receive on the first receive report, and back to Idle when receiving completes.
        /// </summary>
        private CommandPhase m_CommandPhase;
        /// <summary>
        /// Created without a due time, so it does not fire until ReportCompletion starts it at the
        /// end of the Send phase.
        /// </summary>
        private Timer m_WaitTimer;
        private LiveScan m_Scanner;
        /// <summary>
        /// Filled by GetMeasureModeFromDevice when the device answers with data.
        /// </summary>
        private MeasureModeInfos m_MeasureInfos;
        /// <summary>
        /// Updated only by the GetProgramProtection callback and exposed read-only through the
        /// interface.
        /// </summary>
        private ProgramProtection m_ProgramProtection;

        /// <summary>
        /// Starts Offline with monitoring stopped. The worker thread is started here, so commands
        /// can be queued before Bind, but they are only accepted once the state is Online.
        /// </summary>
        public ArmFluxus()
        {
            m_SyncRoot = new Object();
            m_State = EConnectionState.Offline;
            m_MonitoringMode = MonitoringMode.Stopped;
            m_Commands = new ConcurrentQueue<CommandBase>();
            m_CommandDurationEstimator = new CommandDurationEstimator();
            m_ReceiveSizeEstimator = new ReceiveSizeEstimator();
            m_CommandStopWatch = new Stopwatch();
            m_CommandPhase = CommandPhase.Idle;
            m_WaitTimer = new Timer(HandleWaitTimer);
            m_Scanner = new LiveScan(this);
            m_MeasureInfos = new MeasureModeInfos();
            m_ProgramProtection = new ProgramProtection();

            m_CommandExecutor.WorkerSupportsCancellation = true;
            m_CommandExecutor.DoWork += CommandExecutorDoWork;
            m_CommandExecutor.RunWorkerAsync();
        }

        /// <summary>
        /// Loops until Dispose requests cancellation. A command enqueued while one is running is
        /// picked up by the inner loop without waiting for the event.
        /// </summary>
        private void CommandExecutorDoWork(object sender, DoWorkEventArgs e)
        {
            while (!m_CommandExecutor.CancellationPending)
            {
                // The timeout makes the loop recheck CancellationPending at least every 100 ms
                // even if the event is never set.
                m_CommandEnqueuedEvent.WaitOne(WaitTimerInterval);
                CommandBase current_cmd;

                while (m_Commands.TryDequeue(out current_cmd))
                {
                    ExecuteCommand(current_cmd);
                }
            }
            // Marks the worker's result as cancelled, since the loop only exits on a cancellation
            // request.
            e.Cancel = true;
        }

        /// <summary>
        /// Only marks the object disposed. Managed resources are released only through Dispose().
        /// </summary>
        ~ArmFluxus()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs at most once, guarded by m_Disposed under the lock. Teardown order: unbind the
        /// transport (which also disconnects), stop the timer and the scanner, stop the worker,
        /// then cancel the active and all queued commands.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (m_SyncRoot)
            {
                if (m_Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    ((IArmFluxus)this).Unbind();
                    m_WaitTimer.Dispose();
                    m_Scanner.Dispose();

                    m_CommandExecutor.CancelAsync();
                    // Wakes the worker so it sees the cancellation at once instead of after its
                    // 100 ms wait.
                    m_CommandEnqueuedEvent.Set();
                    m_CommandExecutor.Dispose();
                    m_CommandEnqueuedEvent.Dispose();

                    // The active command is cancelled but not disposed here. ExecuteCommand's
                    // finally block disposes it once Execute returns.
                    if (m_ActiveCommand != null)
                    {
                        m_ActiveCommand.Cancel();
                    }
                    CancelAllCommands();
                }

                m_Disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Binding is allowed once per transport. A second Bind throws until Unbind clears
        /// m_Transport. The sink and transport are set under the lock, so callbacks that read them
        /// see a consistent pair.
        /// </summary>
        void IArmFluxus.Bind(IArmFluxusSink sink, ITransport transport)
        {
            lock (m_SyncRoot)
            {
                if (m_Transport != null)
                {
                    throw new InvalidOperationException("Already bound");
                }
                m_Sink = sink;
                m_Transport = transport;
                // Registers this object as the transport's sink, so transport events arrive
                // through the ITransportSink members.
                m_Transport.Bind(this);
                // The estimators start from the speeds the transport reports at bind time and
                // refine them from measured transfers.
                m_SendSpeedEstimator = new TransferSpeedEstimator(m_Transport.SendSpeed);
                m_ReceiveSpeedEstimator = new TransferSpeedEstimator(m_Transport.ReceiveSpeed);
            }
        }

        /// <summary>
        /// Clears the sink first, so the Disconnecting and Offline notifications raised by the
        /// following Disconnect reach no one. The transport is then unbound and disposed, which
        /// allows a new Bind.
        /// </summary>
        void IArmFluxus.Unbind()
        {
            m_Sink = null;

            ((IArmFluxus)this).Disconnect();
            lock (m_SyncRoot)
            {
                if (m_Transport != null)
                {
                    m_Transport.Unbind();
                    m_Transport.Dispose();
                    m_Transport = null;
                }
            }
        }

        /// <summary>
        /// Allowed only from Offline. The state moves to Connecting under the lock before the
        /// command is queued, so a second Connect throws instead of queuing twice. The sink is
        /// notified outside the lock, before the command is queued, so a fast transport's Online
        /// cannot be followed by a late Connecting.
        /// </summary>
        void IArmFluxus.Connect(
            ConnectionSettings.IConnectionSettings connectionParameters,
            Action<ArmFluxusResult, EConnectionState> commandCompleted)
        {
            // The disposed check is made without the lock and only in Connect; the other request
            // methods rely on the state check.
            if (m_Disposed)
            {
                throw new ObjectDisposedException("ArmFluxus");
            }

            lock (m_SyncRoot)
            {
                if (EConnectionState.Offline != m_State)
                {
                    throw new InvalidOperationException("Not offline");
                }
                m_State = EConnectionState.Connecting;
            }

            OnConnectionStateChanged(EConnectionState.Connecting);

            lock (m_SyncRoot)
            {
                EnqueueCommand(new ConnectCommand(m_Transport, connectionParameters, commandCompleted));
            }
        }

        /// <summary>
        /// Does nothing when already Offline. The sink hears Disconnecting before the transport is
        /// closed, and Offline after it. Pending commands are cancelled after the state is Offline.
        /// </summary>
        void IArmFluxus.Disconnect()
        {
            lock (m_SyncRoot)
            {
                if (EConnectionState.Offline == m_State)
                {
                    return;
                }
                m_State = EConnectionState.Disconnecting;
            }
            OnConnectionStateChanged(EConnectionState.Disconnecting);

            // A transport Disconnected callback may set the state to Offline between the two
            // locks. In that case it has already done the cleanup, so this call returns without
            // closing twice.
            lock (m_SyncRoot)
            {
                if (EConnectionState.Disconnecting != m_State)
                {
                    return;
                }
                // Setting Offline under the same lock as Close makes request methods that run
                // after this point report NotConnected.
                m_Transport.Close();
                m_State = EConnectionState.Offline;

                // Logs the estimators' accumulated statistics once per connection, at disconnect.
                s_Log.LogInformation(String.Format("Transfer Speed: tx={0} rx={1} [byte/s]",
                    m_SendSpeedEstimator.TransferSpeed,
                    m_ReceiveSpeedEstimator.TransferSpeed));

                m_CommandDurationEstimator.Dump("Command durations [ms]:");
                m_ReceiveSizeEstimator.Dump("Receive Sizes [byte]:");
            }
            OnConnectionStateChanged(EConnectionState.Offline);

            // After Dispose the timer is already disposed, so it is not touched again.
            if (!m_Disposed)
            {
                m_WaitTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            // Cancels the active command and cancels and disposes every queued one.
            CancelAllCommands();
            // Leaves the phase at Idle in every case, so the next command's first progress report
            // starts a fresh Send phase.
            m_CommandPhase = (CommandPhase.Idle != m_CommandPhase) ? CommandPhase.Idle : m_CommandPhase;
        }

        /// <summary>
        /// Aborts the current transfer without disconnecting: the transport is cancelled, all
        /// commands are dropped and the progress machine returns to Idle. The state stays as it
        /// was, so new requests are accepted afterwards.
        /// </summary>
        void IArmFluxus.Cancel()
        {
            lock (m_SyncRoot)
            {
                if (EConnectionState.Offline == m_State)
                {
                    return;
                }
            }

            if (!m_Disposed)
            {
                m_WaitTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            m_Transport.Cancel();
            CancelAllCommands();
            m_CommandPhase = (CommandPhase.Idle != m_CommandPhase) ? CommandPhase.Idle : m_CommandPhase;
        }

        /// <summary>
        /// Same pattern as the other request methods: the state check and the enqueue share one
        /// lock, so a command is queued only while Online. When Offline, the callback runs
        /// synchronously on the caller's thread with NotConnected, outside the lock.
        /// </summary>
        void IArmFluxus.RestartDevice(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // The command's two-argument completion is adapted to the caller's
                    // one-argument callback; the second value is dropped.
                    var cmd = new RestartDeviceCommand(m_Transport, (r, b) => commandCompleted(r));
                    EnqueueCommand(cmd);
                }
            }

            // Called after the lock is released, so caller code never runs while m_SyncRoot is
            // held.
            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        /// <summary>
        /// Reports Starting at once, then hands start-up to the scanner. The scanner's result is
        /// forwarded only if the mode is still Starting. If StopMonitoring ran in the meantime, the
        /// late result is dropped and completed is not called.
        /// </summary>
        void IArmFluxus.StartMonitoring(int frequency, Action<ArmFluxusResult, MonitoringMode> completed)
        {
            OnMonitoringChanged(MonitoringMode.Starting);

            m_Scanner.Start(frequency, (r, m) =>
            {
                // Checked without the lock. It relies on OnMonitoringChanged having set Stopped
                // before the scanner reports back.
                if (m_MonitoringMode == MonitoringMode.Starting)
                {
                    OnMonitoringChanged(m);
                    completed(r, m);
                }
            });
        }

        /// <summary>
        /// Stops the scanner first, then reports Stopped, which also makes any pending Start
        /// completion be ignored.
        /// </summary>
        void IArmFluxus.StopMonitoring()
        {
            m_Scanner.Stop();
            OnMonitoringChanged(MonitoringMode.Stopped);
        }

        void IArmFluxus.MeasureStart(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new MeasureStartCommand(m_Transport, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.MeasureStop(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new MeasureStopCommand(m_Transport, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        /// <summary>
        /// Returns the same shared instance each time, creating one only if the field is null.
        /// GetMeasureModeFromDevice fills it.
        /// </summary>
        MeasureModeInfos IArmFluxus.MeasureInfos
        {
            get
            {
                if (null == m_MeasureInfos)
                {
                    m_MeasureInfos = new MeasureModeInfos();
                }
                return m_MeasureInfos;
            }
        }

        void IArmFluxus.ReadCurrentSetup(Action<ArmFluxusResult, byte[]> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // The middle argument from the command is discarded. The caller gets the
                    // result and the raw data, which is null for every non-connected path.
                    var cmd = new ReadCurrentSetupCommand(m_Transport, (r, a, d) => commandCompleted(r, d));
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, null);
            }
        }

        void IArmFluxus.WriteCurrentSetup(byte[] setup, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new WriteCurrentSetupCommand(m_Transport, setup, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.SetProgramProtection(EFluxusArgument argument, string protectionCode, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // The code is encoded into a blob when the request is made, not when the
                    // command runs.
                    var cmd = new SetProgramProtectionCommand(m_Transport, ProgramProtection.EncodeProgramProtectionCodeBlob(protectionCode), argument, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        IProgramProtection IArmFluxus.ProgramProtection
        {
            get { return m_ProgramProtection; }
        }

        void IArmFluxus.ReadLogger(Action<ArmFluxusResult, byte[]> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new ReadLoggerCommand(m_Transport, (r, a, d) => commandCompleted(r, d));
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, null);
            }
        }

        void IArmFluxus.ReadSnaps(Action<ArmFluxusResult, byte[]> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new ReadSnapsCommand(m_Transport, (r, a, d) => commandCompleted(r, d));
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, null);
            }
        }
        
        void IArmFluxus.StartStopTotalizer(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    CommandBase cmd = new EnableDisableResetTotalizerCommand(m_Transport, commandCompleted, channels, enable);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.DeleteDataSets(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new DeleteDataSetsCommand(m_Transport, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.DeleteAll(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new DeleteLoggerCommand(m_Transport, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.DeleteSnaps(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new DeleteSnapsCommand(m_Transport, commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.MakeSnap(EFluxusArgument channels, System.Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new MakeSnapCommand(m_Transport, commandCompleted, channels);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.ChangeFastFood(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new ChangeFastFoodCommand( m_Transport, commandCompleted, channels, enable);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.ResetTotalizer(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new ResetTotalizerCommand(m_Transport, commandCompleted, channels, enable );
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.GetSerialNumber(Action<ArmFluxusResult, byte[]> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new GetSerialNumberCommand(m_Transport, (r, a, d) => commandCompleted(r, d));
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, null);
            }

        }

        void IArmFluxus.GetMeasureModeFromDevice(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new GetMeasureModeCommand(m_Transport, (result, value, data) =>
                    {
                        // The shared MeasureModeInfos is updated before the caller's callback
                        // runs, so the callback already sees the new values.
                        if (result == ArmFluxusResult.Success && data != null)
                        {
                            m_MeasureInfos.SetInfoMeasureAndMiscBlob(data);
                        }
                        commandCompleted(result);
                    });
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.GetLoggerInfo(Action<ArmFluxusResult, ILoggerInfos> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // The data is decoded only on success with non-null data. Other results reach
                    // the caller with an empty LoggerInfos.
                    var cmd = new ReadLoggerInfoCommand(m_Transport, (r, a, d) =>
                    {
                        if (r == ArmFluxusResult.Success && d != null)
                        {
                            commandCompleted(r, LoggerInfoProvider.Decode(d));
                        }
                        else
                        {
                            commandCompleted(r, new LoggerInfos(0));
                        }
                    });
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                LoggerInfos info = new LoggerInfos(0);
                commandCompleted(ArmFluxusResult.NotConnected, info);
            }
        }

        void IArmFluxus.GetDeviceTime(Action<ArmFluxusResult, DateTime> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // As with logger info, the data is decoded only on success with data.
                    var cmd = new GetDeviceTimeCommand(m_Transport, (r, a, d) =>
                    {
                        if (r == ArmFluxusResult.Success && d != null)
                        {
                            commandCompleted(r, DeviceTimeProvider.Decode(d));
                        }
                        else
                        {
                            commandCompleted(r, DateTime.Now);
                        }
                    });
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, DateTime.Now);
            }
        }

        void IArmFluxus.SetDeviceTime(DateTime time, Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // The time is encoded when the request is made, so the device receives the
                    // value given by the caller rather than a time taken later.
                    var cmd = new SetDeviceTimeCommand(m_Transport, DeviceTimeProvider.Encode(time), commandCompleted);
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        void IArmFluxus.GetProgramProtection(Action<ArmFluxusResult> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    // EFluxusArgument.On is read as protection enabled. The enabled flag and
                    // code blob are updated together, and only on success with data.
                    var cmd = new GetProgramProtectionCommand(m_Transport, (result, value, data) =>
                    {
                        if (result == ArmFluxusResult.Success && data != null)
                        {
                            m_ProgramProtection.ProgramProtectionEnabled = (value == EFluxusArgument.On);
                            m_ProgramProtection.ProgramProtectionCodeBlob = data;
                        }
                        commandCompleted(result);
                    });
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected);
            }
        }

        /// <summary>
        /// Queues a protection query only when no command is active, checked without the lock. The
        /// callback is empty; the useful effect is the update of m_ProgramProtection in
        /// GetProgramProtection's completion.
        /// </summary>
        void IArmFluxus.RefreshProgramProtection()
        {
            // A command that is queued but not yet running does not count, so a refresh can still
            // be queued behind it.
            if (m_ActiveCommand == null)
            {
                ((IArmFluxus)this).GetProgramProtection(r =>
                {
                    //empty
                });
            }
        }

        void IArmFluxus.RefreshMeasureMode()
        {
            if (m_ActiveCommand == null)
            {
                ((IArmFluxus)this).GetMeasureModeFromDevice(r =>
                {
                    //empty
                });
            }
        }

        /// <summary>
        /// Called by the transport once the link is up. The state becomes Online before the active
        /// ConnectCommand is told, so commands queued from the connect completion pass the Online
        /// check.
        /// </summary>
        void ITransportSink.Connected()
        {
            // Written outside the lock; only the forwarding to the active command is locked.
            m_State = EConnectionState.Online;
            OnConnectionStateChanged(EConnectionState.Online);
            lock (m_SyncRoot)
            {
                // Only a ConnectCommand is told about the link. Any other active command is
                // unaffected here.
                if (m_ActiveCommand is LordeNo.DataProvider.ArmFluxus.Commands.ConnectCommand)
                {
                    ((LordeNo.DataProvider.ArmFluxus.Commands.ConnectCommand)m_ActiveCommand).Connected();
                }
            }
        }

        /// <summary>
        /// Handles a link loss reported by the transport, including one caused by Close in
        /// Disconnect. It does the same cleanup as Disconnect: Offline state, timer stopped,
        /// commands cancelled, phase reset.
        /// </summary>
        void ITransportSink.Disconnected(DisconnectReason reason)
        {
            m_State = EConnectionState.Offline;
            OnConnectionStateChanged(EConnectionState.Offline);
            lock (m_SyncRoot)
            {
                if (m_ActiveCommand is LordeNo.DataProvider.ArmFluxus.Commands.ConnectCommand)
                {
                    ((LordeNo.DataProvider.ArmFluxus.Commands.ConnectCommand)m_ActiveCommand).Disconnected();
                }
            }
            if (!m_Disposed)
            {
                m_WaitTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            // Cancels the active command too, so the worker's wait on it can end.
            CancelAllCommands();
            m_CommandPhase = (CommandPhase.Idle != m_CommandPhase) ? CommandPhase.Idle : m_CommandPhase;
        }

        /// <summary>
        /// Drives the phase machine on each transfer progress report and estimates the total
        /// remaining time for the active command. Reports that arrive while not Online or with no
        /// active command are logged and ignored.
        /// </summary>
        void ITransportSink.ReportProgress(ITransferState transferState)
        {
            // Read before the lock and then reused as the elapsed time in every branch, except
            // Idle, which restarts the clock.
            long now = m_CommandStopWatch.ElapsedMilliseconds;
            int time = 0;
            CommandPhase phase;

            lock (m_SyncRoot)
            {
                if (EConnectionState.Online != m_State)
                {
                    s_Log.LogError(String.Format("ReportProgress: ConnectionState:{0}", m_State));
                    return;
                }
                if (m_ActiveCommand == null)
                {
                    s_Log.LogWarning("ReportProgress: m_ActiveCommand == null");
                    return;
                }
                phase = m_CommandPhase;
                switch (phase)
                {
                    // The first report of a command starts its clock and the Send phase. The
                    // remaining time is the rest of the send, plus the expected device processing
                    // time, plus the time to receive the expected reply size.
                    case CommandPhase.Idle:
                        m_CommandPhase = CommandPhase.Send;
                        m_CommandStopWatch.Restart();
                        // The stopwatch was just restarted, so the elapsed time for this report is
                        // zero.
                        now = 0;
                        time = m_SendSpeedEstimator.ReportProgress(transferState, now);
                        time += m_CommandDurationEstimator.GetEstimatedValue(m_ActiveCommand);
                        // The expected reply size comes from earlier replies to the same kind of
                        // command and is turned into milliseconds at the estimated receive speed.
                        time += m_ReceiveSpeedEstimator.EstimateTransferTime((uint)m_ReceiveSizeEstimator.GetEstimatedValue(m_ActiveCommand));
                        break;

                    case CommandPhase.Send:
                        time = m_SendSpeedEstimator.ReportProgress(transferState, now);
                        time += m_CommandDurationEstimator.GetEstimatedValue(m_ActiveCommand);
                        time += m_ReceiveSpeedEstimator.EstimateTransferTime((uint)m_ReceiveSizeEstimator.GetEstimatedValue(m_ActiveCommand));
                        break;

                    // The first receive report ends the Wait phase. The measured processing time
                    // and the actual reply length are recorded, so later estimates for this
                    // command kind improve.
                    case CommandPhase.Wait:
                        m_WaitTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        m_CommandDurationEstimator.CompleteCommand(m_ActiveCommand, now);
                        // The total length of this transfer is recorded as the reply size for this
                        // command kind.
                        m_ReceiveSizeEstimator.UpdateValue(m_ActiveCommand, transferState.TransferLength);
                        m_CommandPhase = CommandPhase.Receive;
                        time = m_ReceiveSpeedEstimator.ReportProgress(transferState, now);
                        break;

                    case CommandPhase.Receive:
                        time = m_ReceiveSpeedEstimator.ReportProgress(transferState, now);
                        break;

                    default:
                        s_Log.LogError(String.Format("ReprotProgress: paranoia phase: {0}", m_CommandPhase));
                        return;
                }
            }

            // The sink is copied once, so an Unbind clearing m_Sink during the call cannot cause a
            // null dereference.
            IArmFluxusSink sink = m_Sink;
            if (sink != null)
            {
                if (phase == CommandPhase.Idle)
                {
                    sink.NotifyProgress(this, ProgressKind.ActivityStarted, 0);
                }
                else
                {
                    int value = CalculatePerMille(now, time);
                    sink.NotifyProgress(this, ProgressKind.ActivityContinued, value);
                }
            }
        }

        /// <summary>
        /// Handles the end of a transfer. The end of sending moves the command into Wait and starts
        /// the 100 ms progress timer. The end of a receive, or a completion while still in Wait,
        /// returns to Idle. Completions in Idle, or while not Online or with no active command, are
        /// ignored.
        /// </summary>
        void ITransportSink.ReportCompletion(ITransferState transferState)
        {
            long now = m_CommandStopWatch.ElapsedMilliseconds;
            int time = 0;
            CommandPhase phase;

            lock (m_SyncRoot)
            {
                if (EConnectionState.Online != m_State)
                {
                    return;
                }
                if (m_ActiveCommand == null)
                {
                    return;
                }

                phase = m_CommandPhase;
                switch (phase)
                {
                    case CommandPhase.Send:
                        m_SendSpeedEstimator.ReportCompletion(transferState, now);
                        // In Wait the device processes the request and no transfer reports arrive,
                        // so the timer supplies progress updates meanwhile.
                        m_CommandPhase = CommandPhase.Wait;
                        m_WaitTimer.Change(WaitTimerInterval, WaitTimerInterval);
                        // Marks the start of device processing so CompleteCommand can measure its
                        // duration later.
                        m_CommandDurationEstimator.StartCommand(now);
                        time = m_CommandDurationEstimator.GetEstimatedValue(m_ActiveCommand);
                        time += m_ReceiveSpeedEstimator.EstimateTransferTime((uint)m_ReceiveSizeEstimator.GetEstimatedValue(m_ActiveCommand));
                        break;

                    case CommandPhase.Receive:
                        m_ReceiveSpeedEstimator.ReportCompletion(transferState, now);
                        m_CommandPhase = CommandPhase.Idle;
                        break;

                    // A completion in Wait, without a preceding receive progress report, ends the
                    // command directly and stops the timer.
                    case CommandPhase.Wait:
                        m_WaitTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        m_ReceiveSpeedEstimator.ReportCompletion(transferState, now);
                        m_CommandPhase = CommandPhase.Idle;
                        break;

                    default:
                        s_Log.LogError(String.Format("ReportCompletion: paranoia! Phase: {0}", phase));
                        return;
                }
            }

            IArmFluxusSink sink = m_Sink;
            if (sink != null)
            {
                // The Receive and Wait branches leave time at zero, which signals that the
                // command's transfers are done and reports full completion.
                if (time == 0)
                {
                    sink.NotifyProgress(this, ProgressKind.ActivityCompleted,
                    1000
                    );
                }
                else
                {
                    int value = CalculatePerMille(now, time);
                    sink.NotifyProgress(this, ProgressKind.ActivityContinued, value);
                }
            }
        }

        /// <summary>
        /// The active command is read under the lock, but its handler runs after the lock is
        /// released, so the command's own processing never holds m_SyncRoot.
        /// </summary>
        void ITransportSink.DataReceived(byte[] data)
        {
            CommandBase Cmd;
            lock (m_SyncRoot)
            {
                Cmd = m_ActiveCommand;
                if (Cmd == null)
                {
                    s_Log.LogError("DataReceived without having an active command.");
                    return;
                }
            }

            // The captured reference is used even if ExecuteCommand clears m_ActiveCommand in the
            // meantime.
            Cmd.DataReceived(data);
        }
        
        /// <summary>
        /// Forwards a timeout to the active command in the same way DataReceived forwards data.
        /// With no active command, it only logs.
        /// </summary>
        public void ReportTimeout()
        {
            CommandBase Cmd;
            lock (m_SyncRoot)
            {
                Cmd = m_ActiveCommand;
                if (Cmd == null)
                {
                    s_Log.LogError("DataReceived without having an active command.");

                    return;
                }
            }

            Cmd.TriggerTimeout();
        }

        /// <summary>
        /// Copies the sink once. A null sink, as after Unbind, makes the notification a no-op.
        /// </summary>
        private void OnConnectionStateChanged(EConnectionState connectionState)
        {
            IArmFluxusSink sink = m_Sink;
            if (sink != null)
            {
                sink.ConnectionStateChanged(this, connectionState);
            }
        }

        /// <summary>
        /// Stores the mode and pushes it to the scanner before notifying the sink.
        /// StartMonitoring's completion filter reads the stored value.
        /// </summary>
        public void OnMonitoringChanged(MonitoringMode monitoringMode)
        {
            IArmFluxusSink sink = m_Sink;
            m_MonitoringMode = monitoringMode;
            if (m_Scanner != null)
            {
                m_Scanner.MonitoringMode = m_MonitoringMode;
            }
            if (sink != null)
            {
                sink.SetMonitoringState(monitoringMode);
            }
        }

        /// <summary>
        /// Fires every 100 ms during the Wait phase. Progress uses the remaining expected
        /// processing time plus the expected receive time, so the per-mille value keeps rising
        /// while the device works.
        /// </summary>
        private void HandleWaitTimer(object state)
        {
            long now =m_CommandStopWatch.ElapsedMilliseconds;
            int time;

            lock (m_SyncRoot)
            {
                if (EConnectionState.Online != m_State)
                {
                    s_Log.LogError(String.Format("HandleWaitTimer: ConnectionState: {0}", m_State));
                    return;
                }
                if (CommandPhase.Wait != m_CommandPhase)
                {
                    s_Log.LogError(String.Format("HandleWaitTimer: CommandPhase: {0}", m_CommandPhase));
                    return;
                }
                if (m_ActiveCommand == null)
                {
                    s_Log.LogWarning("HandleWaitTimer: ActiveCommand is null!");
                    return;
                }

                // Remaining processing time for this command kind at the current elapsed time,
                // using the start marked in ReportCompletion.
                time = m_CommandDurationEstimator.GetRemainingTime(m_ActiveCommand, now);
                time += m_ReceiveSpeedEstimator.EstimateTransferTime((uint)m_ReceiveSizeEstimator.GetEstimatedValue(m_ActiveCommand));
            }

            IArmFluxusSink sink = m_Sink;
            if (sink != null)
            {
                int value = CalculatePerMille(now, time);
                sink.NotifyProgress(this, ProgressKind.ActivityContinued, value);
            }
        }

        /// <summary>
        /// Same request pattern as the interface methods, but internal. The middle argument from
        /// the command is discarded, and null data is reported when not Online.
        /// </summary>
        internal void GetMeasureResults(Action<ArmFluxusResult, byte[]> commandCompleted)
        {
            bool executed = false;
            lock (m_SyncRoot)
            {
                if (EConnectionState.Online == m_State)
                {
                    executed = true;
                    var cmd = new GetResultsCommand(m_Transport, (r, a, d) =>
                    {
                        commandCompleted(r, d);
                    });
                    EnqueueCommand(cmd);
                }
            }

            if (!executed)
            {
                commandCompleted(ArmFluxusResult.NotConnected, null);
            }
        }

        /// <summary>
        /// Forwards one block of result data to the sink, stamped with the local time of arrival.
        /// Null data is ignored.
        /// </summary>
        internal void DataSetReceived(byte[] resultData)
        {
            if (null == resultData)
            {
                return;
            }

            IArmFluxusSink sink = m_Sink;
            var time = DateTime.Now;
            if (sink != null)
            {
                sink.ReportMeasureData(this, time, resultData);
            }
        }

        /// <summary>
        /// Drains the queue while holding the lock. The lock is held across yields, so callers must
        /// enumerate to the end on one thread, as ToArray in CancelAllCommands does.
        /// </summary>
        private IEnumerable<CommandBase> GetAllPendingCommands_Locked()
        {
            lock (m_SyncRoot)
            {
                CommandBase pending;
                while (m_Commands.TryDequeue(out pending))
                {
                    yield return pending;
                }
            }
        }

        /// <summary>
        /// The active command is only cancelled; ExecuteCommand's finally block disposes it. Queued
        /// commands never reach ExecuteCommand, so they are cancelled and disposed here.
        /// </summary>
        private void CancelAllCommands()
        {
            lock (m_SyncRoot)
            {
                if (m_ActiveCommand != null)
                {
                    m_ActiveCommand.Cancel();
                }
            }

            // The queue is copied first, so Cancel and Dispose on the queued commands run after
            // the lock is released.
            var all_commands = GetAllPendingCommands_Locked().ToArray();

            foreach (var command in all_commands)
            {
                command.Cancel();
                command.Dispose();
            }
        }

        /// <summary>
        /// Callers hold m_SyncRoot. While Disconnecting, the command is dropped silently: it is
        /// neither queued nor completed here.
        /// </summary>
        private void EnqueueCommand(CommandBase command)
        {
            if (EConnectionState.Disconnecting == m_State)
            {
                return;
            }
            s_Log.LogVerbose(String.Format("Command {0} enqueued", command));
            m_Commands.Enqueue(command);
            // Wakes the worker at once instead of after its 100 ms wait.
            m_CommandEnqueuedEvent.Set();
        }

        /// <summary>
        /// Runs on the worker thread. It publishes the command as active, starts it, and blocks
        /// until the command finishes or times out. Exceptions are logged, so one failing command
        /// does not stop the worker loop.
        /// </summary>
        private void ExecuteCommand(CommandBase command)
        {
            try
            {
                lock (m_SyncRoot)
                {
                    m_ActiveCommand = command;
                }
                // Execute starts the command, and the wait returns once the command reports that
                // it is finished or timed out. Transport callbacks reach the command through
                // m_ActiveCommand during this wait.
                command.Execute();
                command.WaitUntilFinishedOrTimeout();
            }
            catch (Exception e)
            {
                s_Log.LogError(String.Format("Error while executing command {0} \n\n{1}", command, e));
            }
            finally
            {
                // Dispose and clearing of the active command happen together under the lock, so a
                // callback cannot see a disposed command as active.
                lock (m_SyncRoot)
                {
                    command.Dispose();
                    m_ActiveCommand = null;
                }
            }
        }

        /// <summary>
        /// Computes elapsed / (elapsed + remaining) in thousandths, rounded to nearest. Example:
        /// now = 300 and remaining = 700 give end = 1000 and (300 * 1000 + 500) / 1000 = 300.
        /// Example: now = 1 and remaining = 2 give end = 3 and (1000 + 1) / 3 = 333.
        /// </summary>
        private static int CalculatePerMille(long now, int remainingTime)
        {
            int estimated_end_time = (int)now + remainingTime;
            // Nothing elapsed and nothing left (a fast link): complete, instead of dividing by zero.
            if (estimated_end_time == 0)
            {
                return 1000;
            }
            // The term estimated_end_time - remainingTime is the elapsed time, and adding half the
            // divisor rounds the integer division to the nearest value.
            int current_per_mille = ((estimated_end_time - remainingTime) * 1000 + estimated_end_time / 2) / estimated_end_time;
            return current_per_mille;
        }

        /// <summary>
        /// Where the active command is in its exchange: Send while the request is written, Wait
        /// while the device processes it, Receive while the reply arrives, and Idle between
        /// commands.
        /// </summary>
        private enum CommandPhase
        {
            Idle,
            Send,
            Wait,
            Receive
        }
    }
}
