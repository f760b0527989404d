/*
 * A comparison entry holding one reference value and an array of values to compare against it.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IValueComparisonEntry : IComparisonEntry
	{
		ITransmitterValueBase ReferenceValue { get; }
		ITransmitterValueBase[] CompareSetValues { get; }
	}
}
