namespace LordeNo.DataProvider.ArmFluxus.Commands {
	/// <summary>
	/// Codes repeat across groups (0x02 is ReadCurrentSetup, ReadDataLogger, MeasureStop,
	/// GetSerialNumber and GetDeviceTime), so a value means something only together with its
	/// FluxusCommand. For the same reason a switch cannot list two equal members, and ToString may
	/// return any name that shares the value.
	/// </summary>
	internal enum FluxusSubCommand : byte {

		Connect =			0x00,		// After the connect command all commands are accepted
		WriteCurrentSetup =	0x01,		// Setup downloaded from Fluxus - all settings
		ReadCurrentSetup =	0x02,		// Setup read out from instrument - all settings

		SetDeviceLock =		0x09,		// Prevents anyone from using the device
		GetDeviceLock =		0x0A,		// Reports device lock state

		/// <summary>
		/// Equal to ReadCurrentSetup; only the command sent with it tells them apart.
		/// </summary>
		ReadDataLogger =	0x02,		// Data readout from instrument
		Info =				0x03,		// Get info about stored data
		DeleteComplete =	0x04,		// Delete all data sets from instrument
		DeleteOldDatasets = 0x05,		// Delete data sets from instrument until defined remaining memory size is reached
		GetSnaps =			0x06,		// Parameter snapshot readout

		MeasureStart =		0x01,		// Start measurement
		MeasureStop =		0x02,		// Stop measurement
		MakeSnap =			0x04,		// Capture a snapshot into the device's snapshot memory (up to 4)
		DeleteSnaps =		0x05,		// Delete the device's snapshot memory
		ChangeFastFood =	0x07,		// Start or stop publishing PC's fast food values to the device
		ResetTotalizer =	0x08,		// Revert a totalizer to zero
		SignalLock =		0x0A,		// Prevent publishing of PC's fast food values for a period of time
		ResetTotals =		0x0B,		// Revert all totalizers to zero
		StopTotalizing =	0x0C,		// Pause totalization workflow
		GetResults =		0x0E,		// Calculated results readout from instrument
		MeasureHold =		0x0F,		// Stop totalization
		MeasureResume =		0x10,		// Resume totalization

		GetFirmwareVersion =0x01,
		GetSerialNumber =	0x02,		// Instrument serial number
		GetMeasureMode =	0x05,		// Check if device is running Windows or Non-Windows firmware

		FirmwareUpdate =	0x01,		// Boot the device to take a firmware update
		ReadCfgProm =		0x05,		// Used for upload of logger, 'PC connected' and SW update state
		FirmwareGetHeader =	0x0A,		// Firmware update header for verification
		GetCoreConfig =		0x0B,		// Getting the core serial number (important on Gen1 where the PCB assembly caused device lock loss)
		GetBootParams =		0x0C,		// Bootloader status
		RestartDevice =		0x0D,		// Restart to application
		EnableCalibration =	0x0F,

		/// <summary>
		/// These reuse 0x01 and 0x02 from the groups above.
		/// </summary>
		SetDeviceTime =		0x01,
		GetDeviceTime =		0x02
	};
}
