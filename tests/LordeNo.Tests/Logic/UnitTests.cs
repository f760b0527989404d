/*
 * Tests that a loaded logic setup picks display units from its global length unit, that a
 * configured unit overrides that choice unless it defers to the setup, and how a TransmitterValue
 * compares itself with its default. LoadSetup builds a logic through TestFactory, loads a
 * measurement file into the first connection and returns that setup. The unit selector and the
 * value texts read that setup, and the expected strings are built through Text.
 * TheConfiguredUnitWinsUnlessItDefersToTheSetup reads TestFactory.LastFactory, so LoadSetup must
 * run before it.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>Units and value texts (TransmitterUnitSelector, UnitSelector, EditStateValueProvider).</summary>
    public class UnitTests
    {
        /// <summary>
        /// The assert stops a test early when the measurement file does not load, so later failures
        /// are not blamed on the units.
        /// </summary>
        private static ILogicSetup LoadSetup()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.0)));
            return connection.DeviceData.CurrentSetup.LogicSetup;
        }

        /// <summary>
        /// The unit name comes from the same Localizator the value texts use, so the expected text
        /// matches in any UI language.
        /// </summary>
        private static string Text(string number, IUnit unit)
        {
            return number + " " + Localizator.GetGPPUnit(unit);
        }

        [Fact]
        public void ValueTextsFollowTheSetupsGlobalLengthUnit()
        {
            var setup = LoadSetup();
            var selector = setup.UnitSelector;
            var globalUnits = setup.GlobalSettings.DeviceDisplay.GlobalUnits;
            var diameter = setup.MeasurementTasks.MeasurementTasks.First().UltraSonicMeasurementPoints.First().PipeAndTransducers.Pipe.OuterDiameter;
            var texts = new EditStateValueProvider();
            // The diameter of 100 shows as "100.00" in millimeters and, after the switch to feet
            // below, as 100 / 25.4 = "3.937" in inches.
            diameter.Value = 100;

            // The global length unit (m) is shown finer for pipe dimensions and as is for cable lengths.
            Assert.Same(Units.Length.Millimeters2Prec, selector.GetUnit(GPP.Length));
            Assert.Same(Units.Length.MetersNoPrec, selector.GetUnit(EUnitSelectionMode.CableLength));
            Assert.Equal(Text("100.00", Units.Length.Millimeters2Prec), texts.GetValueText(diameter));
            // The minimum text is formatted in the same unit and with the same places as the value
            // text.
            Assert.Equal(Text("1.20", Units.Length.Millimeters2Prec), texts.GetMinValueText(diameter));

            int changes = 0;
            // Counts UnitChanged events so the test can check that one change of the global length
            // unit raises exactly one event.
            selector.UnitChanged += (s, a) => changes++;
            // Setting feet as the global length unit moves pipe dimensions to inches with three
            // places, while cable lengths take feet as they are.
            globalUnits.UnitLength.Value = (uint)Units.Length.FeetNoPrec.Id;

            Assert.Equal(1, changes);
            Assert.Same(Units.Length.Inches3Prec, selector.GetUnit(GPP.Length));
            Assert.Same(Units.Length.FeetNoPrec, selector.GetUnit(EUnitSelectionMode.CableLength));
            Assert.Equal(Text("3.937", Units.Length.Inches3Prec), texts.GetValueText(diameter));
        }

        [Fact]
        public void TheConfiguredUnitWinsUnlessItDefersToTheSetup()
        {
            var setup = LoadSetup();
            // The global unit is feet before the UnitSelector is built, so a deferring entry must
            // yield inches.
            setup.GlobalSettings.DeviceDisplay.GlobalUnits.UnitLength.Value = (uint)Units.Length.FeetNoPrec.Id;
            // LastFactory is the factory that LoadSetup just used, so this configuration belongs
            // to the same logic.
            var config = TestFactory.LastFactory.Config.CurrentConfiguration.GlobalConfig.UnitsConfig;
            var units = new UnitSelector(TestFactory.LastFactory.Config);

            // Nothing configured: the quantity's default unit, shown finer for lengths.
            Assert.Same(Units.Length.Millimeters2Prec, units.GetLordeNoUnit(setup.UnitSelector, GPP.Length));

            // A length entry that selects meters: pipe dimensions are still refined to
            // millimeters, while cable length takes meters as they are.
            var length = config.AddNewUnit();
            length.GlobalPhysicalProperty = (uint)GPP.Length;
            length.SelectedUnitId = Units.Length.MetersNoPrec.Id;
            Assert.Same(Units.Length.Millimeters2Prec, units.GetLordeNoUnit(setup.UnitSelector, GPP.Length));
            Assert.Same(Units.Length.MetersNoPrec, units.GetLordeNoUnit(setup.UnitSelector, EUnitSelectionMode.CableLength));
            // A unit shown with two more places than its catalogue unit (m) keeps them on the selected unit.
            var selected = units.GetLordeNoUnit(setup.UnitSelector, new GPPUnit(GPP.Length, Units.Length.MetersNoPrec.Id, "m", 1, 0, 2, true));
            // If Millimeters2Prec shows 2 places, the selected unit shows 4, with the millimeter
            // factor.
            Assert.Equal(Units.Length.Millimeters2Prec.Factor, selected.Factor);
            Assert.Equal(Units.Length.Millimeters2Prec.DecimalPlaces + 2, selected.DecimalPlaces);

            // With UseUnitAsSelectedInXML set, the entry defers to the setup's selector, which
            // gives inches under the global feet unit.
            length.UseUnitAsSelectedInXML = true;
            Assert.Same(Units.Length.Inches3Prec, units.GetLordeNoUnit(setup.UnitSelector, GPP.Length));
        }

        /// <summary>
        /// The value reads 0.0 and drops what is written to it, so only the unit, the 0.0 given as
        /// its default and the difference flag vary between the tests.
        /// </summary>
        private static TransmitterValue Value(System.Func<IUnit> unit, bool isDifference)
        {
            var pipe = LoadSetup().MeasurementTasks.MeasurementTasks.First().UltraSonicMeasurementPoints.First().PipeAndTransducers.Pipe;
            return new TransmitterValue((LordeNo.Logic.Contracts.ITransmitterItemContainer)pipe, new LocalizationInfo(() => "x"), () => 0.0, d => { }, unit, 0.0, isDifference);
        }

        [Fact]
        public void AValueWithoutUnitOrADifferenceInAnOffsetUnitIsComparedWithItsDefault()
        {
            var noUnit = Value(() => null, false);
            // With no unit, 2 is compared directly with the default of 0 and differs.
            noUnit.Value = 2;
            Assert.True(noUnit.DiffersFromDefaultValue);

            // A temperature difference of 0 is 0 in Fahrenheit too, which is its default.
            Assert.False(Value(() => Units.Temperature.Fahrenheit2Prec, true).DiffersFromDefaultValue);
        }
    }
}
