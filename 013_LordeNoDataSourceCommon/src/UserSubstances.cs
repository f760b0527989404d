using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// The user fluids (each with the analytics of the same descriptor) and user materials of a
    /// setup or library. The wrappers edit the stored records in place; Update writes the lists
    /// back, so added or removed entries reach the record.
    /// </summary>
    internal class UserSubstances : IUserSubstances
    {
        private readonly SetupUserSubstances m_UserSubstances;

        public UserSubstances(SetupUserSubstances userSubstances, DataChangedHandler dataChangedHandler)
        {
            m_UserSubstances = userSubstances;
            var analytics = userSubstances.UserAnalytics ?? new Analytics[0];
            UserFluids = (userSubstances.UserFluids ?? new Generated.Fluid[0])
                .Select(f =>
                {
                    var descAndHash = DescriptorAndHash.MigrateDescriptor(f);
                    var fluidAnalytics = analytics.FirstOrDefault(a => a.FluidDescriptor != null
                        && a.FluidDescriptor.Desc == descAndHash.Desc && a.FluidDescriptor.Hash == descAndHash.Hash);
                    return (IUserFluid)new UserFluid(f, fluidAnalytics, dataChangedHandler);
                })
                .ToList();
            UserMaterials = (userSubstances.UserMaterials ?? new Generated.Material[0])
                .Select(m => (IUserMaterial)new UserMaterial(m, dataChangedHandler))
                .ToList();
        }

        public IList<IUserFluid> UserFluids { get; private set; }

        public IList<IUserMaterial> UserMaterials { get; private set; }

        public void Update()
        {
            var fluids = UserFluids.Cast<UserFluid>().ToArray();
            m_UserSubstances.UserFluids = fluids.Select(f => f.GeneratedFluid).ToArray();
            m_UserSubstances.UserAnalytics = fluids.Where(f => f.GeneratedAnalytics != null).Select(f => f.GeneratedAnalytics).ToArray();
            m_UserSubstances.UserMaterials = UserMaterials.Cast<UserMaterial>().Select(m => m.GeneratedMaterial).ToArray();
        }
    }

    /// <summary>
    /// The names of a user substance in other languages, from its localized names (language ids
    /// are the display language numbers; 0 marks an unused slot).
    /// </summary>
    internal class UserSubstanceTranslationsList : List<IUserSubstanceTranslation>
    {
        public UserSubstanceTranslationsList(Generated.Fluid fluid)
        {
            if (fluid.localizedName != null)
                AddRange(fluid.localizedName.Where(n => n != null && n.languageId != 0).Select(n => Create(n.languageId, n.name)));
        }

        public UserSubstanceTranslationsList(Generated.Material material)
        {
            if (material.localizedName != null)
                AddRange(material.localizedName.Where(n => n != null && n.languageId != 0).Select(n => Create(n.languageId, n.name)));
        }

        private static IUserSubstanceTranslation Create(uint languageId, string name)
        {
            return new SubstanceTranslation { LanguageId = (EDisplayLanguage)languageId, Translation = name };
        }

        private class SubstanceTranslation : IUserSubstanceTranslation
        {
            public EDisplayLanguage LanguageId { get; set; }

            public string Translation { get; set; }
        }
    }
}
