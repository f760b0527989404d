/*
 * Asynchronous control of one device, covering connection, setup transfer, program protection,
 * logger and snapshot readout, measurement and totalizer control, and device time. Every operation
 * returns void and reports completion through a callback whose first argument is an
 * ArmFluxusResult, with any data that was read passed after it. Bind supplies the sink for
 * notifications and the transport that carries the traffic.
 */
using System;

using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.DataProvider.ArmFluxus.Contracts {
	public interface IArmFluxus : IDisposable {

		/// <summary>
		/// The sink gets notifications that name this instance as sender, and Unbind is the
		/// counterpart of this call.
		/// </summary>
		void Bind(IArmFluxusSink sink, ITransport transport);
		void Unbind();

		/// <summary>
		/// Besides the result, the callback reports the EConnectionState that was reached.
		/// </summary>
		void Connect(IConnectionSettings connectionParameters, Action<ArmFluxusResult, EConnectionState> commandCompleted);
		void Disconnect();

		void RestartDevice(Action<ArmFluxusResult> commandCompleted);
		/// <summary>
		/// These two refresh methods take no callback, so their outcome is not reported here.
		/// </summary>
		void RefreshMeasureMode();
		void RefreshProgramProtection();

		void WriteCurrentSetup(byte[] setup, Action<ArmFluxusResult> commandCompleted);
		void ReadCurrentSetup(Action<ArmFluxusResult, byte[]> commandCompleted);

		void SetProgramProtection(EFluxusArgument argument, string protectionCode, Action<ArmFluxusResult> commandCompleted);
		void GetProgramProtection(Action<ArmFluxusResult> commandCompleted);
		IProgramProtection ProgramProtection { get; }

		void ReadSnaps(Action<ArmFluxusResult, byte[]> commandCompleted);
		void ReadLogger(Action<ArmFluxusResult, byte[]> commandCompleted);
		void Cancel();
		/// <summary>
		/// The scan rate is in milliseconds, and the callback reports the MonitoringMode with the
		/// result; StopMonitoring and Cancel take no callback.
		/// </summary>
		void StartMonitoring(int scanRateMilliseconds, Action<ArmFluxusResult, MonitoringMode> completed);
		void StopMonitoring();
		void MeasureStart(Action<ArmFluxusResult> commandCompleted);
		void MeasureStop(Action<ArmFluxusResult> commandCompleted);
		MeasureModeInfos MeasureInfos { get; }

		void DeleteDataSets(Action<ArmFluxusResult> commandCompleted);
		void DeleteAll(Action<ArmFluxusResult> commandCompleted);
		void DeleteSnaps(Action<ArmFluxusResult> commandCompleted);

		void MakeSnap(EFluxusArgument channels, Action<ArmFluxusResult> commandCompleted);
		void ChangeFastFood(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted);
		/// <summary>
		/// Channel selection and the enable flag both travel as EFluxusArgument values.
		/// </summary>
		void StartStopTotalizer(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted);
		void ResetTotalizer(EFluxusArgument channels, EFluxusArgument enable, Action<ArmFluxusResult> commandCompleted);

		/// <summary>
		/// The serial number arrives as raw bytes, not as a string.
		/// </summary>
		void GetSerialNumber(Action<ArmFluxusResult, Byte[]> commandCompleted);
		void GetMeasureModeFromDevice(Action<ArmFluxusResult> commandCompleted);

		void GetLoggerInfo(Action<ArmFluxusResult, ILoggerInfos> commandCompleted);

		void GetDeviceTime(Action<ArmFluxusResult, DateTime> commandCompleted);
		void SetDeviceTime(DateTime time, Action<ArmFluxusResult> commandCompleted);
	}
}
