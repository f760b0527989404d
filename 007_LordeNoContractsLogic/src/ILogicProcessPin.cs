/*
 * Editable process pin with name, terminals, and minimum, maximum and nominal-end values; unlike
 * ILogicPin it has no active switch.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicProcessPin : IEditState
	{
		string Name { get; }
		string Terminals { get; }

		ITransmitterValue MinValue { get; }
		ITransmitterValue MaxValue { get; }
		ITransmitterValue NominalEnd { get; }
	}
}
