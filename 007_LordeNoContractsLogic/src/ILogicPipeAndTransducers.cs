/*
 * Pairs the pipe with the transducer sequence and a transducer layout value.
 */
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicPipeAndTransducers : IEditState
	{
		ILogicPipe Pipe { get; }
		IEnumerable<ILogicTransducer> Transducers { get; }

		ITransmitterValue<ETransducerLayout> TransducerLayout { get; }
	}
}
