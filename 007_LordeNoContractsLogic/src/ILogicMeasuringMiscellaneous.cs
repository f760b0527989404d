/*
 * Holds the miscellaneous measuring options: seven usage choices and two boolean switches as
 * transmitter values, a sequence of channel offset entries, a flag telling whether the settings
 * differ from their defaults, and a method that switches them between read-only and editable.
 */
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasuringMiscellaneous : IEditState
	{
		ITransmitterValue<EUsage> HardwareCheck { get; }
		ITransmitterValue<EUsage> SmallPipePerLambda { get; }
		ITransmitterValue<EUsage> KvrCorrection { get; }
		ITransmitterValue<EUsage> LambWaveAdvance { get; }
		ITransmitterValue<EUsage> LambWave2Point0 { get; }

		ITransmitterValue<EUsage> AlphaCorrection { get; }
		ITransmitterValue<EUsage> UseWedgeTemp { get; }
		ITransmitterValue<bool> IsVeryLowFlowEnabled { get; }
		ITransmitterValue<bool> IsTransitTimeStatisticsEnabled { get; }

		IEnumerable<ILogicChannelOffset> OffsetDeltaTCalibrations { get; }
		bool AreMiscellaneousSettingsDifferentFromDefault { get; }

		void SetMiscellaneousSettingsReadOnly(bool isReadOnly);
	}
}
