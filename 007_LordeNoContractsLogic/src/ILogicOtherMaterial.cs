/*
 * Describes an 'other' material entry: an id, a plastic flag, and typical roughness, sound speed
 * and damping values.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicOtherMaterial : IMedium, IEditState
	{
		int Id { get; }
		ITransmitterValue<bool> IsPlastic { get; }
		ITransmitterValue TypicalRoughness { get; }
		ITransmitterValue SoundSpeed { get; }
		ITransmitterValue Damping { get;}
	}
}
