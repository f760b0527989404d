/*
 * Mutable lists of user-defined fluids and materials.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Common
{
    public interface IUserSubstances
    {
        IList<IUserFluid> UserFluids { get; }

        IList<IUserMaterial> UserMaterials { get; }
    }
}
