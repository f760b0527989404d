/*
 * Subclasses ResourceManager so that GetString falls back to English when the requested culture
 * gives a null or empty string. It then applies each pair in Localizator.Replacements in order,
 * replacing every Item1 with Item2.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace LordeNo.Localization
{
    internal class CustomResourceManager : ResourceManager
    {
        internal CustomResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
        }

        public override string GetString(string name, CultureInfo culture)
        {
            string result = base.GetString(name, culture);
            result = string.IsNullOrEmpty(result) ? base.GetString(name, Localizator.EnglishCulture) : result;
            // A null result stays null through every replacement.
            return Localizator.Replacements.Aggregate(result, (current, replacement) => current == null ? null : current.Replace(replacement.Item1, replacement.Item2));
        }
    }
}
