/*
 * Describes the pipe: a list of coats with four named coat accessors, outer diameter, roughness
 * and effective roughness, and a switch for using typical roughness.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicPipe : IEditState
	{
		IList<ILogicCoat> Coats { get; }

		ILogicCoat PipeWall { get; }
		ILogicCoat PipeCoating { get; }
		ILogicCoat PipeLining1 { get; }
		ILogicCoat PipeLining2 { get; }

		ITransmitterValue OuterDiameter { get; }
		ITransmitterValue Roughness { get; }
		ITransmitterValue EffectiveRoughness { get; }

		ITransmitterValue<bool> UseTypicalRoughness { get; }
	}
}
