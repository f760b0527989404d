/*
 * Holds the editable list of other transducers and raises an event when it changes.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ITransducerDefinitions : IEditState
	{
		IList<ILogicOtherTransducer> OtherTransducers { get; }
		event EventHandler OtherTransducersChanged;
	}
}
