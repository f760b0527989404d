/*
 * Runs one Modbus master over either a serial port or a TCP adapter on its own background thread,
 * and serves monitoring requests that other threads queue. Connect starts that thread, which opens
 * the link, sets transport timing, reads device info and then loops, taking scan requests from a
 * concurrent queue and running each one. StartMonitoring cancels the running scan and queues a new
 * one; StopMonitoring empties the queue and cancels. The queue, its wake-up event and the
 * current-scan cancellation source are shared between callers and the thread, and they are changed
 * under a lock on the queue. State changes go through the callback, and any exception it throws is
 * logged and dropped.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataSource;
using Modbus.Device;
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Threading;

namespace LordeNo.DataProvider.Modbus
{
	internal class ModbusConnection : IDisposable
	{
		/// <summary>
		/// Cancelled only by Disconnect; it ends the connection thread's loop and interrupts its
		/// wait for requests.
		/// </summary>
		private readonly CancellationTokenSource m_CancelConnection = new CancellationTokenSource ();
		private readonly Action<EModusState> m_StateCallback;
		private readonly ModbusStatistics m_Statistics;
		private readonly SerialPort m_Port;
		private readonly TcpClientAdapterAutoConnect m_TcpAdapter;
		private readonly byte m_SlaveId;
		private readonly bool m_IsFluxusX2;
		private Thread m_ConnectionThread;

		/// <summary>
		/// The connection thread replaces this under the queue lock each time it dequeues a
		/// request, so callers always cancel the source of the scan in progress.
		/// </summary>
		private CancellationTokenSource m_CancelCurrentScan = new CancellationTokenSource ();
		private readonly ConcurrentQueue<ScanRequest> m_Requests = new ConcurrentQueue<ScanRequest> ();
		/// <summary>
		/// Set while requests are queued and reset once the queue is drained, so the thread blocks
		/// on it only when there is nothing to do.
		/// </summary>
		private readonly ManualResetEventSlim m_HasRequests = new ManualResetEventSlim (false);


		/// <summary>
		/// When true, the three values below replace the default timing at connect time, and the
		/// per-scan read timeout is no longer derived from the scan rate.
		/// </summary>
		private bool m_UseCustomTimingSettings;
		private uint m_WaitToRetryMilliseconds;
		private uint m_ReadTimeoutMilliseconds;
		private uint m_RetryCount;

		public ModbusConnection (SerialPort port, byte slaveId, bool isFluxusX2, ModbusStatistics statistics, Action<EModusState> stateCallback) : this (port, null, slaveId, isFluxusX2, statistics, stateCallback)
		{
			if (port == null) throw new ArgumentNullException ("port");
		}

		public ModbusConnection (TcpClientAdapterAutoConnect tcpAdapter, byte slaveId, bool isFluxusX2, ModbusStatistics statistics, Action<EModusState> stateCallback) : this (null, tcpAdapter, slaveId, isFluxusX2, statistics, stateCallback)
		{
			if (tcpAdapter == null) throw new ArgumentNullException ("tcpAdapter");
		}

		/// <summary>
		/// Through the public constructors exactly one of port and tcpAdapter is non-null;
		/// ConnectionThread picks the transport by testing m_Port.
		/// </summary>
		private ModbusConnection (SerialPort port, TcpClientAdapterAutoConnect tcpAdapter, byte slaveId, bool isFluxusX2, ModbusStatistics statistics, Action<EModusState> stateCallback)
		{
			if (statistics == null) throw new ArgumentNullException ("statistics");
			if (stateCallback == null) throw new ArgumentNullException ("stateCallback");

			m_Port = port;
			m_TcpAdapter = tcpAdapter;
			m_SlaveId = slaveId;
			m_IsFluxusX2 = isFluxusX2;
			m_Statistics = statistics;
			m_StateCallback = stateCallback;
		}

		/// <summary>
		/// Disconnect runs first so that both cancellation sources are signalled before they and
		/// the event are disposed.
		/// </summary>
		public void Dispose ()
		{
			Disconnect ();

			if (m_CancelConnection != null) m_CancelConnection.Dispose ();
			if (m_CancelCurrentScan != null) m_CancelCurrentScan.Dispose ();
			if (m_HasRequests != null) m_HasRequests.Dispose ();
		}

		/// <summary>
		/// The thread applies these values once, right after the link opens, so they must be set
		/// before Connect to affect that step.
		/// </summary>
		public void UseCustomTimingSettings (uint readTimeoutMilliseconds, uint retryCount, uint waitToRetryMilliseconds)
		{
			m_UseCustomTimingSettings = true;
			m_ReadTimeoutMilliseconds = readTimeoutMilliseconds;
			m_RetryCount = retryCount;
			m_WaitToRetryMilliseconds = waitToRetryMilliseconds;
		}

		public void Connect (Action callWhenConnectionThreadCompleted, Action connected)
		{
			// Only one connection thread per instance: a second Connect throws even if the first
			// thread has already finished.
			if (m_ConnectionThread != null) throw new NotSupportedException ("a connection thread has already been started");

			m_ConnectionThread = new Thread (() => ConnectionThread (callWhenConnectionThreadCompleted, connected)) { IsBackground = true };
			m_ConnectionThread.Start ();
		}

		public void Disconnect ()
		{
			try {
				// Exceptions from cancelling or closing are logged as warnings, not rethrown.
				m_CancelConnection.Cancel ();
				m_CancelCurrentScan.Cancel ();
				if (m_Port != null) m_Port.Close ();
				if (m_TcpAdapter != null) m_TcpAdapter.Close ();
				s_Log.LogInformation ("Disconnect done");
			}
			catch (Exception ex) {
				s_Log.LogWarning ("Disconnect - Exception: " + ex);
			}
		}

		public void StartMonitoring (IDataSet newDataSet, double scanRateInMilliSeconds, Action startMonitoringCompletedNotifier)
		{
			if (m_ConnectionThread == null) throw new NotSupportedException ("Call Connect first");

			// The rate is converted to seconds, for example 2000 ms becomes 2.0.
			var request = new ScanRequest (newDataSet, startMonitoringCompletedNotifier, scanRateInMilliSeconds / 1000.0);
			// Cancelling, enqueueing and signalling under the lock the thread also uses to dequeue
			// ensures the cancel hits the running scan and not a source created for this new
			// request.
			lock (m_Requests) {
				m_CancelCurrentScan.Cancel ();
				m_Requests.Enqueue (request);
				m_HasRequests.Set ();
			}
		}

		public void StopMonitoring ()
		{
			try {
				ScanRequest dummy;
				lock (m_Requests) {
					// Discards every pending request before the event is reset.
					while (m_Requests.TryDequeue (out dummy))
						;

					m_HasRequests.Reset ();
					m_CancelCurrentScan.Cancel ();
				}
				// For TCP, the adapter's operation in progress is also aborted.
				if (m_TcpAdapter != null) m_TcpAdapter.CancelCurrentOperation();
			}
			catch (Exception ex) {
				s_Log.LogWarning (ex.ToString ());
			}
		}

		private void ConnectionThread (Action callWhenConnectionThreadCompleted, Action connected)
		{
			s_Log.LogInformation ("ConnectionThread");

			// Holds the port or the adapter, so the failure paths can dispose either one with the
			// same code.
			IDisposable resourceDisposeProvider = null;

			ModbusMaster master = null;
			try {
				if (m_Port != null) {
					resourceDisposeProvider = m_Port;
					m_Port.Open ();
					master = ModbusSerialMaster.CreateRtu (m_Port);
				} else {
					resourceDisposeProvider = m_TcpAdapter;
					m_TcpAdapter.Connect ();
					master = ModbusIpMaster.CreateIp (m_TcpAdapter);
				}

				if (m_UseCustomTimingSettings) {
					master.Transport.ReadTimeout = (int)m_ReadTimeoutMilliseconds;
					master.Transport.Retries = (int)m_RetryCount;
					master.Transport.WaitToRetryMilliseconds = (int)m_WaitToRetryMilliseconds;
				} else {
					// default values
					master.Transport.ReadTimeout = 18000;
					master.Transport.Retries = 0;
					master.Transport.WaitToRetryMilliseconds = 1500;
				}

				// The write timeout is fixed at 1000 ms, whichever timing is in use.
				master.Transport.WriteTimeout = 1000;
				s_Log.LogInformation ("Using these timeouts: ReadTimeout = " + master.Transport.ReadTimeout + " ms  Retries = " + master.Transport.Retries + " WaitToRetry = " + master.Transport.WaitToRetryMilliseconds + " ms");
			}
			catch (Exception ex) {
				Thread.Sleep (500);

				s_Log.LogWarning ("ConnectionThread - could not open port/connection. Failed with " + ex);
				ReportNewState (EModusState.Disconnected);

				if (master != null) master.Dispose ();
				if (resourceDisposeProvider != null) resourceDisposeProvider.Dispose ();

				callWhenConnectionThreadCompleted ();
				return;
			}

			// Null device info counts as a failed connection: the state becomes Disconnected and
			// both master and transport are disposed.
			var devInfo = master.GetDeviceInfo (m_SlaveId);
			if (devInfo == null) {
				ReportNewState (EModusState.Disconnected);

				master.Dispose ();
				if (resourceDisposeProvider != null) resourceDisposeProvider.Dispose ();

				callWhenConnectionThreadCompleted ();
				return;
			}

			s_Log.LogVerbose (devInfo.ToString ());

			s_Log.LogInformation ("Connected");
			ReportNewState (EModusState.Connected);
			try {
				// These using blocks dispose master and transport when the loop ends or throws.
				using (resourceDisposeProvider)
				using (master) {
					connected ();

					while (!m_CancelConnection.IsCancellationRequested) {
						// The thread waits only when the queue is empty. The 5 s timeout lets it
						// recheck cancellation, and a cancelled token throws, which is logged
						// before the loop condition ends the loop.
						if (m_Requests.Count == 0) {
							try {
								if (!m_HasRequests.Wait (5000, m_CancelConnection.Token)) continue;
							}
							catch (OperationCanceledException) {
								s_Log.LogInformation ("ConnectionThread - connection cancelled");
								continue;
							}
						}

						ScanRequest request;
						lock (m_Requests) {
							if (!m_Requests.TryDequeue (out request)) request = null;
							else m_CancelCurrentScan = new CancellationTokenSource ();
							// The event is reset only once the queue is empty, so requests that
							// remain keep the loop from waiting.
							if (m_Requests.Count < 1) m_HasRequests.Reset ();
						}

						if (request != null) {
							PerformScan (master, request);
						}
					}
				}
			}
			catch (Exception ex) {
				s_Log.LogWarning ("ConnectionThread - monitoring stopped. Failed with " + ex);
				ReportNewState (EModusState.MonitoringStopped);
			}

			// Reached after both a normal exit and a failure; on failure MonitoringStopped is
			// reported first.
			ReportNewState (EModusState.Disconnected);
			callWhenConnectionThreadCompleted ();
		}

		private void PerformScan (ModbusMaster master, ScanRequest scanRequest)
		{
			ReportNewState (EModusState.MonitoringStarting);

			// Stored by the connection thread under the lock together with the dequeue, so that
			// StartMonitoring and StopMonitoring cancel this scan and not one that has already ended.
			var cancelSource = m_CancelCurrentScan;
			var scan = new Scan (cancelSource, m_Statistics, m_IsFluxusX2);

			if (!m_UseCustomTimingSettings) {
				// With default timing, the read timeout becomes 90% of the scan period, for
				// example 2.0 s gives 1800 ms. This overrides the 18000 ms set at connect.
				master.Transport.ReadTimeout = (int)(1000 * scanRequest.ScanRateInSeconds * 0.9);
			}

			// This stays the reported state if the scan throws.
			var newState = EModusState.MonitoringStopped;
			try {
				newState = scan.PerformScan (master, m_SlaveId, scanRequest.NewDataSet, scanRequest.ScanRateInSeconds, ReportNewState, scanRequest.StartMonitoringCompletedHandler);
			}
			catch (Exception ex) {
				s_Log.LogWarning ("ConnectionThread - monitoring stopped. Failed with " + ex);
			}

			ReportNewState (newState);
		}

		private void ReportNewState (EModusState newModbusState)
		{
			try {
				m_StateCallback (newModbusState);
			}
			catch (Exception ex) {
				s_Log.LogWarning ("ReportNewState - state callback failed with " + ex);
				// swallow it, stopping the connection is more important. we don't want to crash the process
			}
		}

		private static readonly Source s_Log = new Source ("DataProvider.Modbus.Connection");

		private class ScanRequest
		{
			public readonly IDataSet NewDataSet;
			public readonly double ScanRateInSeconds;
			public readonly Action StartMonitoringCompletedHandler;

			public ScanRequest (IDataSet newDataSet, Action startMonitoringCompletedHandler, double scanRateInSeconds)
			{
				NewDataSet = newDataSet;
				ScanRateInSeconds = scanRateInSeconds;
				StartMonitoringCompletedHandler = startMonitoringCompletedHandler;
			}
		}
	}
}
