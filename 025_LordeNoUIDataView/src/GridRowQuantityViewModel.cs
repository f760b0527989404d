/*
 * Read-only cell of a grid row, holding one series at one sample. It keeps the measuring state,
 * the short and long formatted value strings, the logger column and the GPP, all set once.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.UI.DataView
{
	public class GridRowQuantityViewModel
	{
		public GridRowQuantityViewModel(ELogValueState measuringState, string value, string longValue, ELoggerCol loggerCol, GPP gpp)
		{
			MeasuringState = measuringState;
			Value = value;
			LongValue = longValue;
			LoggerCol = loggerCol;
			GPP = gpp;
		}

		public ELogValueState MeasuringState { get; private set; }
		public string Value { get; private set; }
		public string LongValue { get; private set; }
		public ELoggerCol LoggerCol { get; private set; }
		public GPP GPP { get; private set; }
	}
}
