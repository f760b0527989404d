/*
 * A selectable library material, linked to an 'other' material entry.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSelectableMaterial : ILibraryMaterial, IMedium
	{
		ILogicOtherMaterial OtherMaterial { get; }
	}
}
