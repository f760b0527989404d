/*
 * A data set tied to its connection and to the real device data and data set. It has a settable
 * enabled flag and a change event.
 */
using LordeNo.Contracts.Common;
using System;

namespace LordeNo.Contracts.Logic
{
	public interface IVirtualDataSet : ILogicDataSet
	{
		ILogicConnection Connection { get; }
		new bool IsEnabled{ get; set; }
		event EventHandler<LogicDataSetEnabledEventArgs> IsEnabledChanged;
		ILogicDeviceData RealDeviceData { get; }
		ILogicDataSet RealDataSet { get; }
	}
}
