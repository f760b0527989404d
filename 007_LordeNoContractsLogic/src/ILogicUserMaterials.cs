/*
 * Follows the user fluid collection for materials: listing under a maximum count, removal with a
 * result code, and file loading or import, without device binding.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicUserMaterials : IEditState
	{
		IEnumerable<ILogicUserMaterial> UserMaterials { get; }
		uint MaxUserMaterialsCount { get; }

		ERemoveUserSubstanceResult Remove(ILogicUserMaterial userMaterial);

		IEnumerable<ILogicUserMaterial> LoadFromFile(string fileName);
		IEnumerable<ILogicUserMaterial> LoadFromDefaultFile();
        bool Import(IEnumerable<ILogicUserMaterial> userMaterials);
    }
}
