/*
 * A named user medium that is also a library material, comparable to another material or to a
 * descriptor-and-hash.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicUserMaterial : ILogicUserMedium, IEditState, ILibraryMaterial
    {
		IUserMaterial SourceUserMaterial { get; }
		bool IsEqual(ILogicUserMaterial material);
		bool IsEqual(IDescriptorAndHash materialDescriptorAndHash);
    }
}
