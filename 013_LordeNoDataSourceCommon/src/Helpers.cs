/*
 * Adds a unit container to a shared list and returns it, throwing DataException when a container
 * with the same GPP is already listed.
 */
using System.Collections.Generic;
using System.Linq;

using LordeNo.DataSource.Common.Models.Data.Snaps;

namespace LordeNo.DataSource.Common
{
	internal static class Helpers
	{
		internal static UnitContainer Register(UnitContainer unit, List<UnitContainer> allUnits)
		{
			if (allUnits.Any(u => u.GPP == unit.GPP))
				throw new System.Data.DataException("GPP is defined twice: " + unit.GPP);

			allUnits.Add(unit);
			return unit;
		}
	}
}
