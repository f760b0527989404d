/*
 * Holds the other-material list and the user material collection, and raises a separate change
 * event for each.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface IMaterialDefinitions : IEditState
	{
		IList<ILogicOtherMaterial> OtherMaterials { get; }
		ILogicUserMaterials UserMaterials { get; }

		event EventHandler OtherMaterialsChanged;
		event EventHandler UserMaterialsChanged;
	}
}
