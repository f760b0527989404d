/*
 * Looks up in both directions between primary measurement task types and primary result ids, and
 * each lookup returns a sequence.
 */
using System.Collections.Generic;

using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic.Setup.MeasurementTask
{
	public interface IMeasurementTaskDefinitions
	{
		IEnumerable<EPrimaryMeasurementTaskType> GetMeasurementTaskTypes(EPrimaryResultId primaryMeasurmentResult);
		IEnumerable<EPrimaryResultId> GetPrimaryResults(EPrimaryMeasurementTaskType measurementTaskType);
	}
}
