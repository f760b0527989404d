/*
 * Describes an 'other' transducer entry by id, with piezo angle, sound speed range, path length,
 * edge offset and tolerance.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicOtherTransducer : IEditState
	{
		int Id { get; }
		ITransmitterValue PiezoAngle { get; }
		ITransmitterValue SoundspeedMin { get; }
		ITransmitterValue SoundspeedMax { get; }
		ITransmitterValue SoundPathLength { get; }


		ITransmitterValue EdgeOffset { get; }
		ITransmitterValue Tolerance { get; }
	}
}
