/*
 * Tests of the setup editing model that a Logic builds over a loaded setup. Each test creates a
 * Logic through TestFactory, loads a standard example or a generated .fluxus file into its first
 * connection, and reads the editable setup from DeviceData.CurrentSetup.LogicSetup. Edits go
 * through value objects whose rules add error messages. IsChanged tracks edits since the last
 * Apply, and Undo returns to that state. Adding and removing tasks, points, sensors and
 * calculation channels moves channels between tasks and the inactive lists, which the tests read
 * to see where each channel went; reader mode makes the same setup read-only.
 */
using System;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>The setup editing model over a loaded setup.</summary>
    public class SetupEditingTests
    {
        /// <summary>
        /// Loads one of the Logic's standard example setups into its first connection; the cast to
        /// the concrete LogicSetup throws if the connection yields another ILogicSetup type.
        /// </summary>
        internal static LogicSetup LoadExample(global::LordeNo.Logic.Logic logic, int index = 0)
        {
            var connection = logic.Connections.First();
            connection.LoadStandardExampleSetup(logic.StandardExampleSetups.ElementAt(index));
            return (LogicSetup)connection.DeviceData.CurrentSetup.LogicSetup;
        }

        private static ILogicPipe FirstPipe(ILogicSetup setup)
        {
            return setup.MeasurementTasks.MeasurementTasks.First().UltraSonicMeasurementPoints.First().PipeAndTransducers.Pipe;
        }

        private static bool HasDiameterError(ILogicPipe pipe)
        {
            // The check matches by prefix, so a diameter error still counts when more text follows
            // the localized message.
            return pipe.OuterDiameter.ErrorMessages.Any(m => m.StartsWith(LordeNo.Localization.Setup.Setup.InnerPipeDiameterGlobalViolationError));
        }

        [Fact]
        public void AnExampleSetupOpensAsAnEditableSetupWithItsTasksAndChannels()
        {
            var logic = TestFactory.CreateLogic();
            var setup = LoadExample(logic, 3);

            Assert.Equal(ELogicConnectionState.FileActive, logic.Connections.First().ConnectionState);
            // Example 3 has physical channels A and B and two tasks, and a freshly loaded setup
            // counts as unchanged.
            Assert.Equal(new[] { "A", "B" }, setup.PhysicalChannelsNames);
            Assert.Equal(2, setup.MeasurementTasks.MeasurementTasks.Count());
            Assert.False(setup.IsReadOnly);
            Assert.False(setup.IsChanged);

            // Every example is a valid setup of its kind: no rule of the editing model reports an error.
            for (int i = 0; i < logic.StandardExampleSetups.Count(); i++)
                Assert.Empty(LoadExample(logic, i).ErrorMessages);
        }

        [Fact]
        public void AnEditedValueIsCheckedByItsRulesAndUndoOrApplyEndTheEdit()
        {
            var setup = LoadExample(TestFactory.CreateLogic(), 2);
            var pipe = FirstPipe(setup);
            var wall = pipe.PipeWall;
            // Enabling the wall and setting its thickness to 5 first keeps the inner diameter
            // positive at an outer diameter of 20: 20 - 2 * 5 = 10.
            wall.IsEnabled.Value = true;
            wall.Thickness.Value = 5;

            pipe.OuterDiameter.Value = 20;
            Assert.False(HasDiameterError(pipe));
            // IsChanged turns on with the first edit, before any Apply.
            Assert.True(setup.IsChanged);

            // 20 - 2 * 15 leaves no inner diameter: the value is flagged.
            wall.Thickness.Value = 15;
            Assert.True(HasDiameterError(pipe));
            // The value's error also shows on the setup as a whole through HasErrorMessages.
            Assert.True(setup.HasErrorMessages);

            // With no Apply since loading, Undo drops all edits, so the diameter returns to the
            // example's own value.
            setup.Undo();
            Assert.False(setup.IsChanged);
            Assert.NotEqual(20, pipe.OuterDiameter.Value);

            pipe.OuterDiameter.Value = 250;
            setup.Apply();
            Assert.False(setup.IsChanged);
            Assert.Equal(250, pipe.OuterDiameter.Value);
            // After Apply, 250 is the new base: Undo drops the 300 and returns to 250, not to the
            // loaded value.
            pipe.OuterDiameter.Value = 300;
            setup.Undo();
            Assert.Equal(250, pipe.OuterDiameter.Value, 6);
        }
    

        [Theory]
        [InlineData(20.0, true)]
        [InlineData(1000.0, false)]
        [InlineData(4000.0, true)]
        public void AValueOutsideItsPhysicalLimitsIsRefusedWithAnError(double soundSpeed, bool refused)
        {
            // The expected results bound the accepted sound speed between 20 and 4000. 1000 is
            // kept, and both ends are refused with an error on the value itself.
            var setup = LoadExample(TestFactory.CreateLogic(), 0);
            var fluid = setup.LogicDefinitions.Fluids.OtherFluids.First();

            fluid.SoundSpeedMin.Value = soundSpeed;

            Assert.Equal(refused, fluid.SoundSpeedMin.HasErrorMessages);
        }

        [Fact]
        public void TasksPointsCalculationChannelsAndSensorsAreAddedAndRemovedAndUndoRestoresTheSetup()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            // Two physical channels, two calculation channels and one sample: the file loads with
            // two tasks of one point each.
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 2, 2, 1.0)));
            var setup = connection.DeviceData.CurrentSetup.LogicSetup;
            var tasks = setup.MeasurementTasks;
            Assert.Equal(2, tasks.MeasurementTasks.Count());
            var first = tasks.MeasurementTasks.First();
            var point = first.MeasurementPoints.Single();

            // Removing the last task frees its channel B, which then shows among the inactive
            // physical channels.
            Assert.True(tasks.Remove(tasks.MeasurementTasks.Last()));
            Assert.Single(tasks.MeasurementTasks);
            Assert.Equal(new[] { "B" }, setup.AllInactivePhysicalChannelNames);
            Assert.True(setup.IsChanged);

            // Two sensors on one point are combined by a calculation channel taken from the inactive ones.
            Assert.Equal(EAddSensorOperationResult.Success, first.AddSensorToMeasurementPoint(point, "B", c => EAddSensorConflictResolution.AbortConflicts));
            Assert.Empty(setup.AllInactivePhysicalChannelNames);
            // Y went to the point, which leaves Z as the only inactive calculation channel.
            Assert.Equal(new[] { "Z" }, setup.AllInactiveCalculationChannelsNames);
            Assert.True(first.RemoveSensorFromMeasurementPoint(point, "B"));

            // Add gives a new task with no points, which gets a point and calculation channel Z
            // before both are removed again.
            tasks.Add();
            var added = tasks.MeasurementTasks.Last();
            Assert.True(added.AddUltrasonicMeasurementPoint());
            Assert.True(added.AddCalculationChannel("Z"));
            Assert.Single(added.CalculationChannels);
            Assert.True(added.RemoveCalculationChannel(added.CalculationChannels.Single()));
            Assert.True(added.RemoveMeasurementPoint(added.MeasurementPoints.Single()));
            Assert.Empty(added.MeasurementPoints);

            // One Undo reverses every step since loading, including the removed task, the sensor
            // changes and the added task; B is in use again and nothing counts as changed.
            setup.Undo();
            Assert.Equal(2, setup.MeasurementTasks.MeasurementTasks.Count());
            Assert.All(setup.MeasurementTasks.MeasurementTasks, t => Assert.Single(t.MeasurementPoints));
            Assert.Empty(setup.AllInactivePhysicalChannelNames);
            Assert.False(setup.IsChanged);
        }

        [Fact]
        public void InReaderModeTheSetupIsReadOnlyAndRefusesEdits()
        {
            // Reader mode is chosen when the Logic is created, and the example then loads
            // read-only.
            var setup = LoadExample(TestFactory.CreateLogic(readerMode: true), 3);
            var tasks = setup.MeasurementTasks;
            var first = tasks.MeasurementTasks.First();

            Assert.True(setup.IsReadOnly);
            Assert.True(FirstPipe(setup).OuterDiameter.IsReadOnly);
            // Add returns nothing, so the unchanged count of two is the only sign that it was
            // ignored.
            tasks.Add();
            Assert.Equal(2, tasks.MeasurementTasks.Count());
            Assert.False(tasks.Remove(first));
            Assert.False(first.RemoveMeasurementPoint(first.MeasurementPoints.Single()));
            // The refused edits leave IsChanged off.
            Assert.False(setup.IsChanged);
        }

        /// <summary>Task 1: points A (volume flow) and B (mass flow) joined by Y; task 2: C joined by Z; D inactive.</summary>
        private static ILogicSetup LoadTwoCalculationTasks()
        {
            // Measurements.Setup builds a setup with four physical and two calculation channels,
            // and the lambda edits the generated model before it becomes a blob.
            var blob = Measurements.Setup(4, 2, s =>
            {
                s.PhysicalChannels[1].PrimaryResultAndUnits.PrimaryMeasResult_ENUM = (uint)LordeNo.Contracts.Common.EPrimaryResultId.MassFlow;
                s.PhysicalChannels[3].IDandNames.isActive = false;
                for (int i = 0; i < 2; i++)
                    s.CalculationChannels[i].IDandNames.isActive = true;
                s.CalculationChannels[0].Calculation[0].Nodes[0].SourceChannel = "A";
                s.CalculationChannels[0].Calculation[0].Nodes[1].SourceChannel = "B";
                s.CalculationChannels[1].Calculation[0].Nodes[0].SourceChannel = "C";
            });
            var connection = TestFactory.CreateLogic().Connections.First();
            // The file also carries one volume flow series on channel A.
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", blob, new Measurements.Series(0, LordeNo.Contracts.Common.ELoggerCol.VolumeFlow, 1.0))));
            return connection.DeviceData.CurrentSetup.LogicSetup;
        }

        [Fact]
        public void APointAddedToATaskWhosePointsDisagreeKeepsItsOwnResult()
        {
            var task = LoadTwoCalculationTasks().MeasurementTasks.MeasurementTasks.First();
            // With A on volume flow and B on mass flow, the task has no common result and reports
            // Invalid.
            Assert.Equal(LordeNo.Contracts.Common.EPrimaryResultId.Invalid, task.SecondaryMeasurementTaskType.Value);

            Assert.True(task.AddUltrasonicMeasurementPoint());
            // The new point takes volume flow instead of the task's Invalid.
            Assert.Equal(LordeNo.Contracts.Common.EPrimaryResultId.VolumeFlow, task.MeasurementPoints.Last().Measure.PrimaryMeasureResult.Value);
        }

        [Fact]
        public void ATaskDoesNotRemoveTheCalculationChannelOfAnotherTask()
        {
            var setup = LoadTwoCalculationTasks();
            var first = setup.MeasurementTasks.MeasurementTasks.First();
            var other = setup.MeasurementTasks.MeasurementTasks.Last().CalculationChannels.Single();

            // Z belongs to the second task, so the first task's call returns false and Z is not
            // freed.
            Assert.False(first.RemoveCalculationChannel(other));
            Assert.Empty(setup.AllInactiveCalculationChannelsNames);
        }

        /// <summary>Channels A and B, calculation channels as given; the second task is removed, so B is free.</summary>
        private static ILogicMeasurementTask LoadOnePointAndAFreeSensor(int calculationChannels, out ILogicSetup setup)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 2, calculationChannels, 1.0)));
            setup = connection.DeviceData.CurrentSetup.LogicSetup;
            var tasks = setup.MeasurementTasks;
            // Removing the second task leaves one task with a single point on A, and B inactive.
            Assert.True(tasks.Remove(tasks.MeasurementTasks.Last()));
            return tasks.MeasurementTasks.Single();
        }

        [Fact]
        public void ASensorThatFindsNoFreeCalculationChannelIsNotAdded()
        {
            ILogicSetup setup;
            var task = LoadOnePointAndAFreeSensor(0, out setup);
            // The cast exposes UsedPhysicalChannels and the transducer list, and it throws if the
            // point is of another kind.
            var point = (ILogicUltraSonicMeasurementPoint)task.MeasurementPoints.Single();

            // With no calculation channel to join the two sensors, the add fails and nothing
            // changes: B stays inactive and the point keeps its one transducer on A.
            Assert.Equal(EAddSensorOperationResult.Failed, task.AddSensorToMeasurementPoint(point, "B", c => EAddSensorConflictResolution.AbortConflicts));
            Assert.Equal(new[] { "B" }, setup.AllInactivePhysicalChannelNames);
            Assert.Equal(new[] { "A" }, point.UsedPhysicalChannels);
            Assert.Single(point.PipeAndTransducers.Transducers);
        }

        [Fact]
        public void TheCalculationChannelOfAPointIsFreedWithItAndLeftToOthersOnceFreed()
        {
            ILogicSetup setup;
            var task = LoadOnePointAndAFreeSensor(2, out setup);
            var point = task.MeasurementPoints.Single();
            Func<AddSensorConflicts, EAddSensorConflictResolution> abort = c => EAddSensorConflictResolution.AbortConflicts;

            // Y, taken for the second sensor, is freed with the point.
            Assert.Equal(EAddSensorOperationResult.Success, task.AddSensorToMeasurementPoint(point, "B", abort));
            Assert.True(task.RemoveMeasurementPoint(point));
            Assert.Equal(new[] { "Y", "Z" }, setup.AllInactiveCalculationChannelsNames);

            // Freed by removing the sensor, Y stays with the task that takes it next.
            Assert.True(task.AddUltrasonicMeasurementPoint());
            point = task.MeasurementPoints.Single();
            Assert.Equal(EAddSensorOperationResult.Success, task.AddSensorToMeasurementPoint(point, "B", abort));
            Assert.True(task.RemoveSensorFromMeasurementPoint(point, "B"));
            // AddCalculationChannel succeeds here because removing sensor B freed Y.
            Assert.True(task.AddCalculationChannel("Y"));
            Assert.True(task.RemoveMeasurementPoint(point));
            // Unlike a channel taken for a sensor, Y added to the task is not freed with the
            // point, so only Z is inactive.
            Assert.Equal(new[] { "Z" }, setup.AllInactiveCalculationChannelsNames);
        }
}
}
