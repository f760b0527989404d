/*
 * Lists send-setup targets and sends a data set to one of them. Restore conflicts go to a callback
 * that returns the resolution.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ISendSetupTargetsManager
	{
		IEnumerable<ISendSetupTarget> SendSetupTargets { get; }
		bool SendSetup(ISendSetupTarget sendSetupTarget, ILogicDataSet dataSet,
							   Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback);
		event EventHandler SendSetupTargetsChanged;
	}
}
