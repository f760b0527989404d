/*
 * Tests of rules and derived values in the setup editing model. Each setup is built with
 * Measurements.Setup, loaded through a new Logic's first connection and read as an ILogicSetup;
 * the trigger test instead saves through DeviceData to a .flxxml file and reopens it. Sign
 * handling of a calculation source changes the formula text, and the usage switch of a limit marks
 * its values irrelevant. A current input's trigger is shown as a window, while the file keeps
 * percent of the nominal end. Reopen and Open give each reload its own Logic, so the saved and
 * reloaded setups share nothing.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Tests.DataSource;
using Xunit;
using Generated = LordeNo.DataSource.Common.Generated;

namespace LordeNo.Tests.Logic
{
    /// <summary>Rules and derived values of the setup editing model: formula text, usage switches, input triggers.</summary>
    public class SetupRulesTests
    {
        /// <summary>
        /// Loads the blob as a .fluxus file with one volume flow series on channel A, through a new
        /// Logic, and returns its editable setup.
        /// </summary>
        private static ILogicSetup Load(byte[] blob)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", blob, new Measurements.Series(0, ELoggerCol.VolumeFlow, 1.0))));
            return connection.DeviceData.CurrentSetup.LogicSetup;
        }

        [Fact]
        public void TheFormulaShowsEachSourceWithItsSignHandling()
        {
            var setup = Load(Measurements.Setup(2, 1, s =>
            {
                s.CalculationChannels[0].IDandNames.isActive = true;
                s.CalculationChannels[0].Calculation[0].Nodes[0].SourceChannel = "A";
                s.CalculationChannels[0].Calculation[0].Nodes[1].SourceChannel = "B";
            }));
            // The single active calculation channel joins A and B; Single throws if the tasks hold
            // any other number of calculation channels.
            var calculation = setup.MeasurementTasks.MeasurementTasks.SelectMany(t => t.CalculationChannels).Single().Calculation;
            var second = calculation.SourceChannels.ElementAt(1).SignHandling;

            Assert.Equal(ECalculationType.SpecialCalculation, calculation.CalculationType.Value);
            second.Value = ESignHandlingType.ForcePositiveValue;
            // A keeps its loaded sign handling and shows as plain A, and only the second term
            // changes: forced positive adds |B|, forced negative subtracts |B|, and negation
            // subtracts B.
            Assert.Equal("A + |B|", calculation.CalculationFunction.Value);
            second.Value = ESignHandlingType.ForceNegativeValue;
            Assert.Equal("A - |B|", calculation.CalculationFunction.Value);
            second.Value = ESignHandlingType.NegateValue;
            Assert.Equal("A - B", calculation.CalculationFunction.Value);
        }

        [Fact]
        public void TheMaxVelocityLimitsAreShownWhileTheirUsageIsOn()
        {
            var setup = Load(Measurements.Setup(1, 0));
            var limit = setup.MeasurementTasks.MeasurementTasks.First().UltraSonicMeasurementPoints.First()
                .FurtherSettings.FieldCalibration.Limits.MaxVelocityLimit;

            // With usage on, both limit values are relevant; switching usage off marks both
            // irrelevant.
            limit.Usage.Value = EUsage.On;
            Assert.False(limit.PositiveValues.IsIrrelevant);
            Assert.False(limit.NegativeValues.IsIrrelevant);
            limit.Usage.Value = EUsage.Off;
            Assert.True(limit.PositiveValues.IsIrrelevant);
            Assert.True(limit.NegativeValues.IsIrrelevant);
        }

        /// <summary>Saves the setup as XML and opens it again.</summary>
        private static ILogicSetup Reopen(ILogicSetup setup)
        {
            // Apply ends the edit first; the setup is then written to a new temporary .flxxml file
            // and loaded into a fresh Logic.
            setup.Apply();
            var file = Setups.TempFile(".flxxml");
            Assert.True(setup.Save(file));
            return Open(file);
        }

        private static ILogicSetup Open(string file)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, file));
            return connection.DeviceData.CurrentSetup.LogicSetup;
        }

        private static IProcessInputTrigger Trigger(ILogicSetup setup)
        {
            // Single throws unless the setup has exactly one current input.
            return setup.ProcessInputs.CurrentInputs.CurrentInputs.Single().Trigger;
        }

        [Fact]
        public void TheTriggerWindowOfACurrentInputIsKeptAsPercentOfTheNominalEnd()
        {
            // Current input I1 (nominal end 20 mA) measuring current, trigger window at 50 % with a width of 10 %.
            var data = (DeviceData)new DeviceDataFactory().Create();
            Assert.True(data.SetCurrentSetup(Measurements.Setup(1, 0, s =>
            {
                // Device process input 0 becomes a current input named I1 with a nominal end of
                // 20, and the setup's process input of the same name carries the trigger.
                var pin = s.Device.ProcessInputs[0];
                pin.Name = "I1";
                pin.ProcInpKind_ENUM = (uint)EProcessInputType.Current;
                pin.NomEnd = 20;
                pin.MaxVal = 110;
                s.ProcessInputs = new[]
                {
                    new Generated.ProcessInput
                    {
                        Name = "I1", UserMeasureName = "", UserMeasureUnit = "", isActivated = true,
                        Scaling = new Generated.ProcessInputScaling(), TempOffset = new Generated.ProcessInputTempOffset(),
                        Trigger = new Generated.ProcessInputTrigger { isEnabled = true, Condition = (int)ETriggerCondition.InputInsideWindow, Value = 50, Hysteresis = 10 }
                    }
                };
            })));
            // This is set before saving, so the saved input measures current.
            data.CurrentSetup.ProcessInputs.Single().MeasureAsGPP.Value = GPP.Current;
            var file = Setups.TempFile(".flxxml");
            Assert.True(data.SaveSetup(data.CurrentSetup, file));
            var setup = Open(file);
            var trigger = Trigger(setup);

            // On reopening, the window center and width equal Value and Hysteresis, which no
            // longer read 50, so the stored percent has been converted on load.
            Assert.Equal(trigger.Value.Value, trigger.WindowCenter.Value, 6);
            Assert.Equal(trigger.Hysteresis.Value, trigger.WindowWidth.Value, 6);
            Assert.NotEqual(50, trigger.WindowCenter.Value, 6);

            // The window is scaled by 1.5 and 2 and the setup reopened; the values must come back
            // unchanged, which checks the conversion back to percent on save.
            trigger.WindowCenter.Value = trigger.Value.Value * 1.5;
            trigger.WindowWidth.Value = trigger.Hysteresis.Value * 2;
            var reopened = Trigger(Reopen(setup));

            Assert.Equal(trigger.WindowCenter.Value, reopened.Value.Value, 6);
            Assert.Equal(trigger.WindowWidth.Value, reopened.Hysteresis.Value, 6);
        }
    }
}
