/*
 * Looks up strings by name in a per-category embedded resource set, first for
 * Localizator.CurrentCulture and then for English. GetLocalizedText returns a current-culture hit
 * directly; on a null or empty entry it either throws or hands over to GetLocalizedEnglishText,
 * depending on Localizator.RedirectToEnglish. Misses are logged except in the EGeneral category,
 * whose English misses quietly become an empty string.
 */
using System;
using System.Reflection;
using System.Resources;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Localization
{
    internal class CategoryLocalizator
    {
        /// <summary>
        /// Built once in the constructor for the category's resource set and used by both lookup
        /// methods.
        /// </summary>
        private readonly ResourceManager m_ResourceManager;
        private readonly ECategory m_Category;
        private static readonly Source s_Log = new Source("Localization.CategoryLocalizator");

        public CategoryLocalizator(ECategory category)
        {
            // The resource base name repeats the category, so for EGeneral it is
            // "LordeNo.Localization.EGeneral.EGeneral" in this assembly.
            string baseName = string.Format("LordeNo.Localization.{0}.{0}", category);
            m_ResourceManager = new ResourceManager(baseName, Assembly.GetExecutingAssembly());
            m_Category = category;
        }

        public string GetLocalizedText(string paramName)
        {
            // A null or empty key yields an empty string without touching the resources.
            if (string.IsNullOrEmpty(paramName)) return string.Empty;
            string result = m_ResourceManager.GetString(paramName, Localizator.CurrentCulture);
            if (!string.IsNullOrEmpty(result)) return result;
            if (m_Category != ECategory.EGeneral)
            {
                s_Log.LogWarning(string.Format("GetLocalizedText - Category {0}, Language {1}. Not set: {2}. Use English.", m_Category, Localizator.CurrentCulture, paramName));
            }
            // Result is already null or empty here, so with redirection off every miss throws
            // ArgumentOutOfRangeException.
            if (!Localizator.RedirectToEnglish)
            {
                if (string.IsNullOrEmpty(result)) throw new ArgumentOutOfRangeException(paramName, @"Localization of provided parameter not found.");
                if (result == null) throw new ArgumentNullException(paramName, @"Entry for provided parameter not found.");
            }
            return GetLocalizedEnglishText(paramName);
        }

        public string GetLocalizedEnglishText(string paramName)
        {
            // Any exception from the lookup is logged and answered with the key itself, so this
            // method never throws to its caller.
            try
            {
                string result = m_ResourceManager.GetString(paramName, Localizator.EnglishCulture);
                if (!string.IsNullOrEmpty(result)) return result;
                if (m_Category == ECategory.EGeneral) return string.Empty;
                s_Log.LogWarning(string.Format("GetLocalizedEnglishText - Category {0}. Unknown: {1} for English!", m_Category, paramName));
                // Outside EGeneral a miss returns the key, so a missing "OkButton" shows as
                // "OkButton" rather than blank text.
                return paramName;
            }
            catch (Exception ex)
            {
                s_Log.LogWarning(string.Format("GetLocalizedEnglishText - Category {0}. Unknown: {1} for English! Exception: {2}.", m_Category, paramName, ex));
                return paramName;
            }
        }
    }
}
