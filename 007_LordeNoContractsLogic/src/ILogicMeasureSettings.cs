/*
 * Pairs the measure section with its miscellaneous measuring section under one editable node.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasureSettings : IEditState
	{
		ILogicMeasure Measure { get; }
		ILogicMeasuringMiscellaneous Miscellaneous { get; }
	}
}
