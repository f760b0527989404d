/*
 * Checks the static Localizator: text lookup and its fallbacks to the key and to English, ordered
 * replacements, the key builders for materials, media, units and RIDs, culture switching and date
 * formatting. Because the culture and the replacements are static, the class joins a named xUnit
 * collection so its tests run one at a time, and Dispose restores the defaults after each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.Localization;
using Xunit;
using SetupTexts = LordeNo.Localization.Setup.Setup;
using UITexts = LordeNo.Localization.UI.UI;
using ReportTexts = LordeNo.Localization.Report.Report;

namespace LordeNo.Tests.Localization
{
    // Localizator keeps its culture and replacements in static state, so these tests run one after another.
    [Collection("Localizator")]
    public class LocalizatorTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the test instance after each test, so replacements and a culture set by
        /// one test never reach the next.
        /// </summary>
        public void Dispose()
        {
            Localizator.Reset();
            Localizator.CurrentCulture = Localizator.EnglishCulture;
        }

        [Fact]
        public void GetText_ReturnsTheResourceText()
        {
            Assert.Equal("Difference", Localizator.GetText(ECategory.Setup, "TotalizerIsShowDifference"));
            Assert.Equal("Calibration gas 1 (Air)", Localizator.GetText(ECategory.Media, "Medium10000"));
        }

        [Theory]
        [InlineData(ECategory.Setup)]      // resource set without this key
        [InlineData(ECategory.Common)]     // category without a resource set
        [InlineData(ECategory.Unknown)]    // category without a lookup
        public void GetText_FallsBackToTheKey(ECategory category)
        {
            // In all three cases the key itself comes back: the resource set lacks it, the
            // category has no resource set, or the category has no lookup.
            Assert.Equal("NoSuchTextKey", Localizator.GetText(category, "NoSuchTextKey"));
        }

        [Fact]
        public void GetText_InACultureWithoutTranslation_FallsBackToEnglish()
        {
            // There is no German text for this key, so both the lookup and the typed property give
            // the English text.
            Localizator.CurrentCulture = new CultureInfo("de");

            Assert.Equal("Difference", Localizator.GetText(ECategory.Setup, "TotalizerIsShowDifference"));
            Assert.Equal("Difference", SetupTexts.TotalizerIsShowDifference);
        }

        [Fact]
        public void Replacements_AreAppliedInOrderToTheTypedTexts()
        {
            Localizator.Replacements.Add(Tuple.Create("Diff", "Delta"));
            // Replacements run in list order, each on the result of the one before: "Difference"
            // becomes "Deltaerence", then "Gaperence".
            Localizator.Replacements.Add(Tuple.Create("Delta", "Gap"));

            Assert.Equal("Gaperence", SetupTexts.TotalizerIsShowDifference);
        }

        [Fact]
        public void Replacements_OnAKeyWithoutText_GiveNoText()
        {
            Localizator.Replacements.Add(Tuple.Create("Diff", "Delta"));

            // Even with replacements registered, a missing key stays null; it becomes neither an
            // empty string nor the key.
            Assert.Null(SetupTexts.ResourceManager.GetString("NoSuchTextKey", Localizator.CurrentCulture));
        }

        [Fact]
        public void KeyBuilders_BuildTheirKeysAndReturnTheTexts()
        {
            // GetMedium(10000) gives the same text as GetText(Media, "Medium10000") above, so it
            // builds that numbered key.
            Assert.Equal("Oxygen", Localizator.GetMaterial(5));
            Assert.Equal("Calibration gas 1 (Air)", Localizator.GetMedium(10000));
            Assert.Equal("Temperature", Localizator.GetGPP(GPP.Temperature));
            Assert.Equal("CFLU_ext", Localizator.GetLongDescriptionFromRID("CFLU"));
            Assert.Equal("CFLU", Localizator.GetDescriptionFromRID("CFLU", ESeriesNameExtension.None));
            Assert.Equal("CFLUNameExtensionReturnWithPrecedingEmptySpace",
                         Localizator.GetDescriptionFromRID("CFLU", ESeriesNameExtension.TempPressureReturn));
            // GetEnumText uses the enum member's name as a Setup key, here from the test's own
            // ETestSetupKey.
            Assert.Equal("Difference", Localizator.GetEnumText(ETestSetupKey.TotalizerIsShowDifference));
        }

        [Fact]
        public void GetEnumText_RejectsAValueThatIsNoEnum()
        {
            // A plain int is not an enum value, so GetEnumText throws ArgumentException.
            Assert.Throws<ArgumentException>(() => Localizator.GetEnumText(5));
        }

        [Fact]
        public void GetGPPUnit_OfACatalogueUnit_GivesItsUnitTableName_OfAUserUnit_ItsName()
        {
            IUnit fahrenheit = Units.GetGPPUnit(GPP.Temperature, 1);

            // Index 1 of the temperature units is Fahrenheit, whose table name is the degree sign
            // followed by F.
            Assert.Equal("\u00B0F", Localizator.GetGPPUnit(fahrenheit));
            // Every named unit of the tables (UnitTemplates and Units' own lists) reads back its name.
            foreach (GPP gpp in Enum.GetValues(typeof(GPP)))
                foreach (IUnit unit in Units.GetGPPUnits(gpp).Where(u => u.UnlocalizedName != string.Empty))
                    Assert.Equal(unit.UnlocalizedName, Localizator.GetGPPUnit(unit));
            // A unit made by the user is in none of the tables and reads back its own name.
            Assert.Equal("ps", Localizator.GetGPPUnit(new GPPUnit("ps", 1.0, 0.0, 0)));
        }

        [Fact]
        public void SwitchingTheLanguage_RaisesCurrentCultureChanged_AndTheTypedClassesFollow()
        {
            var changed = 0;
            var uiProperties = new List<string>();
            EventHandler onChanged = (s, e) => changed++;
            EventHandler<System.ComponentModel.PropertyChangedEventArgs> onUi = (s, e) => uiProperties.Add(e.PropertyName);
            Localizator.CurrentCultureChanged += onChanged;
            UITexts.StaticPropertyChanged += onUi;
            try
            {
                var german = new CultureInfo("de");
                Localizator.CurrentCulture = german;

                // One culture change raises the event exactly once.
                Assert.Equal(1, changed);
                Assert.Same(german, SetupTexts.Culture);
                Assert.Same(german, UITexts.Culture);
                Assert.Same(german, ReportTexts.Culture);
                // The UI class announces its text properties by name on the change; CommonOff must
                // be among them.
                Assert.Contains("CommonOff", uiProperties);
            }
            finally
            {
                // Removing the handlers in finally keeps the static events from holding references
                // into later tests.
                Localizator.CurrentCultureChanged -= onChanged;
                UITexts.StaticPropertyChanged -= onUi;
            }
        }

        [Theory]
        [InlineData(EDateTimeFormat.Date, "yyyy-MM-dd")]
        [InlineData(EDateTimeFormat.DateAndTime, "yyyy-MM-dd HH:mm:ss.fff")]
        [InlineData(EDateTimeFormat.DateIsoTimeIso24, "yyyy-MM-dd HH:mm:ss.fff")]
        public void GetLocalizedDateTime_UsesTheCulturePatternOrTheIsoPattern(EDateTimeFormat format, string expectedPattern)
        {
            var sweden = new CultureInfo("sv-SE");
            // The sv-SE short date pattern is yyyy-MM-dd, so the culture path and the ISO path
            // share one expected pattern.
            Localizator.CurrentCulture = sweden;
            var time = new DateTime(2024, 3, 5, 14, 7, 9, 123);

            // For 2024-03-05 14:07:09.123 the expected text is "2024-03-05" for Date and
            // "2024-03-05 14:07:09.123" for the two time formats.
            Assert.Equal(time.ToString(expectedPattern, CultureInfo.InvariantCulture),
                         Localizator.GetLocalizedDateTime(format, time, true));
        }

        /// <summary>
        /// Local enum whose member name is a Setup resource key, used for GetEnumText.
        /// </summary>
        private enum ETestSetupKey
        {
            TotalizerIsShowDifference
        }
    }
}
