/*
 * Implements the device contract for Modbus by handing the transport work to a ModbusConnection
 * built over either a serial port or a TCP adapter. A caller must Bind a sink first, then Connect,
 * and only then StartMonitoring, which builds a fresh data set and starts polling on the stored
 * connection. The connection reports back through ModbusStateNotification, which updates
 * ConnectionState and MonitoringMode and forwards each change to the bound sink. At most one
 * connection is held at a time in m_Connection, swapped atomically. One statistics object is
 * shared by every connection this device creates.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using LordeNo.DataProvider.Contracts;
using LordeNo.Definitions;
using GardeVik.Tools.TraceLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace LordeNo.DataProvider.Modbus
{
   public class ModbusDevice : IDevice
   {
      /// <summary>
      /// The flag is stored and passed unchanged to every ModbusConnection that Connect creates.
      /// Both states start as Offline and Stopped, without notifying any sink, because none is
      /// bound yet.
      /// </summary>
      public ModbusDevice(bool isFluxusX2)
      {
         ConnectionState = EConnectionState.Offline;
         MonitoringMode = MonitoringMode.Stopped;

         m_DispatcherObject = Dispatcher.CurrentDispatcher;
         // Created once per device and handed to each new connection, so its counters carry over
         // from one connection to the next unless something calls Reset.
         m_Statistics = new ModbusStatistics();

         m_IsFluxusX2 = isFluxusX2;
      }

      #region member variables

      private static readonly Source s_Log = new Source("DataProvider.Modbus.ModbusDevice");

      /// <summary>
      /// Set by Bind and cleared by Unbind. While it is null, Connect and StartMonitoring throw,
      /// and the state setters update their properties without notifying anyone.
      /// </summary>
      private IDeviceSink m_Sink;
      /// <summary>
      /// Stored by Connect and read later by StartMonitoring, which adds each new data set to it.
      /// </summary>
      private IDeviceData m_DeviceData;

      /// <summary>
      /// Holds the single live connection or null. Connect fills it only when it is empty, and the
      /// connection's first callback clears it only while it still holds that same instance.
      /// </summary>
      private ModbusConnection m_Connection;
      /// <summary>
      /// Always an IModbusComSettings or an IModbusTcpSettings, because Connect rejects anything
      /// else; StartMonitoring relies on this when it casts in its else branch.
      /// </summary>
      private IConnectionSettings m_ConnectionParams;

      private readonly ModbusStatistics m_Statistics;

      private readonly Dispatcher m_DispatcherObject;

      private bool m_IsFluxusX2;

      #endregion member variables

      #region Commands

      /// <summary>
      /// Implementation of the <see cref="IDevice.Bind"/> member function.
      /// </summary>
      public void Bind(IDeviceSink sink)
      {
         // A second Bind throws until Unbind has cleared the sink, so a device is never bound to
         // two sinks at once.
         if (null != m_Sink)
         {
            throw new IOException("Already bound");
         }

         if (null == sink)
         {
            throw new ArgumentNullException("sink");
         }

         // The properties are assigned directly rather than through the setters, so the new sink
         // gets no state-change callbacks during binding.
         ConnectionState = EConnectionState.Offline;
         MonitoringMode = MonitoringMode.Stopped;
         m_Sink = sink;
      }

      /// <summary>
      /// Implementation of the <see cref="IDevice.Unbind"/> member function.
      /// </summary>
      public void Unbind()
      {
         // The field is copied to a local first, so a callback that clears m_Connection between
         // the null test and Dispose cannot cause a null dereference.
         ModbusConnection hook = m_Connection;
         if (null != hook)
         {
            s_Log.LogWarning("Unbind - notifying connection");
            hook.Dispose();
         }
         m_Sink = null;
      }


      #region Connection

      /// <summary>
      /// Implementation of the <see cref="IDevice.Connect"/> member function.
      /// </summary>
      public void Connect(IDeviceData deviceData, IConnectionSettings connectionSettings, Action<DeviceResult, EConnectionState> completed)
      {
         if (null == m_Sink)
         {
            throw new IOException("not bound");
         }
         // This type test runs before any null checks, so a null connectionSettings fails here
         // with ArgumentException rather than ArgumentNullException.
         if (!((connectionSettings is IModbusComSettings) || (connectionSettings is IModbusTcpSettings)))
         {
            throw new ArgumentException("connectionParameters");
         }
         if (null == deviceData)
         {
            throw new ArgumentNullException("deviceData");
         }

         if (null == completed)
         {
            throw new ArgumentNullException("completed");
         }

         // A device that is Connecting or Online reports Failure through the callback, together
         // with its current state, instead of throwing.
         if (EConnectionState.Offline != ConnectionState)
         {
            s_Log.LogWarning("Connect - not offline " + ConnectionState);
            completed.Invoke(DeviceResult.Failure, ConnectionState);
            return;
         }

         // These are stored before the attempt and are kept even if the attempt fails.
         m_DeviceData = deviceData;
         m_ConnectionParams = connectionSettings;

         ModbusConnection connection = null;
         try
         {
            int slaveId;
            IFluxusModbusTimingConfig timing;
            if (m_ConnectionParams is IModbusComSettings)
            {
               IModbusComSettings modbusSettings = (IModbusComSettings)m_ConnectionParams;

               timing = modbusSettings.ModbusTiming;

               IFluxusComConfig config = modbusSettings.ComConfig;
               slaveId = modbusSettings.SlaveID;
               s_Log.LogInformation(string.Format("Connect (Port={0} Baudrate={1} Parity={2} DataBits={3} StopBits={4} SlaveID={5})",
                  config.Port, config.Baudrate, config.Parity, 8, config.StopBits, slaveId));

               // The data bits are fixed at 8 whatever the configuration holds; the log line above
               // prints the same constant.
               SerialPort port = new SerialPort(config.Port, config.Baudrate, config.Parity, 8, config.StopBits);
               // The byte cast keeps only the low eight bits in the default unchecked context, so
               // a SlaveID of 257 becomes 1.
               connection = new ModbusConnection(port, (byte)slaveId, m_IsFluxusX2, m_Statistics, ModbusStateNotification);
            }
            else
            {
               IModbusTcpSettings modbusSettings = (IModbusTcpSettings)m_ConnectionParams;

               timing = modbusSettings.ModbusTiming;

               IFluxusTcpConfig config = modbusSettings.TcpConfig;
               slaveId = modbusSettings.SlaveID;
               s_Log.LogInformation(string.Format("Connect (Device='{0}' Port={1} SlaveID={2})",
                  config.Host, config.Port, slaveId));

               TcpClientAdapterAutoConnect tcpAdapter = new TcpClientAdapterAutoConnect(config.Host, config.Port);
               connection = new ModbusConnection(tcpAdapter, (byte)slaveId, m_IsFluxusX2, m_Statistics, ModbusStateNotification);
            }

            // Timing values are passed to the connection only when the flag is set; otherwise the
            // connection gets no timing call at all.
            if (timing.UseCustomTimingSettings)
            {
               connection.UseCustomTimingSettings(timing.ReadTimeoutMilliseconds, timing.RetryCount,
                  timing.WaitToRetryMilliseconds);
            }

            // Publishes the prepared connection only if no other Connect has stored one since the
            // offline check above. If the field was already taken, this call reports Failure with
            // the current state.
            if (null != Interlocked.CompareExchange(ref m_Connection, connection, null))
            {
               s_Log.LogWarning("Connect - Failed. Another connection was started during preparation.");
               completed.Invoke(DeviceResult.Failure, ConnectionState);
               return;
            }

            // Connecting is reported to the sink before connection.Connect runs, so any callback
            // from the connection arrives after it.
            SetConnectionState(EConnectionState.Connecting);
            // The first callback compares the field against this captured instance, so it cannot
            // clear a newer connection stored by a later Connect. The second callback sets Online,
            // then reports Success.
            connection.Connect(() =>
            {
               Interlocked.CompareExchange(ref m_Connection, null, connection);
            }, () =>
            {
               SetConnectionState(EConnectionState.Online);
               completed.Invoke(DeviceResult.Success, ConnectionState);
            });
         }
         catch (Exception e)
         {
            // Any exception during preparation or Connect ends up here: the connection built so
            // far is disposed, both states are reset with sink notification, and Failure is
            // reported with Offline.
            s_Log.LogWarning("Connect - Failed with " + e);
            if (null != connection)
            {
               connection.Dispose();
               connection = null;
            }

            SetMonitoringMode(MonitoringMode.Stopped);
            SetConnectionState(EConnectionState.Offline);
            completed.Invoke(DeviceResult.Failure, ConnectionState);
         }
      }

      /// <summary>
      /// Implementation of the <see cref="IDevice.Disconnect"/> member function.
      /// </summary>
      public void Disconnect()
      {
         // Offline is set and sent to the sink whether or not a connection existed. The field
         // itself is not cleared here; that is left to the connection's first callback from
         // Connect.
         ModbusConnection hook = m_Connection;

         if (null != hook)
         {
            s_Log.LogInformation("Disconnect closes connection...");
            hook.Dispose();
            s_Log.LogInformation("Disconnect closed connection...");
         }
         else
         {
            s_Log.LogInformation("Disconnect has nothing to do, already disconnected");
         }

         SetConnectionState(EConnectionState.Offline);
      }

      /// <summary>
      /// Unlike SetMonitoringMode, this notifies the sink even when the state does not change, so a
      /// repeated Offline is reported again.
      /// </summary>
      private void SetConnectionState(EConnectionState newState)
      {
         ConnectionState = newState;
         if (null != m_Sink)
         {
            m_Sink.ConnectionStateChanged(this, newState);
         }
      }


      #endregion Connection

      #region Monitoring

      /// <summary>
      /// <see cref="IDevice.StartMonitoring"/>
      /// </summary>
      public void StartMonitoring(Action<DeviceResult, MonitoringMode> completed)
      {
         if (null == m_Sink)
         {
            throw new IOException("not bound");
         }
         if (null == completed)
         {
            throw new ArgumentNullException("completed");
         }

         // A snapshot of the field, so the checks and the StartMonitoring call below all act on
         // the same connection even if the field changes meanwhile.
         ModbusConnection connection = m_Connection;
         if (null == connection)
         {
            s_Log.LogWarning("StartMonitoring failed, connect first");
            completed.Invoke(DeviceResult.Failure, MonitoringMode);
            return;
         }

         int scanrate;
         IFluxusModbusColumnsConfig columns;
         // The scan rate and columns come from the settings stored by the last Connect.
         if (m_ConnectionParams is IModbusComSettings)
         {
            IModbusComSettings modbusSettings = (IModbusComSettings)m_ConnectionParams;

            columns = modbusSettings.ModbusColumns;
            scanrate = modbusSettings.ScanRateMilliseconds;
         }
         else
         {
            IModbusTcpSettings modbusSettings = (IModbusTcpSettings)m_ConnectionParams;

            columns = modbusSettings.ModbusColumns;
            scanrate = modbusSettings.ScanRateMilliseconds;
         }

         // See CheckFluxusVersion - Timeing Problems in Fluxus with scanrates < 50 (DynaLoRes)
         // scan rates faster than 0.1 seconds are not possible for many reasons.
         // Just one limitation is to use of the DynaLoRes mode (e.g. scan rate = .02 seconds).
         // The other mode can only fill the data in the PC at .1 seconds (for up to 3 channels). 
         // In this range the reading of the Data via serial port takes over 700 ms / cycle,
         // depending on the number of channels. Therefore we do not recommend to log data 
         // at faster rates than .1 seconds.
         // Please use native Fluxus or ASCII protocol for faster logging of more channels.
         if (scanrate < 50)
         {
            s_Log.LogWarning("StartMonitoring - Invalid scan rate (must be bigger or equal to 0.05 seconds) .");
            completed.Invoke(DeviceResult.Failure, MonitoringMode);
            return;
         }

         // A null columns object is rejected, but a non-null object whose ModbusColumns is null
         // passes both checks; CreateChannelsAndColumns then reads every channel Modbus knows.
         if (null == columns)
         {
            s_Log.LogWarning("StartMonitoring - Invalid column configuration (null).");
            completed.Invoke(DeviceResult.Failure, MonitoringMode);
            return;
         }

         // An explicit list must name at least one column. An empty list fails here, which keeps
         // it apart from the read-everything case.
         if (null != columns.ModbusColumns && !columns.ModbusColumns.Any())
         {
            s_Log.LogWarning("StartMonitoring - Invalid column configuration (not null but empty).");
            completed.Invoke(DeviceResult.Failure, MonitoringMode);
            return;
         }

         try
         {
            // Each StartMonitoring call adds a new data set rather than reusing the previous one.
            IDataSet newDataSet = m_DeviceData.AddDataSet(true);
            CreateChannelsAndColumns(newDataSet, columns);
            // The storage rate is stored in seconds. Dividing by 1000.0 avoids integer division,
            // so 250 ms becomes 0.25; with 1000 it would truncate to 0.
            newDataSet.Setup.GlobalSetups.LoggerSetup.StorageRate.Value = scanrate/1000.0;

            // when in stopped state set to "Starting", otherwise do nothing.
            // When currently running set state to "running" when task has
            // completed.
            if (MonitoringMode.Stopped == MonitoringMode)
            {
               SetMonitoringMode(MonitoringMode.Starting);
            }

            // Success is reported only from the connection's completion callback, after the mode
            // is set to Running. Exceptions thrown before the call return report Failure with the
            // current mode.
            connection.StartMonitoring(newDataSet, scanrate, () =>
            {
               SetMonitoringMode(MonitoringMode.Running);
               completed.Invoke(DeviceResult.Success, MonitoringMode);
            });
         }
         catch (Exception e)
         {
            s_Log.LogWarning("StartMonitoring - Failed with " + e);
            completed.Invoke(DeviceResult.Failure, MonitoringMode);
         }
      }

      /// <summary>
      /// implementation of <see cref="IDevice.StopMonitoring"/>
      /// </summary>
      public void StopMonitoring()
      {
         // The field is read twice here, not copied to a local as in Disconnect.
         if (null != m_Connection)
         {
            // will set the monitoring mode to "Stopped" as soon as
            // the monitring thread is dead.
            m_Connection.StopMonitoring();
         }

         // Blocks the calling thread, polling every 100 ms, until ModbusStateNotification sets
         // Stopped. If the mode is already Stopped, it returns at once.
         while (MonitoringMode != MonitoringMode.Stopped)
         {
            Thread.Sleep(100);
         }
      }

      /// <summary>
      /// Repeating the current mode is ignored, so the sink sees each mode change only once,
      /// whatever the reason passed.
      /// </summary>
      private void SetMonitoringMode(MonitoringMode newMode, MonitoringChangedReason reason)
      {
         if (MonitoringMode == newMode)
         {
            return;
         }
         MonitoringMode = newMode;
         if (null != m_Sink)
         {
            m_Sink.MonitoringChanged(this, newMode, reason);
         }
      }

      /// <summary>
      /// Used for changes this class makes itself, so the reason given is always Intended.
      /// </summary>
      private void SetMonitoringMode(MonitoringMode newMode)
      {
         SetMonitoringMode(newMode, MonitoringChangedReason.Intended);
      }

      /// <summary>
      /// Callback from the connection that maps its states to device states. MonitoringStarting
      /// maps to Starting, and every stop reason maps to Stopped, carrying the cause where one is
      /// known.
      /// </summary>
      private void ModbusStateNotification(EModusState state)
      {
         // Connected and Disconnected go through SetConnectionState, which notifies even when
         // nothing changed. Any state not listed here falls through with no effect.
         switch (state)
         {
            case EModusState.Connected:
               {
                  SetConnectionState(EConnectionState.Online);
                  break;
               }
            case EModusState.Disconnected:
               {
                  SetConnectionState(EConnectionState.Offline);
                  break;
               }
            case EModusState.MonitoringStarting:
               {
                  SetMonitoringMode(MonitoringMode.Starting);
                  break;
               }
            case EModusState.MonitoringRunning:
               {
                  SetMonitoringMode(MonitoringMode.Running);
                  break;
               }
            case EModusState.MonitoringStopped:
               {
                  SetMonitoringMode(MonitoringMode.Stopped);
                  break;
               }
            case EModusState.MonitoringStoppedBecauseConnectionLost:
               {
                  SetMonitoringMode(MonitoringMode.Stopped, MonitoringChangedReason.ConnectionLost);
                  break;
               }
            case EModusState.MonitoringStoppedBecauseCTREnabled:
               {
                  SetMonitoringMode(MonitoringMode.Stopped, MonitoringChangedReason.CRTEnabled);
                  break;
               }
         }
      }

      /// <summary>
      /// With a non-empty explicit list, each entry whose channel and logger column both have a
      /// Modbus mapping becomes one series, and its channel is added the first time it appears.
      /// Otherwise every device channel that has a start address gets one series per mappable
      /// logger column. In both modes, the primary series is chosen and the change is signalled
      /// only after all series exist.
      /// </summary>
      private static void CreateChannelsAndColumns(IDataSet newDataSet, IFluxusModbusColumnsConfig columnsToRead)
      {
         if (null != columnsToRead && null != columnsToRead.ModbusColumns && columnsToRead.ModbusColumns.Any())
         {
            // first of all add all needed channels
            ISet<string> addedChannelIds = new HashSet<string>();
            // These sets make sure each unmapped channel or logger column is logged once per call,
            // even if many entries repeat it.
            ISet<string> missingChannelWarnings = new HashSet<string>();
            ISet<UInt32> missingLoggerColWarnings = new HashSet<UInt32>();
            foreach (var column in columnsToRead.ModbusColumns)
            {
               // A result of -1 means the channel has no Modbus start address, so the entry is
               // skipped with a warning.
               int channelStartAddress = LordeNo.Definitions.Modbus.GetChannelStartAddress(column.Channel);
               if (-1 == channelStartAddress)
               {
                  // unknown
                  if (!missingChannelWarnings.Contains(column.Channel))
                  {
                     s_Log.LogWarning("Channel not available on Modbus: " + column.Channel);
                     missingChannelWarnings.Add(column.Channel);
                  }
               }
               else
               {
                  // The configured UInt32 value is cast to ELoggerCol for the lookup, where -1
                  // again means no mapping.
                  var loggerQuantityOffset = LordeNo.Definitions.Modbus.GetQuantityOffsetFromLoggerCol(
                     (LordeNo.Contracts.Common.ELoggerCol)column.LoggerCol);
                  if (-1 == loggerQuantityOffset)
                  {
                     // unknown
                     if (!missingLoggerColWarnings.Contains(column.LoggerCol))
                     {
                        s_Log.LogWarning("LoggerCol not available on Modbus: " + column.LoggerCol);
                        missingLoggerColWarnings.Add(column.LoggerCol);
                     }
                  }
                  else
                  {
                     // can add a new one
                     if (!addedChannelIds.Contains(column.Channel))
                     {
                        // The channel must be added before its first series, because AddLoggerCol
                        // looks it up among the active channels.
                        AddChannel(newDataSet, column.Channel);
                        addedChannelIds.Add(column.Channel);
                     }
                     // Only channels are de-duplicated; if the same channel and logger column
                     // appear twice, AddLoggerCol is called twice.
                     AddLoggerCol(newDataSet, column.Channel, (ELoggerCol)column.LoggerCol);
                  }
               }
            }
         }
         else
         {
            // read in all available for Modbus.
            foreach (var channelId in Channels.DeviceChannels)
            {
               // Modbus knows this channel
               int channelStartAddress = LordeNo.Definitions.Modbus.GetChannelStartAddress(channelId);
               // Channels without a Modbus start address are left out entirely, together with all
               // their logger columns.
               if (-1 != channelStartAddress)
               {
                  AddChannel(newDataSet, channelId);

                  // add all logger cols
                  foreach (var loggerCol in LoggerCols.DeviceLoggerColumns)
                  {
                     var loggerQuantityOffset = LordeNo.Definitions.Modbus.GetQuantityOffsetFromLoggerCol(loggerCol);
                     // Modbus knows this logger col
                     if (-1 != loggerQuantityOffset)
                     {
                        // Every channel that Modbus knows gets the same set of mappable logger
                        // columns.
                        AddLoggerCol(newDataSet, channelId, loggerCol);
                     }
                  }
               }
            }
         }

         // Runs once, after the last series is added, so the heuristic sees the complete set.
         newDataSet.SetPrimarySeriesBasedOnHeuristic();

         /// signal change for channel and series selection logic in UI
         newDataSet.SignalChannelsOrSeriesChanged();
      }

      private static void AddChannel(IDataSet newDataSet, string channelID)
      {
         // Channels listed in CalculationChannels are added as Calculation and all others as
         // Physical.
         EChannelType channelType = Channels.CalculationChannels.Contains(channelID)
            ? EChannelType.Calculation : EChannelType.Physical;

         newDataSet.AddChannel(channelType, channelID);
      }

      private static void AddLoggerCol(IDataSet newDataSet, string channelID, ELoggerCol loggerCol)
      {
         // get this channel from data set
         IChannel channel = newDataSet.Setup.ActiveChannels.FirstOrDefault(oneElem => (oneElem.ChannelID == channelID));
         // Both callers add the channel before calling this. FirstOrDefault would yield null if no
         // active channel had the ID, and that null would be passed to AddSeries.
         newDataSet.AddSeries(channel, loggerCol);
      }
      #endregion Monitoring

      #endregion Commands

      #region Not supported by Modbus

      // The Is...Supported flags of these operations are false and SupportedCommands is empty, so
      // callers that honour them never get here.

      public void ReadCurrentSetup(Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void WriteCurrentSetup(Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void SetDeviceTime(DateTime deviceTime, Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void GetDeviceTime(Action<DeviceResult, DateTime> completed) { throw new NotImplementedException(); }

      public void GetLoggerInfo(Action<DeviceResult, ILoggerInfos> completed) { throw new NotImplementedException(); }

      public void ReadSnaps(Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void ReadLogger(Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void Cancel() { throw new NotImplementedException(); }

      public void StartMeasure(StartMeasurementCompletedDelegate completed) { throw new NotImplementedException(); }

      public void StopMeasure(Action<DeviceResult> completed) { throw new NotImplementedException(); }

      public void SendCommand(DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> commandCompleted) { throw new NotImplementedException(); }

      #endregion Not supported by Modbus

      /// <summary>
      /// Member variable holder for <see cref="IDevice.ProgramProtection"/>
      /// </summary>
      public IProgramProtection ProgramProtection
      {
         get
         {
            // Returns null on every call, since no program protection is held for a Modbus device.
            return null;
         }
      }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.AllowDeviceConfigurationIfProtected"/>
      /// </summary>
      public bool AllowDeviceConfigurationIfProtected { get; set; }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsReadCurrentSetupSupported"/>
      /// </summary>
      public bool IsReadCurrentSetupSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsWriteCurrentSetupSupported"/>
      /// </summary>
      public bool IsWriteCurrentSetupSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsReadSnapsSupported"/>
      /// </summary>
      public bool IsReadSnapsSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsReadLoggerSupported"/>
      /// </summary>
      public bool IsReadLoggerSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsCancelSupported"/>
      /// </summary>
      public bool IsCancelSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.IsMeasureControlSupported"/>
      /// </summary>
      public bool IsMeasureControlSupported { get { return false; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.SupportedCommands"/>
      /// </summary>
      public IEnumerable<DeviceCommand> SupportedCommands { get { return new List<DeviceCommand>(); } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.ConnectionState"/>
      /// </summary>
      public EConnectionState ConnectionState { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.MonitoringMode"/>
      /// </summary>
      public MonitoringMode MonitoringMode { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.MeasureInfos"/>
      /// </summary>
      public IMeasureInfos MeasureInfos { get { return null; } }

      /// <summary>
      /// Member variable holder for <see cref="IDevice.MonitoringStatistics"/>
      /// </summary>
      public IMonitoringStatistics MonitoringStatistics { get { return m_Statistics; } }

   }
}
