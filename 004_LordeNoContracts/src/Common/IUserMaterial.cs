/*
 * User-defined material with a name, alternative translations, and sound speed and damping
 * coefficient sets.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Common
{
    public interface IUserMaterial : ILibraryMaterial, IMedium
    {
        string Name { get; }

        IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; }

        IMaterialProperties Properties { get; }
    }
}
