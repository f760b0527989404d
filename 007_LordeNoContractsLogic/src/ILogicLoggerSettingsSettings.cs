/*
 * Nests the logger setup and the rate and activation sections under one editable node.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicLoggerSettingsSettings : IEditState
	{
		ILogicLoggerSetup LoggerSetup { get; }
		ILogicRateAndActivation RateAndActivation { get; }
	}
}
