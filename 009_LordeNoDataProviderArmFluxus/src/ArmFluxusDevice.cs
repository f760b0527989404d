/*
 * Adapts an IArmFluxus transmitter and its transport to the generic IDevice contract: IDevice
 * calls are forwarded to the transmitter, and its ArmFluxusResult values are translated into
 * DeviceResult values. Results come back through completion callbacks, which are often chained so
 * that a write or command is followed by a read-back of measure mode or program protection; this
 * keeps MeasureInfos and ProgramProtection current. The class is also the transmitter's sink,
 * relaying connection, progress and monitoring events to the bound IDeviceSink and parsing
 * monitoring data lines into the data set created by StartMonitoring. Connect must run before the
 * setup, logger and monitoring calls, because it stores the device data and connection settings
 * they use. A timer alternates measure-mode and program-protection refreshes, and Disconnect
 * disposes the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.DataProvider.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Acts both as the IDevice seen by the generic data provider and as the IArmFluxusSink the
    /// transmitter reports back to; the constructor binds it to the transmitter, so events start
    /// arriving as soon as it exists.
    /// </summary>
    public sealed class ArmFluxusDevice : IDevice, IArmFluxusSink
    {
        /// <summary>
        /// Shape of a parameterless transmitter command. Method groups such as
        /// m_Fluxus.MeasureStart or m_Fluxus.DeleteAll convert to it, so the matching
        /// ExecuteProtectedCommand overload can wrap them.
        /// </summary>
        public delegate void CommandDelegate(Action<ArmFluxusResult> commandCompleted);

        /// <summary>
        /// Shape of a transmitter command that takes one argument, such as MakeSnap, which
        /// SendCommand passes through ExecuteProtectedCommand.
        /// </summary>
        public delegate void CommandWithOneArgumentDelegate(EFluxusArgument argument0,
                                                            Action<ArmFluxusResult> commandCompleted);

        /// <summary>
        /// Shape of a transmitter command that takes two arguments, such as ChangeFastFood,
        /// StartStopTotalizer and ResetTotalizer.
        /// </summary>
        public delegate void CommandWithTwoArgumentsDelegate(EFluxusArgument argument0, EFluxusArgument argument1,
                                                             Action<ArmFluxusResult> commandCompleted);

        public delegate void WriteCommandDelegate(byte[] data, Action<ArmFluxusResult> commandCompleted);

        /// <summary>
        /// Byte value 10 is the ASCII line feed; ReadLine splits monitoring payloads on it.
        /// </summary>
        private const byte LineTerminator = 10;
        /// <summary>
        /// Period of the refresh timer in milliseconds. Because HandleRefreshTimer alternates
        /// between two refreshes, each kind runs once every 30000 ms, and the first one runs 15000
        /// ms after construction.
        /// </summary>
        private const int PingFrequency = 15000;
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ArmFluxusDevice");
        /// <summary>
        /// Reported through IDevice.SupportedCommands. SendCommand has a case for each entry except
        /// DeviceTimeOperations, which reaches its default branch; device time is handled by
        /// SetDeviceTime and GetDeviceTime instead.
        /// </summary>
        private static readonly DeviceCommand[] s_SupportedCommands = new[]
                {
                        DeviceCommand.DeleteDataSets,
                        DeviceCommand.DeleteAll,
                        DeviceCommand.MakeSnap,
                        DeviceCommand.DeleteSnaps,
                        DeviceCommand.ChangeFastFood,
                        DeviceCommand.ResetTotalizer,
                        DeviceCommand.StartTotalizer,
                        DeviceCommand.StopTotalizer,
                        DeviceCommand.RestartDevice,
                        DeviceCommand.ChangeProgramProtection,
                        DeviceCommand.DeviceTimeOperations
                };

        /// <summary>
        /// Created and started in the constructor, and stopped and released by Dispose(true).
        /// </summary>
        private Timer m_RefreshTimer;
        /// <summary>
        /// Holds 0 or 1 and selects which refresh the next timer tick runs; HandleRefreshTimer
        /// flips it on each tick.
        /// </summary>
        private byte m_RefreshCommandToggleByte;

        /// <summary>
        /// Consumer that receives connection, progress and monitoring notifications; while it is
        /// null, those notifications are dropped.
        /// </summary>
        private IDeviceSink m_Sink;
        /// <summary>
        /// Stored by Connect and used afterwards by setup, logger, snap and monitoring calls, so
        /// those calls depend on Connect having run.
        /// </summary>
        private IDeviceData m_DeviceData;
        /// <summary>
        /// Data set created by StartMonitoring; ReportMeasureData adds series and points to it.
        /// </summary>
        private IDataSet m_DataSet;
        /// <summary>
        /// Non-null only between StartMonitoring and StopMonitoring, so data points are counted
        /// only during that span.
        /// </summary>
        private MonitoringStatistics m_Statistics;
        /// <summary>
        /// Starts as Stopped and changes only through SetMonitoringState; ReportMeasureData checks
        /// it for Starting to decide whether the incoming lines define the series.
        /// </summary>
        private MonitoringMode m_MonitoringMode;
        private IArmFluxus m_Fluxus;
        private ITransport m_Transport;
        private bool m_Disposed;

        /// <summary>
        /// Binds this instance to the transmitter as its sink, then starts the periodic refresh.
        /// Both transmitter and transport are disposed by this object later, so the caller hands
        /// over ownership of them.
        /// </summary>
        public ArmFluxusDevice(IArmFluxus transmitter, ITransport transport)
        {
            m_Fluxus = transmitter;
            m_Transport = transport;
            m_Fluxus.Bind(this, transport);
            m_MonitoringMode = MonitoringMode.Stopped;
            m_RefreshCommandToggleByte = 0;
            m_RefreshTimer = new Timer(HandleRefreshTimer);
            m_RefreshTimer.Change(PingFrequency, PingFrequency);
        }

        /// <summary>
        /// The finalizer only marks the instance disposed; managed members are released only by an
        /// explicit Dispose.
        /// </summary>
        ~ArmFluxusDevice()
        {
            Dispose(false);
        }

        /// <summary>
        /// Firmware version taken from the last received setup. WriteCurrentSetup runs FixRefIds
        /// only when it is set, so a write before any setup or logger read sends the data
        /// unchanged.
        /// </summary>
        private IFirmwareVersion FirmwareVersion { get; set; }

        /// <summary>
        /// Also called by Disconnect; suppressing finalization keeps the finalizer from running
        /// Dispose(false) afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls return early through m_Disposed. The timer is released before the
        /// transmitter so that no new tick starts a refresh once m_Fluxus is null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_Disposed)
            {
                return;
            }

            if (disposing)
            {
                if (m_RefreshTimer != null)
                {
                    m_RefreshTimer.Dispose();
                    m_RefreshTimer = null;
                }

                m_Fluxus.Unbind();
                m_Fluxus.Dispose();
                m_Fluxus = null;

                m_Transport.Dispose();
                m_Transport = null;
            }

            m_Disposed = true;
        }

        #region IDevice Members

        /// <summary>
        /// Only the sink is stored here. Every sink callback reads m_Sink into a local before using
        /// it, so Unbind can clear it at any time.
        /// </summary>
        void IDevice.Bind(IDeviceSink sink)
        {
            CheckDisposal();
            m_Sink = sink;
        }

        void IDevice.Unbind()
        {
            m_Sink = null;
        }

        /// <summary>
        /// On an Online success, reads the measure mode and then the program protection, so
        /// MeasureInfos and ProgramProtection are filled before the caller continues. The settings
        /// must implement IArmConnectionSettings; otherwise the cast throws.
        /// </summary>
        void IDevice.Connect(IDeviceData deviceData, IConnectionSettings connectionSettings,
                             Action<DeviceResult, EConnectionState> completed)
        {
            CheckDisposal();
            m_DeviceData = deviceData;
            m_ConnectionParameters = (IArmConnectionSettings)connectionSettings;

            m_Fluxus.Connect(connectionSettings,
                             (result, connectionState) =>
                             {
                                 // Along the success chain, completed receives m_ConnectionState,
                                 // which is set by the sink's ConnectionStateChanged rather than
                                 // by this callback's connectionState; on any other outcome the
                                 // callback's own state is passed on.
                                 if (result == ArmFluxusResult.Success && EConnectionState.Online == connectionState)
                                 {
                                     m_Fluxus.GetMeasureModeFromDevice(getMeasureModeResult =>
                                         {
                                             if (getMeasureModeResult == ArmFluxusResult.Success)
                                             {
                                                 m_Fluxus.GetProgramProtection(
                                                         getProgramProtectionResult =>
                                                         completed(TranslateResult(getProgramProtectionResult),
                                                                   m_ConnectionState));
                                             }
                                             else
                                             {
                                                 completed(TranslateResult(getMeasureModeResult), m_ConnectionState);
                                             }
                                         });
                                 }
                                 else
                                 {
                                     completed(TranslateResult(result), connectionState);
                                 }
                             });
        }

        /// <summary>
        /// Disposes the device after disconnecting, so this instance cannot be connected again, and
        /// later calls that check disposal throw ObjectDisposedException.
        /// </summary>
        void IDevice.Disconnect()
        {
            m_Fluxus.Disconnect();
            Dispose();
        }

        EConnectionState IDevice.ConnectionState
        {
            get { return m_ConnectionState; }
        }

        bool IDevice.IsReadCurrentSetupSupported
            { get { return true; } }

        /// <summary>
        /// Restores the reference IDs in the received setup, stores it, and stamps it with host
        /// time and connection type. The firmware version it caches is what WriteCurrentSetup later
        /// uses to convert the IDs back.
        /// </summary>
        void IDevice.ReadCurrentSetup(Action<DeviceResult> completed)
        {
            CheckDisposal();
            m_Fluxus.ReadCurrentSetup(
                    (r, d) =>
                    {
                        // With no data there is nothing to store, and the transmitter's result is
                        // passed through unchanged.
                        if (d == null)
                        {
                            completed(TranslateResult(r));
                            return;
                        }

                        byte[] restaurated;
                        try
                        {
                            restaurated = ArmFluxChecker.RestaurateRefIds(d);
                        }
                        catch (Exception ex)
                        {
                            s_Log.LogError(string.Format("Error while Restaurating Setup: {0}", ex));
                            completed(DeviceResult.Failure);
                            return;
                        }

                        var setupSet = m_DeviceData.SetCurrentSetup(restaurated);

                        if (setupSet)
                        {
                            m_DeviceData.CurrentSetup.UpdateHostTimeOnReception(DateTime.Now);
                            m_DeviceData.CurrentSetup.UpdateConnectionTypeOnReception(GetConnectionType());
                        }


                        // The firmware version is refreshed whenever a current setup exists, even
                        // if SetCurrentSetup rejected the new data and the previous setup is still
                        // in place.
                        if (m_DeviceData.CurrentSetup != null)
                        {
                            FirmwareVersion = m_DeviceData.CurrentSetup.Device.FirmwareVersion;
                        }

                        // A rejected setup is reported as Failure even when the transmitter
                        // returned Success.
                        if (!setupSet)
                        {
                            completed(DeviceResult.Failure);
                            return;
                        }

                        completed(TranslateResult(r));
                    });
        }

        bool IDevice.IsWriteCurrentSetupSupported
            { get { return true; } }

        /// <summary>
        /// Counterpart of ReadCurrentSetup: it stamps the connection type, converts reference IDs
        /// for the cached firmware version, writes the data, and then reads the program protection
        /// back.
        /// </summary>
        void IDevice.WriteCurrentSetup(Action<DeviceResult> completed)
        {
            CheckDisposal();
            // GetConnectionType throws IOException if the stored settings are neither USB nor TCP,
            // and m_ConnectionParameters is set only by Connect.
            m_DeviceData.CurrentSetup.UpdateConnectionTypeOnTransmission(GetConnectionType());
            var dataToSend = m_DeviceData.CurrentSetup.UpdateAndGetArmFlxData();

            if (FirmwareVersion != null)
            {
                try
                {
                    dataToSend = ArmFluxChecker.FixRefIds(FirmwareVersion, dataToSend);
                }
                catch (Exception ex)
                {
                    s_Log.LogError(string.Format("Error while Adjusting Setup: {0}", ex));
                    completed(DeviceResult.Failure);
                    return;
                }
            }

            // When configuration of a protected device is allowed, protection is first switched
            // off with the stored code, and the write is issued only from that call's completion.
            if (m_AllowDeviceConfigurationIfProtected && m_Fluxus.ProgramProtection.ProgramProtectionEnabled)
            {
                m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              sppresult =>
                                              {
                                                  // The protection is read back after the write, so
                                                  // ProgramProtection is current when the caller
                                                  // resumes. completed receives the write result if
                                                  // the write failed, otherwise the result of the
                                                  // read-back.
                                                  m_Fluxus.WriteCurrentSetup(dataToSend,
                                                                             r => m_Fluxus.GetProgramProtection(
                                                                                     getProgramProtectionResult =>
                                                                                     completed(
                                                                                             TranslateResult(
                                                                                                     r != ArmFluxusResult.Success
                                                                                                             ? r
                                                                                                             : getProgramProtectionResult))));
                                              });
                return;
            }

            // Unprotected path. As in the branch above, the program protection is read back after
            // the write, and the write's own result wins when it is not Success.
            m_Fluxus.WriteCurrentSetup(dataToSend,
                                       r => m_Fluxus.GetProgramProtection(
                                               getProgramProtectionResult =>
                                               completed(TranslateResult(r != ArmFluxusResult.Success
                                                                                 ? r
                                                                                 : getProgramProtectionResult))));
        }

        /// <summary>
        /// Time and logger-info calls bypass CheckDisposal and only translate the transmitter's
        /// result.
        /// </summary>
        public void SetDeviceTime(DateTime deviceTime, Action<DeviceResult> completed)
        {
            m_Fluxus.SetDeviceTime(deviceTime, result => completed(TranslateResult(result)));
        }

        public void GetDeviceTime(Action<DeviceResult, DateTime> completed)
        {
            m_Fluxus.GetDeviceTime((result, time) => completed(TranslateResult(result), time));
        }

        public void GetLoggerInfo(Action<DeviceResult, ILoggerInfos> completed)
        {
            m_Fluxus.GetLoggerInfo((result, infos) => completed(TranslateResult(result), infos));
        }

        bool IDevice.IsReadSnapsSupported
            { get { return true; } }

        /// <summary>
        /// Snap data is stored whenever it is present, whatever the result, and the result is then
        /// translated.
        /// </summary>
        void IDevice.ReadSnaps(Action<DeviceResult> completed)
        {
            CheckDisposal();
            m_Fluxus.ReadSnaps((r, d) =>
                               {
                                   if (d != null)
                                   {
                                       m_DeviceData.SetSignalSnaps(d);
                                   }

                                   completed(TranslateResult(r));
                               });
        }

        bool IDevice.IsReadLoggerSupported
            { get { return true; } }

        /// <summary>
        /// Maps the settings type to the connection type recorded in the setup. A settings object
        /// implementing both interfaces counts as USB because that test comes first.
        /// </summary>
        private EDeviceConnectionType GetConnectionType()
        {
            if (m_ConnectionParameters is IArmUsbSettings)
            {
                return EDeviceConnectionType.USB;
            }
            if (m_ConnectionParameters is IArmTcpSettings)
            {
                return EDeviceConnectionType.TCP;
            }
            throw new IOException("Unknown connection type!");
        }

        /// <summary>
        /// After storing the logger content, the embedded setup is run through RestaurateRefIds and
        /// stored again, the same way ReadCurrentSetup treats a setup, and the firmware version is
        /// cached for later writes.
        /// </summary>
        void IDevice.ReadLogger(Action<DeviceResult> completed)
        {
            CheckDisposal();
            m_Fluxus.ReadLogger((r, d) =>
                                {
                                    try
                                    {
                                        if (r == ArmFluxusResult.Success)
                                        {
                                            m_DeviceData.Set(d);

                                            // The firmware version is cached before the restore is
                                            // attempted, so it is updated even if RestaurateRefIds
                                            // throws.
                                            if (m_DeviceData.CurrentSetup != null)
                                            {
                                                FirmwareVersion = m_DeviceData.CurrentSetup.Device.FirmwareVersion;
                                                byte[] restaurated;
                                                try
                                                {
                                                    restaurated =
                                                            ArmFluxChecker.RestaurateRefIds(
                                                                    m_DeviceData.CurrentSetup.
                                                                            UpdateAndGetArmFlxData());
                                                }
                                                catch (Exception ex)
                                                {
                                                    s_Log.LogError(string.Format("Error while Restaurating Setup: {0}",
                                                                                 ex));
                                                    completed(DeviceResult.Failure);
                                                    return;
                                                }

                                                // Host time and connection type are stamped only if
                                                // the restored setup is accepted; a rejection here
                                                // still completes with the logger's translated
                                                // result.
                                                if (m_DeviceData.SetCurrentSetup(restaurated))
                                                {
                                                    m_DeviceData.CurrentSetup.UpdateConnectionTypeOnReception(
                                                            GetConnectionType());
                                                    m_DeviceData.CurrentSetup.UpdateHostTimeOnReception(DateTime.Now);
                                                }
                                            }
                                        }

                                        completed(TranslateResult(r));
                                    }
                                    catch (Exception ex)
                                    {
                                        s_Log.LogError("Error while updating device data with read logger content" +
                                                       Environment.NewLine + ex);
                                        completed(DeviceResult.Failure);
                                    }
                                });
        }

        bool IDevice.IsCancelSupported
            { get { return true; } }

        void IDevice.Cancel()
        {
            CheckDisposal();
            m_Fluxus.Cancel();
        }

        /// <summary>
        /// The data set is created before monitoring starts so that the first ReportMeasureData
        /// call already has a target. The scan rate comes from the settings stored by Connect.
        /// </summary>
        void IDevice.StartMonitoring(Action<DeviceResult, MonitoringMode> completed)
        {
            CheckDisposal();
            m_DataSet = m_DeviceData.AddDataSet(true);

            var interval = m_ConnectionParameters.ScanRateMilliseconds;

            m_Statistics = new MonitoringStatistics();

            m_Fluxus.StartMonitoring(interval, (r, m) => completed(TranslateResult(r), m));
        }

        /// <summary>
        /// Only the statistics are cleared; m_DataSet keeps the data recorded so far.
        /// </summary>
        void IDevice.StopMonitoring()
        {
            CheckDisposal();
            m_Fluxus.StopMonitoring();
            m_Statistics = null;
        }

        MonitoringMode IDevice.MonitoringMode
        {
            get { return m_MonitoringMode; }
        }

        IMonitoringStatistics IDevice.MonitoringStatistics
        {
            get { return m_Statistics; }
        }

        bool IDevice.IsMeasureControlSupported
            { get { return true; } }

        /// <summary>
        /// If the start succeeds, the measure mode is read back and its result is reported with
        /// false. The second argument is true only when the device answers UnsupportedState while
        /// it is already in single-measurement mode.
        /// </summary>
        void IDevice.StartMeasure(StartMeasurementCompletedDelegate completed)
        {
            CheckDisposal();
            ExecuteProtectedCommand(m_Fluxus.MeasureStart, startMeasureResult =>
                {
                    switch (startMeasureResult)
                    {
                        case ArmFluxusResult.Success:
                            m_Fluxus.GetMeasureModeFromDevice(
                                    getMeasureModeResult =>
                                    completed(TranslateResult(getMeasureModeResult), false));
                            break;
                        // UnsupportedState is turned into success when a fresh read shows
                        // MeasureMode.SingleMeasurement; otherwise the original UnsupportedState
                        // is reported.
                        case ArmFluxusResult.UnsupportedState:
                            m_Fluxus.GetMeasureModeFromDevice(getMeasureModeResult =>
                                {
                                    if (getMeasureModeResult == ArmFluxusResult.Success &&
                                        MeasureMode.SingleMeasurement == m_Fluxus.MeasureInfos.MeasureMode)
                                    {
                                        completed(TranslateResult(getMeasureModeResult), true);
                                    }
                                    else
                                    {
                                        completed(TranslateResult(startMeasureResult), false);
                                    }
                                });
                            break;
                        default:
                            completed(TranslateResult(startMeasureResult), false);
                            break;
                    }
                });
        }

        /// <summary>
        /// A successful stop is followed by a measure-mode read, so MeasureInfos reflects the
        /// stopped state, and that read's result is what the caller receives.
        /// </summary>
        void IDevice.StopMeasure(Action<DeviceResult> completed)
        {
            CheckDisposal();
            CommandDelegate stopCommand = m_Fluxus.MeasureStop;
            ExecuteProtectedCommand(stopCommand, r =>
                {
                    if (ArmFluxusResult.Success == r)
                    {
                        m_Fluxus.GetMeasureModeFromDevice(
                                getMeasureModeResult => completed(TranslateResult(getMeasureModeResult)));
                    }
                    else
                    {
                        completed(TranslateResult(r));
                    }
                });
        }

        IMeasureInfos IDevice.MeasureInfos
        {
            get { return m_Fluxus.MeasureInfos; }
        }

        IProgramProtection IDevice.ProgramProtection
        {
            get { return m_Fluxus.ProgramProtection; }
        }

        /// <summary>
        /// When true, protected commands and setup writes temporarily switch program protection off
        /// using the stored code.
        /// </summary>
        bool IDevice.AllowDeviceConfigurationIfProtected
        {
            get { return m_AllowDeviceConfigurationIfProtected; }
            set { m_AllowDeviceConfigurationIfProtected = value; }
        }

        /// <summary>
        /// Defaults to false, so commands on a protected device go straight to the transmitter and
        /// its result is passed on.
        /// </summary>
        private bool m_AllowDeviceConfigurationIfProtected = false;
        private IArmConnectionSettings m_ConnectionParameters;
        /// <summary>
        /// Changed only by the sink's ConnectionStateChanged, which also forwards each change to
        /// m_Sink.
        /// </summary>
        private EConnectionState m_ConnectionState;

        IEnumerable<DeviceCommand> IDevice.SupportedCommands
        {
            get { return s_SupportedCommands; }
        }

        /// <summary>
        /// Dispatches each supported command to the transmitter and translates the result. Most
        /// commands go through ExecuteProtectedCommand, and every branch ends by calling
        /// commandCompleted once, either directly or from a callback.
        /// </summary>
        void IDevice.SendCommand(DeviceCommand command, CommandParameters commandParameters,
                                 Action<DeviceResult> commandCompleted)
        {
            CheckDisposal();

            switch (command)
            {
                case DeviceCommand.DeleteAll:
                    ExecuteProtectedCommand(m_Fluxus.DeleteAll, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.DeleteDataSets:
                    ExecuteProtectedCommand(m_Fluxus.DeleteDataSets, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.DeleteSnaps:
                    ExecuteProtectedCommand(m_Fluxus.DeleteSnaps, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.MakeSnap:
                    ExecuteProtectedCommand(m_Fluxus.MakeSnap, commandParameters.Argument0,
                                            r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.ChangeFastFood:
                    // Holds the requested fast-food change, followed by a measure-mode read when
                    // it succeeds, so it can run either right away or after an active channel has
                    // been switched off.
                    Action changeAction = () =>
                        ExecuteProtectedCommand(m_Fluxus.ChangeFastFood, commandParameters.Argument0,
                                                commandParameters.Argument1,
                                                r =>
                                                {
                                                    if (ArmFluxusResult.Success == r)
                                                    {
                                                        m_Fluxus.GetMeasureModeFromDevice(
                                                                mr => commandCompleted(TranslateResult(mr)));
                                                    }
                                                    else
                                                    {
                                                        commandCompleted(TranslateResult(r));
                                                    }
                                                });

                    // Throws InvalidOperationException if an active channel has an ID outside A–D,
                    // Y and Z.
                    var activeFfChannel = GetActiveFastFoodChannel();
                    // When the request's second argument is Off and some channel has fast food
                    // active, that channel is switched off first, and the requested change runs
                    // only if this succeeds. Example: if channel B is active and the request is
                    // (ChannelA, Off), B is switched off first, then (ChannelA, Off) is sent.
                    if (activeFfChannel != null && EFluxusArgument.Off == commandParameters.Argument1)
                    {
                            ExecuteProtectedCommand(m_Fluxus.ChangeFastFood, activeFfChannel.Value,
                                        EFluxusArgument.Off,
                                        r =>
                                        {
                                            if (ArmFluxusResult.Success == r)
                                            {
                                                changeAction();                                   
                                            }
                                            else
                                            {
                                                commandCompleted(TranslateResult(r));
                                            }
                                        });
                    }
                    else
                    {
                        changeAction();                   
                    }
        
                    break;

                case DeviceCommand.StartTotalizer:
                    // Start and stop share one transmitter call and differ only in the second
                    // argument, Start_1 or Stop_2.
                    ExecuteProtectedCommand(m_Fluxus.StartStopTotalizer, commandParameters.Argument0,
                                            EFluxusArgument.Start_1, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.StopTotalizer:
                    ExecuteProtectedCommand(m_Fluxus.StartStopTotalizer, commandParameters.Argument0,
                                            EFluxusArgument.Stop_2, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.ResetTotalizer:
                    ExecuteProtectedCommand(m_Fluxus.ResetTotalizer, commandParameters.Argument0,
                                            commandParameters.Argument1, r => commandCompleted(TranslateResult(r)));
                    break;

                case DeviceCommand.RestartDevice:

                    // Written by the restart callback and read by the re-protect callback, so the
                    // device is disconnected only if the restart result is already known to be
                    // Success when re-protection completes.
                    var commandResult = ArmFluxusResult.Failure;
                    if (m_AllowDeviceConfigurationIfProtected && m_Fluxus.ProgramProtection.ProgramProtectionEnabled)
                    {
                        // The unlock, the restart and the re-lock are issued one after another
                        // here, without waiting on each other's completion.
                        m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                                      m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                                      r =>
                                                      {
                                                          return; //ignore result as we restart the device anyway
                                                      });

                        m_Fluxus.RestartDevice(resetDeviceResult =>
                        {
                            commandResult = resetDeviceResult;
                            commandCompleted(TranslateResult(resetDeviceResult));
                        });

                        m_Fluxus.SetProgramProtection(EFluxusArgument.On,
                                                      m_Fluxus.ProgramProtection.ProgramProtectionCodeString, setProgramProtectionResult =>
                                                          {
                                                              if (commandResult == ArmFluxusResult.Success)
                                                              {
                                                                  m_Fluxus.Disconnect();
                                                              }
                                                          });

                    }
                    else
                    {
                        // Without the protection bypass, the caller is notified first, and then
                        // the link is closed after a successful restart.
                        m_Fluxus.RestartDevice(r =>
                        {
                            commandCompleted(TranslateResult(r));
                            if (r == ArmFluxusResult.Success)
                            {
                                m_Fluxus.Disconnect();
                            }
                        });
                    }

                    break;

                // Argument0 is the requested state, Argument2 the current code used to unlock, and
                // Argument3 the code used to lock. Enabled with a request of On unlocks with
                // Argument2 and then locks with Argument3, which changes the code. Disabled with a
                // request of On only locks. Enabled with a request of Off only unlocks. Any other
                // combination succeeds without calling the device.
                case DeviceCommand.ChangeProgramProtection:
                    if (m_Fluxus.ProgramProtection.ProgramProtectionEnabled &&
                        EFluxusArgument.On == commandParameters.Argument0)
                    {
                        m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                                      commandParameters.Argument2,
                                                      sr =>
                                                      {
                                                          if (sr == ArmFluxusResult.Success)
                                                          {
                                                              m_Fluxus.SetProgramProtection(
                                                                      EFluxusArgument.On,
                                                                      commandParameters.Argument3,
                                                                      pr =>
                                                                      {
                                                                          if (pr == ArmFluxusResult.Success)
                                                                          {
                                                                              // The protection is read back so that
                                                                              // ProgramProtection reflects the new state before
                                                                              // the caller resumes.
                                                                              m_Fluxus.GetProgramProtection(
                                                                                      nr =>
                                                                                      commandCompleted(
                                                                                              TranslateResult(nr)));
                                                                          }
                                                                          else
                                                                          {
                                                                              commandCompleted(TranslateResult(pr));
                                                                          }
                                                                      });
                                                          }
                                                          else
                                                          {
                                                              commandCompleted(TranslateResult(sr));
                                                          }
                                                      });
                    }
                    else if (!m_Fluxus.ProgramProtection.ProgramProtectionEnabled &&
                             EFluxusArgument.On == commandParameters.Argument0)
                    {
                        m_Fluxus.SetProgramProtection(EFluxusArgument.On,
                                                      commandParameters.Argument3,
                                                      sr =>
                                                      {
                                                          if (sr == ArmFluxusResult.Success)
                                                          {
                                                              m_Fluxus.GetProgramProtection(
                                                                      pr =>
                                                                      commandCompleted(TranslateResult(pr)));
                                                          }
                                                          else
                                                          {
                                                              commandCompleted(TranslateResult(sr));
                                                          }
                                                      });
                    }
                    else if (m_Fluxus.ProgramProtection.ProgramProtectionEnabled &&
                             EFluxusArgument.Off == commandParameters.Argument0)
                    {
                        m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                                      commandParameters.Argument2,
                                                      sr =>
                                                      {
                                                          if (sr == ArmFluxusResult.Success)
                                                          {
                                                              m_Fluxus.GetProgramProtection(
                                                                      pr =>
                                                                      commandCompleted(TranslateResult(pr)));
                                                          }
                                                          else
                                                          {
                                                              commandCompleted(TranslateResult(sr));
                                                          }
                                                      });
                    }
                    else
                    {
                        // Reached when protection is already off and Off is requested, or when
                        // Argument0 is neither On nor Off; the device is not contacted.
                        commandCompleted(DeviceResult.Success);
                    }
                    break;

                default:
                    // Any command without a case here, including DeviceTimeOperations, completes
                    // with Failure.
                    commandCompleted(DeviceResult.Failure);
                    break;
            }
        }

        /// <summary>
        /// Returns the argument for the first channel in ChannelInfo whose fast food is active, or
        /// null if there is none. An unknown channel ID throws.
        /// </summary>
        private EFluxusArgument? GetActiveFastFoodChannel()
        {
            var activeFfChannel = m_Fluxus.MeasureInfos.ChannelInfo.Where(measureChannelInfo => measureChannelInfo.IsFastFoodActivated);
            foreach (var ffChannel in activeFfChannel)
            {
                switch (ffChannel.ChannelID)
                {
                        case "A":
                            {
                                     return EFluxusArgument.ChannelA;
                            }
                        case "B":
                            {
                                return EFluxusArgument.ChannelB;
                            }
                        case "C":
                            {
                                return EFluxusArgument.ChannelC;
                            }
                        case "D":
                            {
                                return EFluxusArgument.ChannelD;
                            }
                        case "Y":
                            {
                                return EFluxusArgument.ChannelY;
                            }
                        case "Z":
                            {
                                return EFluxusArgument.ChannelZ;
                            }
                        default:
                            {
                                throw new InvalidOperationException("Unexpected MeasurementChannel in MeasureChannelInfos");
                            }
                    }
            }       
            return null;
   
        }

        #endregion

        #region IArmFluxusSink Members

        /// <summary>
        /// Duplicate states are ignored before the sender is checked, and the new state is stored
        /// even when no sink is bound, so IDevice.ConnectionState stays current.
        /// </summary>
        void IArmFluxusSink.ConnectionStateChanged(IArmFluxus sender, EConnectionState state)
        {
            if (m_ConnectionState == state)
            {
                return;
            }

            if (m_Fluxus != sender)
            {
                return;
            }

            m_ConnectionState = state;

            var sink = m_Sink;
            if (sink == null)
            {
                return;
            }

            sink.ConnectionStateChanged(this, state);
        }

        void IArmFluxusSink.NotifyProgress(IArmFluxus sender, ProgressKind kind, int perMille)
        {
            // Progress from a transmitter other than the bound one is dropped, as in the other
            // sink callbacks.
            if (m_Fluxus != sender)
            {
                //ignore answer of other devices
                return;
            }

            var sink = m_Sink;
            if (sink == null)
            {
                return;
            }

            sink.ReportProgress(this, kind, perMille);
        }

        /// <summary>
        /// Splits the payload into LF-terminated text lines and adds them as one point with the
        /// given timestamp to the monitoring data set. This requires StartMonitoring to have
        /// created m_DataSet.
        /// </summary>
        void IArmFluxusSink.ReportMeasureData(IArmFluxus sender, DateTime timestamp, byte[] data)
        {
            if (m_Fluxus != sender)
            {
                return;
            }

            var device = m_DeviceData;
            if (device == null)
            {
                return;
            }

            List<string> result = new List<string>();
            int offset = 0;

            // Each ReadLine call moves offset past one terminator. Example: the bytes of
            // "12\n3.4\n" give ["12", "3.4"], and "a\n\n" gives ["a", ""].
            while (offset < data.Length)
            {
                string line = string.Empty;
                ReadLine(data, ref offset, out line);
                result.Add(line);
            }

            // In Starting mode the lines also define the series, and then the same lines are added as
            // a point.
            if (m_MonitoringMode == MonitoringMode.Starting)
            {
                m_DataSet.AddSeries(result);
                m_DataSet.SetPrimarySeriesBasedOnPrimaryMeasResult();
                m_DataSet.SignalChannelsOrSeriesChanged();
            }

            m_DataSet.AddPoint(timestamp, result);

            // Statistics exist only between StartMonitoring and StopMonitoring, so points that
            // arrive outside that span are not counted.
            if (m_Statistics != null)
            {
                m_Statistics.AddReadDataPoints(1);
            }
        }

        /// <summary>
        /// Both the stored mode and the notification are skipped when no sink is bound, so
        /// m_MonitoringMode changes only while a sink is attached.
        /// </summary>
        void IArmFluxusSink.SetMonitoringState(MonitoringMode mode)
        {
            var sink = m_Sink;
            if (sink == null)
            {
                return;
            }

            m_MonitoringMode = mode;
            sink.MonitoringChanged(this, m_MonitoringMode, MonitoringChangedReason.Intended);
        }

        #endregion

        /// <summary>
        /// When the bypass applies, the unlock, the command and the re-lock are issued in sequence
        /// without waiting on each other, and the unlock and re-lock results are discarded; only
        /// the command's result reaches commandCompleted. Otherwise the command runs directly.
        /// </summary>
        private void ExecuteProtectedCommand(CommandDelegate command, Action<ArmFluxusResult> commandCompleted)
        {
            if (m_AllowDeviceConfigurationIfProtected && m_Fluxus.ProgramProtection.ProgramProtectionEnabled)
            {
                m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });

                command(result => commandCompleted(result));

                m_Fluxus.SetProgramProtection(EFluxusArgument.On,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });
                return;
            }
            command(result => commandCompleted(result));
        }

        /// <summary>
        /// Same sequence as the parameterless overload, with one argument passed to the command.
        /// </summary>
        private void ExecuteProtectedCommand(CommandWithOneArgumentDelegate command, EFluxusArgument argument0,
                                             Action<ArmFluxusResult> commandCompleted)
        {
            if (m_AllowDeviceConfigurationIfProtected && m_Fluxus.ProgramProtection.ProgramProtectionEnabled)
            {
                m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });

                command(argument0, result => commandCompleted(result));

                m_Fluxus.SetProgramProtection(EFluxusArgument.On,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });
                return;
            }
            command(argument0, result => commandCompleted(result));
        }

        /// <summary>
        /// Same sequence as the parameterless overload, with two arguments passed to the command.
        /// </summary>
        private void ExecuteProtectedCommand(CommandWithTwoArgumentsDelegate command, EFluxusArgument argument0,
                                             EFluxusArgument argument1,
                                             Action<ArmFluxusResult> commandCompleted)
        {
            if (m_AllowDeviceConfigurationIfProtected && m_Fluxus.ProgramProtection.ProgramProtectionEnabled)
            {
                m_Fluxus.SetProgramProtection(EFluxusArgument.Off,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });

                command(argument0, argument1, result => commandCompleted(result));

                m_Fluxus.SetProgramProtection(EFluxusArgument.On,
                                              m_Fluxus.ProgramProtection.ProgramProtectionCodeString,
                                              r =>
                                              {
                                                  return; //ignore result as we ignore the program protection setting anyway
                                              });
                return;
            }
            command(argument0, argument1, result => commandCompleted(result));
        }

        /// <summary>
        /// Reads bytes from offset up to the next LF, moving offset past that terminator, and
        /// converts each byte to the char with the same code. If no terminator remains, offset ends
        /// at data.Length, the collected text is discarded and line stays empty; "ab" with no LF
        /// yields "".
        /// </summary>
        private static void ReadLine(byte[] data, ref int offset, out string line)
        {
            StringBuilder resultString = new StringBuilder();
            line = string.Empty;

            for (int i = offset; i < data.Length; i++)
            {
                byte actualbyte = data[i];
                // offset moves together with i, so after a terminator at index 2 it stands at 3,
                // the start of the next line.
                offset++;

                if (LineTerminator == actualbyte)
                {
                    line = resultString.ToString();
                    return;
                }

                char actualchar = Convert.ToChar(data[i]);
                resultString.Append(actualchar);
            }
        }

        /// <summary>
        /// Guards the IDevice entry points after Dispose or Disconnect.
        /// </summary>
        private void CheckDisposal()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException("ArmFluxusDevice");
            }
        }

        /// <summary>
        /// Maps the five matching ArmFluxusResult values to the DeviceResult of the same name; any
        /// other value becomes Failure.
        /// </summary>
        private static DeviceResult TranslateResult(ArmFluxusResult result)
        {
            switch (result)
            {
                case ArmFluxusResult.Success:
                    return DeviceResult.Success;

                case ArmFluxusResult.Canceled:
                    return DeviceResult.Canceled;

                case ArmFluxusResult.Timeout:
                    return DeviceResult.Timeout;

                case ArmFluxusResult.DeviceLocked:
                    return DeviceResult.DeviceLocked;

                case ArmFluxusResult.UnsupportedState:
                    return DeviceResult.UnsupportedState;

                default:
                    return DeviceResult.Failure;
            }
        }

        /// <summary>
        /// Runs on a timer thread every PingFrequency milliseconds and alternates the two
        /// refreshes, so each kind of refresh is requested every other tick.
        /// </summary>
        private void HandleRefreshTimer(object state)
        {
            switch (m_RefreshCommandToggleByte)
            {
                case 0:              
                    m_Fluxus.RefreshMeasureMode();
                    m_RefreshCommandToggleByte = 1;
                    break;

                case 1: 
                    m_Fluxus.RefreshProgramProtection();
                    m_RefreshCommandToggleByte = 0;
                    break;
            }
        }
    }
}
