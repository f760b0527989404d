/*
 * Device data that lists its virtual data sets and raises events when one is inserted or removed.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface IVirtualDeviceData : ILogicDeviceData
	{
		IEnumerable<IVirtualDataSet> VirtualDataSets { get; }
		event EventHandler<VirtualDataSetInsertedEventArgs> VirtualDataSetInserted;
		event EventHandler<VirtualDataSetEventArgs> VirtualDataSetRemoved;
	}
}
