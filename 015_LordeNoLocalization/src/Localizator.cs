/*
 * Keeps the application's display culture and turns resource keys into localized text for each
 * category. The static constructor builds the state once: English is added first, every culture
 * found as a satellite-assembly folder next to this assembly is added after it, and each category
 * except Unknown gets a CategoryLocalizator. Lookups build a key, such as "Material05" or a result
 * ID, and pass it to GetText. GetText falls back to the English text when the current language
 * lacks the key. Setting CurrentCulture pushes the culture into the UI, Setup and Report resource
 * classes and then notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LordeNo.Contracts.Common;
using LordeNo.Localization.Setup;
using GardeVik.Tools.TraceLog;

using LordeNo.Localization.UI;

namespace LordeNo.Localization
{
    public static class Localizator
    {
        /// <summary>
        /// When true, a failed lookup in GetText is logged and answered in English. When false, the
        /// exception from the category localizator is rethrown to the caller.
        /// </summary>
        internal static bool RedirectToEnglish = true;

        public static event EventHandler CurrentCultureChanged;

        private static readonly Source m_Log = new Source("Localization.Localizator");

        /// <summary>
        /// Filled by Initialize with one entry per category except ECategory.Unknown. GetText
        /// returns the bare key for any category that is not in this map.
        /// </summary>
        private static Dictionary<ECategory, CategoryLocalizator> s_CategoryLocalizators;
        private static CultureInfo s_CurrentCulture;

        public static List<Tuple<string, string>> Replacements { get; private set; }

        public static CultureInfo CurrentCulture
        {
            get { return s_CurrentCulture; }
            // The order matters: the resource classes get the new culture first, so that bindings
            // re-read by the property-changed notifications see the new language. The
            // CurrentCultureChanged event is raised last.
            set
            {
                s_CurrentCulture = value;
                UI.UI.Culture = s_CurrentCulture;
                Setup.Setup.Culture = s_CurrentCulture;
                Report.Report.Culture = s_CurrentCulture;
                // A change notification is raised for each public property of UI.UI, so that every
                // bound UI string is re-queried.
                foreach (var pInfo in typeof(UI.UI).GetProperties())
                {
                    UI.UI.RaiseStaticPropertyChanged(pInfo.Name);
                }
                if (CurrentCultureChanged != null)
                {
                    CurrentCultureChanged(null, EventArgs.Empty);
                }
            }
        }

        public static List<CultureInfo> Cultures { get; private set; }

        static Localizator()
        {
            Initialize();
        }

        /// <summary>
        /// This relies on Initialize adding "en" before any scanned culture. Because duplicates are
        /// skipped, an "en" resource folder can't add a second English entry.
        /// </summary>
        public static CultureInfo EnglishCulture { get { return Cultures[0]; } }

        /// <summary>
        /// Initialize switches the culture to English. Saving it first and assigning it back
        /// restores the user's choice, and the setter fires the change notifications a second time.
        /// </summary>
        public static void Reset()
        {
            var cc = CurrentCulture;
            Initialize();
            CurrentCulture = cc;
        }

        public static string GetEnumText<TEnum>(TEnum enumValue) where TEnum : struct
        {
            // The struct constraint alone would also accept non-enum value types, so the check is
            // made at run time.
            if (!(enumValue is Enum))
            {
                throw new ArgumentException("Provided parameter must be of type Enum");
            }
            // The enum member name is looked up in the Setup category. For an undefined value,
            // Enum.GetName yields null.
            string paramName = Enum.GetName(typeof(TEnum), enumValue);
            return GetText(ECategory.Setup, paramName);
        }

        public static string GetText(ECategory category, string paramName)
        {
            if (!s_CategoryLocalizators.ContainsKey(category))
            {
                return paramName;
            }
            var localizator = s_CategoryLocalizators[category];
            try
            {
                return localizator.GetLocalizedText(paramName);
            }
            catch
            {
                if (!RedirectToEnglish)
                {
                    throw;
                }
                else
                {
                    m_Log.LogWarning(string.Format("GetLocalizedText - Category {0}, Language {1}. Unknown: {2}. Use English.", category, CurrentCulture, paramName));
                    return localizator.GetLocalizedEnglishText(paramName);
                }
            }
        }

        /// <summary>
        /// The pattern comes from CurrentCulture but is applied with InvariantCulture. Pattern
        /// symbols such as "/" and ":" and any month names therefore render the invariant way. For
        /// example, with "dd.MM.yyyy HH:mm:ss", 5 March 2024 at 14:07:09 gives "05.03.2024
        /// 14:07:09".
        /// </summary>
        public static string GetLocalizedDateTime(EDateTimeFormat dateTimeFormat, DateTime dateTime, bool showMilliseconds = false)
        {
            var dateFormatString = GetLocalizedDateTimeFormatString(dateTimeFormat, showMilliseconds);
            var ret = dateTime.ToString(dateFormatString, CultureInfo.InvariantCulture);
            return ret;
        }

        public static string GetLocalizedDateTimeFormatString(EDateTimeFormat dateTimeFormat, bool showMilliseconds)
        {
            string dateFormatString = string.Empty;
            switch (dateTimeFormat)
            {
                case EDateTimeFormat.Date:
                    dateFormatString = DateTimeFormatInfo.GetInstance(CurrentCulture).ShortDatePattern;
                    break;
                case EDateTimeFormat.Time:
                    dateFormatString = DateTimeFormatInfo.GetInstance(CurrentCulture).LongTimePattern;
                    break;
                case EDateTimeFormat.DateAndTime:
                    dateFormatString = DateTimeFormatInfo.GetInstance(CurrentCulture).ShortDatePattern + " " + DateTimeFormatInfo.GetInstance(CurrentCulture).LongTimePattern;
                    break;
                case EDateTimeFormat.DateIsoTimeIso24:
                    dateFormatString = "yyyy-MM-dd HH:mm:ss";
                    break;
                default:
                    // An unrecognized format value falls back to date plus time, with a trailing
                    // "?" as a visible marker.
                    dateFormatString = DateTimeFormatInfo.GetInstance(CurrentCulture).ShortDatePattern + " " + DateTimeFormatInfo.GetInstance(CurrentCulture).LongTimePattern + "?";
                    break;
            }
            // Each "ss" becomes "ss.fff", so "yyyy-MM-dd HH:mm:ss" turns into "yyyy-MM-dd
            // HH:mm:ss.fff". A culture pattern without "ss" gets no milliseconds.
            if (showMilliseconds)
            {
                dateFormatString = dateFormatString.Replace("ss", "ss.fff");
            }
            return dateFormatString;
        }

        public static string GetMedium(uint descriptor)
        {
            // This key has no padding: descriptor 5 gives "Medium5".
            string paramName = string.Format("Medium{0}", descriptor);
            return GetText(ECategory.Media, paramName);
        }

        public static string GetMaterial(uint descriptor)
        {
            // This key is padded to at least two digits: 5 gives "Material05", while 123 stays
            // "Material123".
            string paramName = string.Format("Material{0:00}", descriptor);
            return GetText(ECategory.Materials, paramName);
        }

        public static string GetGPPUnit(IUnit gppUnit)
        {
            if (gppUnit.IsLocalizedUnit)
            {
                // Both numbers are padded to two digits. GPP value 3 with unit Id 7 gives the key
                // "GPP03_Unit07". Units that are not localized skip the lookup and return their
                // own name.
                string paramName = string.Format("GPP{0:00}_Unit{1:00}", (uint)gppUnit.GPP, gppUnit.Id);
                return GetText(ECategory.GPPs, paramName);
            }
            return gppUnit.UnlocalizedName;
        }

        public static string GetGPP(GPP gpp)
        {
            string paramName = string.Format("GPP{0:00}", (uint)gpp);
            return GetText(ECategory.GPPs, paramName);
        }

        public static string GetDescriptionFromRID(string RID)
        {
            string paramName = RID;
            return GetText(ECategory.Results, paramName);
        }

        public static string GetDescriptionFromRID(string RID, ESeriesNameExtension extension)
        {
            var ret = GetDescriptionFromRID(RID);
            if (extension == ESeriesNameExtension.None)
            {
                return ret;
            }
            // A localized suffix is appended to the short description. The suffix keys carry their
            // own leading space. Any other extension value yields the description plus "?".
            switch (extension)
            {
                case ESeriesNameExtension.None:
                    return ret;
                case ESeriesNameExtension.TempPressureReturn:
                    return ret + GetText(ECategory.Results, "NameExtensionReturnWithPrecedingEmptySpace");
                case ESeriesNameExtension.TempPressureSupply:
                    return ret + GetText(ECategory.Results, "NameExtensionSupplyWithPrecedingEmptySpace");
                default:
                    return ret + "?";
            }
        }

        public static string GetLongDescriptionFromRID(string RID)
        {
            // A long description is stored under the result ID with "_ext" appended. For example,
            // the long text for "R12" is read from "R12_ext".
            string paramName = RID + "_ext";
            return GetText(ECategory.Results, paramName);
        }

        public static string GetLongDescriptionFromRID(string RID, ESeriesNameExtension extension)
        {
            var ret = GetLongDescriptionFromRID(RID);
            if (extension == ESeriesNameExtension.None)
            {
                return ret;
            }
            switch (extension)
            {
                case ESeriesNameExtension.None:
                    return ret;
                case ESeriesNameExtension.TempPressureReturn:
                    return ret + GetText(ECategory.Results, "NameExtensionReturn_ext");
                case ESeriesNameExtension.TempPressureSupply:
                    return ret + GetText(ECategory.Results, "NameExtensionSupply_ext");
                default:
                    return ret + "?";
            }
        }

        private static void Initialize()
        {
            // Initialize is run both by the static constructor and by Reset, so every collection
            // is recreated rather than appended to.
            Replacements = new List<Tuple<string, string>>();

            Cultures = new List<CultureInfo>();
            s_CategoryLocalizators = new Dictionary<ECategory, CategoryLocalizator>();

            // add english culture
            var cul = new CultureInfo("en");
            Cultures.Add(cul);
            // Assigning through the property, not the field, pushes English into the resource
            // classes and raises the change notifications before the other cultures are scanned.
            CurrentCulture = cul;

            // add all other cultures
            List<string> cultureCodes = GetCulturesCodes();
            foreach (string cultureCode in cultureCodes)
            {
                // A folder name that is not a valid culture name makes the CultureInfo constructor
                // throw. That folder is logged and skipped, and the scan goes on.
                try
                {
                    var c = new CultureInfo(cultureCode);
                    if (Cultures.Exists(cult => cult.Equals(c)))
                    {
                        continue;
                    }
                    Cultures.Add(c);
                }
                catch (Exception e)
                {
                    m_Log.LogWarning(string.Format("Initialize - Failed to add culture {0} with exception {1}", cultureCode, e.ToString()));
                }
            }

            foreach (var c in Enum.GetValues(typeof(ECategory)))
            {
                if (ECategory.Unknown == (ECategory)c)
                    continue;

                var localizator = new CategoryLocalizator((ECategory)c);
                s_CategoryLocalizators.Add((ECategory)c, localizator);
            }
        }

        /// <summary>
        /// Each subfolder of the assembly directory that holds a file whose path contains
        /// "LordeNo.Localization.resources.dll" counts as a culture. The folder name becomes the
        /// culture code, for example "de" for a folder named de.
        /// </summary>
        private static List<string> GetCulturesCodes()
        {
            var asmDir = GetAssemblyDirectory();
            var dirs = Directory.GetDirectories(asmDir).ToList();
            var ret = new List<string>();
            foreach (string dir in dirs)
            {
                var files = Directory.GetFiles(dir);
                if (files.Any(oneElem => oneElem.Contains("LordeNo.Localization.resources.dll")))
                {
                    string cultureCode = Path.GetFileName(dir.TrimEnd(Path.DirectorySeparatorChar));
                    ret.Add(cultureCode);
                }
            }
            return ret;
        }

        private static string GetAssemblyDirectory()
        {
            // CodeBase is a file URI. Taking its Path and unescaping it turns sequences such as
            // "%20" back into the real characters before the directory is extracted.
            var assDir = Assembly.GetExecutingAssembly().CodeBase;
            var uriBuilder = new UriBuilder(assDir);
            string path = Uri.UnescapeDataString(uriBuilder.Path);
            return Path.GetDirectoryName(path);
        }
    }
}
