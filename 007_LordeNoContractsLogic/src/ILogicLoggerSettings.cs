/*
 * Top of the logger settings tree, combining three editable sub-sections that share the edit state
 * contract.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicLoggerSettings : IEditState
	{
		ILogicLoggerSettingsSettings Logger { get; }
		ILogicSerialOutputAndDSP SerialOutputAndDSP { get; }
		ILogicLoggerMiscellaneous Miscellaneous { get; }
	}
}
