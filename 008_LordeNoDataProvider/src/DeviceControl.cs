using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using LordeNo.DataProvider.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider
{
	internal class DeviceControl: IDeviceControl, IDeviceSink, IDisposable
	{
		private readonly EFluxusConnectionKind m_Kind;
		private readonly IDeviceData m_DeviceData;
		private IDevice m_Device;
		private object m_ConnectionParameters;

		// for optional actions->
		private EFluxusAutoReadOnConnect m_PendingAutoReadOnConnect;
		private EFluxusAutoReadSnaps m_AutoReadSnaps;

		private bool m_ReconnectIfOffline;
		private int m_ReconnectTCPCount;
		private static readonly Source s_Log = new Source("DataProvider.DeviceControl");

		private Timer m_ReconnectTCPTimer;
		//<- for optional actions


		/// <summary>
		/// Constructor
		/// </summary>
        /// <remarks>
        /// The connection constructs a device instance which depends on the underlying transport (such as TCP, USB).
        /// </remarks>
        public DeviceControl(IDevice device, EFluxusConnectionKind kind, IDeviceData deviceData)
		{
			m_Kind = kind;
			m_DeviceData = deviceData;
			m_Device = device;
			// From here on the device reports state, monitoring and progress through the
			// IDeviceSink members of this class.
			m_Device.Bind(this);
                
			// initial state
			BusyState = BusyState.Idle;
		}

		/// <summary>
		/// Try to connect with the Device connected with specified connection parameters.
		/// </summary>
		/// <param name="connectionParameters">Modbus connection settings</param>
		/// <param name="completedCallback">Optional callback. Informs about the result of the connection process.</param>
		public void Connect(IConnectionSettings connectionParameters, Action<DeviceResult, EConnectionState> completedCallback)
		{
			// The auto-read options are stored before the connect starts because the Connected
			// notification reads them and may arrive during this call. The settings are stored
			// afterwards and are only read later, by the reconnect paths.
			m_PendingAutoReadOnConnect = connectionParameters.AutoReadSettings.AutoReadConnect;
			m_AutoReadSnaps = connectionParameters.AutoReadSettings.AutoReadSnaps;
			m_Device.Connect(m_DeviceData, connectionParameters, completedCallback);
			m_ConnectionParameters = connectionParameters;
		}

		/// <summary>
		/// Disconnect the Device.
		/// </summary>
		public void Disconnect()
		{
			// Ensure that the status of the Device is set to Offline
			try
			{
				if (m_Device != null)
				{
					// Unbind stops further sink notifications from this device. Clearing
					// m_ReconnectIfOffline below stops any pending timer callback from
					// reconnecting.
					m_Device.Disconnect();
					m_Device.Unbind();
					m_Device = null;
				}

				DisposeReconnectTCPTimer();
				m_ReconnectIfOffline = false;
			}
			catch (Exception ex)
			{
				s_Log.LogError("Unexpected Error when Disconnecting from Device: " + ex);
			}
		}

        /// <summary>
        /// Auto connect USB Fluxus
        /// </summary>
        public void NewUSBFluxusConnected()
        {
            ReconnectUSB();
        }

        //---------------------------------------------------------------------------------------
        #region IDisposable

        /// <summary>
        /// Interface IDisposable - cleanup unmanaged resources in all usage scenarios
        /// </summary>
        private void Dispose(bool disposing)
		{
			// Only the reconnect timer is released. The device is not disconnected, so
			// Disconnect() must still be called for that. Dispose(false) does nothing.
			if (!disposing) return;

			DisposeReconnectTCPTimer();
		}

        /// <summary>
        /// Cleanup all resources (interface IDisposable)
        /// </summary>
        public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion // IDisposable

		//******************************************************************************************
		//****                              IDeviceControl interface                            ****
		//******************************************************************************************

		/// <summary>
		/// Reads the current setup and measure data of the Device and stores it within the repository.
		/// </summary>
		public void ReadCurrentSetup(Action<DeviceResult> completed)
		{
			Action<DeviceResult> completedWrapper = result =>
			{
				// The caller's callback runs while the state is still Busy. Idle is set, and
				// BusyStateChanged fires, only after it returns.
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.ReadCurrentSetup(completedWrapper);
		}

		/// <summary>
		/// Writes the setup given with parameter
		/// </summary>
		public void WriteCurrentSetup(Action<DeviceResult> completed)
		{
			Action<DeviceResult> completedWrapper = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.WriteCurrentSetup(completedWrapper);
		}

		/// <summary>
		/// Sets the Device to specified datetime.
		/// </summary>
		/// <param name="deviceTime">New time of the device. Should be UTC.</param>
		public void SetDeviceTime(DateTime deviceTime, Action<DeviceResult> completed)
		{
			Action<DeviceResult> completedWrapper = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.SetDeviceTime(deviceTime, completedWrapper);
		}

		/// <summary>
		/// Gets Device time 
		/// </summary>
		public void GetDeviceTime(Action<DeviceResult, DateTime> completed)
		{
			Action<DeviceResult, DateTime> completedWrapper = (result, time) =>
			{
				completed(result, time);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.GetDeviceTime(completedWrapper);
		}

		/// <summary>
		/// Gets logger information
		/// </summary>
		public void GetLoggerInfo(Action<DeviceResult, ILoggerInfos> completed)
		{
			// Logger info, Cancel and the property reads pass straight to the device and leave the
			// busy state unchanged.
			m_Device.GetLoggerInfo(completed);
		}

		/// <summary>
		/// Read all diagnostic snap entries from Device
		/// </summary>
		/// Device state must be Idle.<br/>
		/// The diagnostic snap are taken from Device and stored within the datarepository.
		public void ReadSnaps(Action<DeviceResult> completed)
		{
			Action<DeviceResult> completedWrapper = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.ReadSnaps(completedWrapper);
		}

		/// <summary>
		/// Read flux logger to DataSets
		/// </summary>
		public void ReadLogger(Action<DeviceResult> completed)
		{
			Action<DeviceResult> completedWrapper = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.ReadLogger(completedWrapper);
		}

		/// <summary>
		/// Informs the currently running operation (e.g. reading data) to cancel.
		/// </summary>
		public void Cancel()
		{
			m_Device.Cancel();
		}

		/// <summary>
		/// Automated background monitoring of measure data
		/// </summary>
		public void StartMonitoring(Action<DeviceResult, MonitoringMode> completed)
		{
			if (m_Device.IsMeasureControlSupported &&
			    m_Device.MeasureInfos.MeasureMode != MeasureMode.Running)
			{
				s_Log.LogInformation("StartMonitoring - Measure not active. Try to start measure first.");

				// The measurement must be running before monitoring can start. Busy is reset to
				// Idle before continuing, because StartMonitoringInternal1 may call
				// ReadCurrentSetup, which sets Busy again.
				var startMeasureCompletedDelegate = new StartMeasurementCompletedDelegate((result, problems) =>
				{
					SetBusyState(BusyState.Idle);
					if (result == DeviceResult.Failure)
					{
						// Completed with an error 
						completed(DeviceResult.Failure, MonitoringMode.Stopped);
					}
					else
					{
						s_Log.LogInformation("StartMonitoring - Measure successfully started.");

						// Now we can start the monitoring
						StartMonitoringInternal1(completed);
					}
				});

				// Records that this class started the measurement. StopMonitoring passes the flag
				// to its caller, who decides whether to stop the measurement too.
				m_MeasurementStartedByMonitoring = true;
				SetBusyState(BusyState.Busy);
				m_Device.StartMeasure(startMeasureCompletedDelegate);
			}
			else
			{
				m_MeasurementStartedByMonitoring = false;
				StartMonitoringInternal1(completed);
			}
		}

		/// <summary>
		/// Stop automated background monitoring of measure data
		/// </summary>
		public void StopMonitoring(StopMeasurementRequestedDelegate stopMeasurementRequested, Action<DeviceResult, MonitoringMode> completed)
		{
			try
			{
				m_Device.StopMonitoring();

				// The callback is asked only when measure control is supported and a measurement
				// is running. It is never called otherwise.
				if (m_Device.IsMeasureControlSupported && m_Device.MeasureInfos.MeasureMode == MeasureMode.Running &&
				    stopMeasurementRequested(m_MeasurementStartedByMonitoring))
				{
					// Measure is only stopped if it was automatically started by user
					Action<DeviceResult> stopMeasureCompletedDelegate =  result =>
					{
						SetBusyState(BusyState.Idle);
								
						m_MeasurementStartedByMonitoring = false;
						// If stopping the measurement fails, the reported mode is Running.
						completed(result, result == DeviceResult.Success ? MonitoringMode.Stopped : MonitoringMode.Running);
					};

					SetBusyState(BusyState.Busy);
					m_Device.StopMeasure(stopMeasureCompletedDelegate);
				}
				else
				{
					completed(DeviceResult.Success, MonitoringMode.Stopped);
				}
			}
			catch(Exception)
			{
				// Any exception from the device is reported as Failure with monitoring Stopped, and is
				// not rethrown.
				completed(DeviceResult.Failure, MonitoringMode.Stopped);
			}
		}

		/// <summary>
		/// Starts a new flux measurement
		/// </summary>
		public void StartMeasure(StartMeasurementCompletedDelegate completed)
		{
			StartMeasurementCompletedDelegate startMeasureCompleted = (result, problems) =>
			{
				completed(result, problems);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.StartMeasure(startMeasureCompleted);
		}


		/// <summary>
		/// Stops the measurement started by StartMeasure()
		/// </summary>
		public void StopMeasure(Action<DeviceResult> completed)
		{
			Action<DeviceResult> stopMeasureCompleted = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			SetBusyState(BusyState.Busy);
			m_Device.StopMeasure(stopMeasureCompleted);
		}

		/// <summary>
		/// Triggers a special command to the Device
		/// </summary>
		/// The currently defined commands can be identified using the interface
		/// ICommands within the Device.
		public void SendCommand(DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> completed)
		{
			// Prepare completion callback
			Action<DeviceResult> completedWrapper = result =>
			{
				completed(result);
				SetBusyState(BusyState.Idle);
			};

			// During monitoring following commands are allowed - Device change their operation state directly without need to set mode to idle first
			if (m_Device.MonitoringMode != MonitoringMode.Stopped &&
			    (command == DeviceCommand.DigitalInputActivated
			     || command == DeviceCommand.DigitalInputDeactivated
			     || command == DeviceCommand.DigitalInputForDiagnosticSnap
			     || command == DeviceCommand.ShutOffCommand))
			{
				m_Device.SendCommand(command, commandParameters, completed);
				return;
			}

			if (command == DeviceCommand.MakeSnap)
			{
				if (m_Device.MonitoringMode != MonitoringMode.Stopped)
				{
					// During monitoring the snap command and the snap read are issued one after
					// the other without waiting. The read's result is discarded and the busy state
					// is not touched.
					m_Device.SendCommand(command, commandParameters, completed);

					// Is automatically reading of snaps after taking of new snap activated?
					if (m_AutoReadSnaps != EFluxusAutoReadSnaps.No)
					{
						// Execute the reading of snaps - ignore result
						Action<DeviceResult> completedAutoReadWrapper = result1 => {};
						m_Device.ReadSnaps(completedAutoReadWrapper);
					}
				}
				else
				{
					Action<DeviceResult> completedAutoReadWrapper = makeSnapResult =>
					{
						// Is automatically reading of snaps after taking of new snap activated?
						if (makeSnapResult == DeviceResult.Success && m_AutoReadSnaps == EFluxusAutoReadSnaps.Always)
						{
							// Execute the reading of snaps - and inform caller about result
							m_Device.ReadSnaps(completedWrapper);
						}
						else
						{
							// The callback runs before Idle is set, matching the other wrappers.
							completed(makeSnapResult);
							SetBusyState(BusyState.Idle);
						}
					};

					SetBusyState(BusyState.Busy);
					m_Device.SendCommand(command, commandParameters, completedAutoReadWrapper);
				}
			}
			else // All other commands
			{
				SetBusyState(BusyState.Busy);
				m_Device.SendCommand(command, commandParameters, completedWrapper);
			}
		}

		/// <summary>
		/// Determines if Device supports reading of parameter setting.
		/// </summary>
		/// Check this property before calling ReadCurrentSetup() or ReadSetupAndMeasureData().
		public bool IsReadCurrentSetupSupported { get { return m_Device.IsReadCurrentSetupSupported; } }

		public bool IsWriteCurrentSetupSupported { get { return m_Device.IsWriteCurrentSetupSupported; } }

		/// <summary>
		/// Determines if Device supports reading of diagnostic snaps.
		/// </summary>
		/// Check this property before calling ReadSnaps() or ReadSetupAndMeasureData().
		public bool IsReadSnapsSupported { get { return m_Device.IsReadSnapsSupported; } }

		/// <summary>
		/// Determines if Device supports reading of FluxLogger.
		/// </summary>
		/// Check this property before calling ReadLogger() or ReadSetupAndMeasureData().
		public bool IsReadLoggerSupported { get { return m_Device.IsReadLoggerSupported; } }

		/// <summary>
		/// Firmware update is offered only for the ARM_USB and ARM_TCP kinds.
		/// </summary>
		public bool IsFirmwareUpdateSupported { get { return new[] { EFluxusConnectionKind.ARM_USB, EFluxusConnectionKind.ARM_TCP }.Contains(m_Kind); } }

		public IFluxusFirmwareUpdater CreateFirmwareUpdater(IConnectionSettings defaultConnectionSettings)
		{
            // Null settings throw even for kinds that do not support updates. Unsupported kinds
            // return null.
            if (defaultConnectionSettings == null) throw new ArgumentNullException("defaultConnectionSettings");

			if (IsFirmwareUpdateSupported)
			{
				return new ArmFluxFirmwareUpdater(defaultConnectionSettings);
			}

			return null;
		}

		/// <summary>
		/// Determines if Device supports cancel function.
		/// </summary>
		/// Check this property before calling Cancel().
		public bool IsCancelSupported { get { return m_Device.IsCancelSupported; } }

		/// <summary>
		/// Determines if Device supports the start/stop measure command
		/// </summary>
		public bool IsMeasureControlSupported { get { return m_Device.IsMeasureControlSupported; } }

		/// <summary>
		/// Temporal access right used for device configuration commands.
		/// </summary>
		public IProgramProtection ProgramProtection => m_Device.ProgramProtection;

		/// <summary>
		/// Determines if the device may be configured although it is protected.
		/// </summary>
		public bool AllowDeviceConfigurationIfProtected {
			get {
				return m_Device.AllowDeviceConfigurationIfProtected;
			}
			set {
				m_Device.AllowDeviceConfigurationIfProtected = value;
			}
		}


		/// <summary>
		/// Determines the command identifiers that are supported by the currently connected device.
		/// </summary>
		public IEnumerable<DeviceCommand> SupportedCommands
		{
			get
			{
				return m_Device.SupportedCommands;
			}
		}
            

		/// <summary>
		/// Specific context related status information of the Device 
		/// </summary>
		public EConnectionState ConnectionState
		{
			get { return m_Device.ConnectionState; }
		}

		/// <summary>
		/// Specific context of the Device execution, e.g. monitoring measure data in background.
		/// </summary>
		public MonitoringMode MonitoringMode
		{
			get { return m_Device.MonitoringMode; }
		}

		/// <summary>
		/// Interface for status information about the measurement, e.g. start, stop and waiting for error resolution (from the device)
		/// </summary>
		public IMeasureInfos MeasureInfos
		{
			get { return m_Device.MeasureInfos; }
		}

		/// <summary>
		/// Monitoring statistic information (e.g. for GUI)
		/// </summary>
		public IMonitoringStatistics MonitoringStatistics
		{
			get { return m_Device.MonitoringStatistics; }
		}

		/// <summary>
		/// Fired if Device connection state has been changed.
		/// </summary>
		public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

		/// <summary>
		/// Fires if the monitoring mode or its reason has been changed.
		/// </summary>
		public event EventHandler<MonitoringChangedEventArgs> MonitoringChanged;

		/// <summary>
		/// Fired to report progress information for time-consuming actions such as reading a snap from Device.
		/// </summary>
		public event EventHandler<ProgressEventArgs> Progress;

		/// <summary>
		/// Determines if Device is busy with a long-lasting action (e.g. reading snap data) or sleeping (e.g. monitoring).
		/// </summary>
		public BusyState BusyState { get; private set; }

		/// <summary>
		/// Fires if the busy state has been changed.
		/// </summary>
		public event EventHandler<BusyStateEventArgs> BusyStateChanged;
        
		//******************************************************************************************
		//****                               IDeviceSink interface                              ****
		//******************************************************************************************

		/// <summary>
		/// Informs about device connection state change events.
		/// </summary>
		void IDeviceSink.ConnectionStateChanged(IDevice sender, EConnectionState state)
		{
			FireConnectionStateChanged(state);

			switch (state)
			{
				case EConnectionState.Online:
					Action<DeviceResult> completed = result => { };

					switch (m_PendingAutoReadOnConnect)
					{
						case EFluxusAutoReadOnConnect.Setup:
							ReadCurrentSetup(completed);
							break;
						case EFluxusAutoReadOnConnect.SetupAndSnaps:
							// Both reads are started back to back without waiting for each other.
							// Each sets Busy and then Idle when it completes on its own.
							ReadCurrentSetup(completed);
							ReadSnaps(completed);
							break;
						case EFluxusAutoReadOnConnect.Everything:
							ReadLogger(completed);
							break;
					}
					// The auto-read request is used once per Connect() call. It is reset so that a
					// later reconnect by USB arrival or the TCP timer does not read the setup,
					// snaps or logger again.
					m_PendingAutoReadOnConnect = EFluxusAutoReadOnConnect.No;
					// Signal: reconnect if we go offline in future
					m_ReconnectIfOffline = true;
					m_ReconnectTCPCount = 0;
					// A successful connect cancels any retry that is still pending.
					DisposeReconnectTCPTimer();
					break;

				case EConnectionState.Offline:
					if (m_ReconnectIfOffline && m_Kind == EFluxusConnectionKind.ARM_TCP)
					{
						// Reconnect TCP in case the device closes the connection
						// Don't retry all 15 seconds in worst case forever - after some attempts, try only every minute a TCP-reconnect.
						var pendingReconnectTickCount = m_ReconnectTCPCount < 4 ? 15000 : 60000;
						// The timer fires once after the delay and never repeats (period
						// Timeout.Infinite). The delay is 15000 ms while the count is 0 to 3 and
						// 60000 ms after that. So the first four retries after a drop wait 15 s
						// each, and every later one waits a minute. The count rises only here and
						// goes back to zero only on Connected.
						m_ReconnectTCPTimer = new Timer(ReconnectTCPTimerCallback, null, pendingReconnectTickCount, Timeout.Infinite); // For only one reconnect equal device startup time
						m_ReconnectTCPCount++;
					}
					break;
			}
        }

       
		/// <summary>
		/// Informs about monitoring changes.
		/// </summary>
		void IDeviceSink.MonitoringChanged(IDevice sender, MonitoringMode mode, MonitoringChangedReason reason)
		{
			FireMonitoringChanged(mode, reason);

			// Only a stop by the user or by an error code removes the trailing empty data set.
			if (mode == MonitoringMode.Stopped && (reason == MonitoringChangedReason.Intended || reason == MonitoringChangedReason.ByErrorCode))
			{
				DeleteLastDataSetIfEmpty();
			}
		}

		/// <summary>
		/// Reports time-consuming progress (e.g. reading snaps).
		/// </summary>
		public void ReportProgress(IDevice sender, ProgressKind kind, int perMille)
		{
			// Forwards the per-mille value to Progress listeners unchanged.
			ReportProgress(kind, perMille);
		}

        //******************************************************************************************
        //****                                       INTERNALS                                  ****
        //******************************************************************************************
        
		/// <summary>
		/// Part1 of StartMonitoring that contains initial setup
		/// </summary>
		private void StartMonitoringInternal1(Action<DeviceResult, MonitoringMode> completed)
		{
			// Ensure that current setup is present for internal setup like PGAFactor
			if (m_DeviceData.CurrentSetup == null && m_Kind != EFluxusConnectionKind.V25_COM &&
				m_Kind != EFluxusConnectionKind.V25_Bluetooth &&
				m_Kind != EFluxusConnectionKind.V25_TCP &&
				m_Kind != EFluxusConnectionKind.Modbus_COM && 
				m_Kind != EFluxusConnectionKind.Modbus_TCP)
			{
				// -> Read current setup first

				Action<DeviceResult> startMonitoringResult = result =>
				{
					if (result == DeviceResult.Failure)
					{
						// Inform about error
						completed(DeviceResult.Failure, MonitoringMode.Stopped);
					}
					else
					{
						// Address missing current setup
						StartMonitoringInternal2(completed);
					}
				};

				ReadCurrentSetup(startMonitoringResult);
			}
			else
			{
				StartMonitoringInternal2(completed);
			}
		}


		/// <summary>
		/// Part2 of StartMonitoring, that contains final monitoring start function
		/// </summary>
		private void StartMonitoringInternal2(Action<DeviceResult, MonitoringMode> completed)
		{
			// -> ReadCurrentSetup can have failed and corrupted dataset - we have to delete this invalid dataset
			Action<DeviceResult, MonitoringMode> completedWrapper = (result, mode) =>
			{
				completed(result, mode);
				// A failed start may leave an empty data set behind, so the last set is removed if
				// it has no points.
				if (result == DeviceResult.Failure)
				{
					DeleteLastDataSetIfEmpty();
				}
			};
			// <- Monitoring can not be started because reading of setup failed

			m_Device.StartMonitoring(completedWrapper);
		}

		/// <summary>
		/// Fires if the Device connection state has been changed.
		/// </summary>
		private void FireConnectionStateChanged(EConnectionState state)
		{
			// With no subscribers the notification is dropped.
			if (ConnectionStateChanged == null) return;
			ConnectionStateChanged(this, new ConnectionStateEventArgs(state));
		}
        

		/// <summary>
		/// Fires if the monitoring mode or its reason has been changed.
		/// </summary>
		private void FireMonitoringChanged(MonitoringMode mode, MonitoringChangedReason reason)
		{
			if (MonitoringChanged == null) return;
			MonitoringChanged(this, new MonitoringChangedEventArgs(mode, reason));
		}

		/// <summary>
		/// Reports time-consuming progress (e.g. reading snaps).
		/// </summary>
		private void ReportProgress(ProgressKind kind, int perMille)
		{
			if (Progress == null) return;
			Progress(this, new ProgressEventArgs(kind, perMille));
		}

		/// <summary>
		/// Sets a new busy state with a notification to the listeners.
		/// </summary>
		private void SetBusyState(BusyState newState)
		{
			// Setting the same state again raises no event, so nested Busy calls notify only once.
			if (BusyState == newState) return;
			BusyState = newState;
			if (BusyStateChanged == null) return;
			BusyStateChanged(this, new BusyStateEventArgs(BusyState));
		}

		private void ReconnectUSB()
		{
			// USB reconnect happens only for ARM_USB, only while Offline, and only after an
			// earlier connect reached Connected.
			if (m_Device.ConnectionState != EConnectionState.Offline)
				return;
			if (! m_ReconnectIfOffline)
				return;
			if (m_Kind != EFluxusConnectionKind.ARM_USB)
				return;

            Action<DeviceResult, EConnectionState> completeHandler = (result, connectionState) => {};
            var connectionParameter = m_ConnectionParameters as IArmUsbSettings;
			s_Log.LogInformation("TransportUsb_FluxusArrived - Try to reconnect to device " + connectionParameter.SerialNumber);
			m_Device.Connect(m_DeviceData, (dynamic)m_ConnectionParameters, completeHandler);
		}

		/// <summary>
		/// TCP Reconnect after offline - reconnect only works if device supports it
		/// </summary>
		private void ReconnectTCPTimerCallback(object state)
		{
			// Releases this one-shot timer before anything else so the field is null again. A
			// later Offline event can then create a new timer without an earlier one still being
			// held.
			DisposeReconnectTCPTimer();

			// The state is checked again when the timer fires, not when it was scheduled. Between
			// those moments the device may have reconnected, or Disconnect may have cleared
			// m_ReconnectIfOffline.
			var device = m_Device;
			if (device == null || device.ConnectionState != EConnectionState.Offline)
				return;
			// Has Disconnect() or connection with status connected been called -> leave function
			if (! m_ReconnectIfOffline)
				return;
			if (m_Kind != EFluxusConnectionKind.ARM_TCP)
				return;

            Action<DeviceResult, EConnectionState> completeHandler = (result, connectionState) => {};

            var connectionParameter = m_ConnectionParameters as IArmTcpSettings;
			s_Log.LogInformation($"ReconnectTCPTimerCallback - Try to reconnect to device {connectionParameter.TcpConfig.Host} / {connectionParameter.TcpConfig.Port}. Attempt {m_ReconnectTCPCount}");
			// The dynamic cast picks the Connect overload at run time from the actual type of the
			// stored settings. It reuses exactly the object passed to Connect().
			device.Connect(m_DeviceData, (dynamic)m_ConnectionParameters, completeHandler);

		}

		private void DisposeReconnectTCPTimer()
		{
			if (m_ReconnectTCPTimer == null)
				return;

			m_ReconnectTCPTimer.Dispose();
			m_ReconnectTCPTimer = null;
		}

		private bool m_MeasurementStartedByMonitoring;

		private void DeleteLastDataSetIfEmpty()
		{
			// With no data sets there is nothing to do. Only the last set is examined, and it is
			// removed only when it has zero points.
			if (m_DeviceData.DataSets.Count() == 0)
				return;

			var dataSet = m_DeviceData.DataSets.Last();
			if (dataSet.Points.Count() != 0)
				return;

			m_DeviceData.RemoveDataSet(dataSet);
		}
    }
}
