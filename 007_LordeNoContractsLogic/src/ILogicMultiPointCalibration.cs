/*
 * Represents multipoint calibration: pipe outer diameter, wall and lining thickness and the
 * selected fluid name as transmitter values, enable and mirror-mode switches, a settable usage,
 * and calibration points edited through add and remove methods that return a bool. Separate events
 * announce changes to the point count and to each of the four environment values.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMultiPointCalibration : IEditState
	{
		ITransmitterValue PipeOuterDiameter { get; }

		ITransmitterValue PipeWallThickness { get; }

		ITransmitterValue PipeLiningThickness { get; }

		ITransmitterValue<string> SelectedFluidName { get; }

		ITransmitterValue<bool> IsEnabled { get; }

		ITransmitterValue<bool> IsMirrorMode { get; }

		EMultiPointCalibrationPointUsage Usage { get; set; }

		IEnumerable<ILogicCalibrationPoint> CalibrationPoints { get; }

		bool AddCalibrationPoint();
		bool RemoveCalibrationPoint(ILogicCalibrationPoint calibrationPoint);

        event EventHandler NumberOfCalibrationPointsChanged;
        event EventHandler EnvironmentPipeOuterDiameterChanged;
        event EventHandler EnvironmentPipeWallChanged;
        event EventHandler EnvironmentPipeLiningChanged;
        event EventHandler EnvironmentSelectedFluidChanged;
	}
}
