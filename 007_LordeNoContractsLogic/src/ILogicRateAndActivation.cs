/*
 * Holds the storage rates for normal, fast food, triggered and untriggered logging, plus a list of
 * storage options that each carry a channel id.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicRateAndActivation : IEditState
	{
		ITransmitterValue StorageRate { get; }
		ITransmitterValue FastFoodStorageRate { get; }
		ITransmitterValue TriggeredStorageRate { get; }

		ITransmitterValue UntriggeredStorageRate { get; }


		IList<ILogicStorageOptions> StorageOptionsList { get; }
	}
}
