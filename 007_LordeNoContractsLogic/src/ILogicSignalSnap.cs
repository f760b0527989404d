/*
 * One captured signal snap: id, channel and measuring point name, time, scaling factor, caller and
 * status, the signals as nested sample sequences, and its properties.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSignalSnap
	{
		int Id { get; }
		string Channel { get; }
		string MeasuringPointName { get; }
		DateTime Time { get; }
		double ScalingFactor { get; }
        ESignalSnapCaller Caller { get; }
		ESignalSnapStatus Status { get; }

	    IEnumerable<IEnumerable<ISignalSample>> Signals { get; }

		ISnapProperties Properties { get; }
	}
}
