/*
 * Groups the advanced triggered logger settings under one editable miscellaneous section.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicLoggerMiscellaneous : IEditState
	{
		ILogicLoggerSettingsAdvancedTriggered LoggerAdvanced { get; }
	}
}
