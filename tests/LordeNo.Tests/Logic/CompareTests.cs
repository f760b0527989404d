/*
 * Compares setups with the match engine. Two separate loads of the same file are made to differ in
 * one value, in one channel, or by one missing measurement point, and the match must report
 * exactly that difference. CreateMatch takes the reference and the compared setups and marks
 * HasDifferences on the reference's values and containers. The match keeps matching after later
 * edits until it is disposed.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.MatchEngine;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>Comparing setups with the match engine and the differences table.</summary>
    public class CompareTests
    {
        /// <summary>
        /// Each call builds a new Logic, so two calls on one file give two separate but equal
        /// setups.
        /// </summary>
        private static LogicSetup LoadSetup(string file)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(LordeNo.Contracts.DataSource.ELoadDeviceDataResult.Success, Measurements.Load(connection, file));
            return (LogicSetup)connection.DeviceData.CurrentSetup.LogicSetup;
        }

        private static ILogicPipe PipeOf(ILogicSetup setup, string channelId = "A")
        {
            // Points of all tasks are flattened, and Single fails if the channel id has no point
            // or more than one.
            return setup.MeasurementTasks.MeasurementTasks.SelectMany(t => t.UltraSonicMeasurementPoints).Single(p => p.ChannelId == channelId).PipeAndTransducers.Pipe;
        }

        [Fact]
        public void TwoSetupsDifferingInOneValueGiveExactlyThatDifference()
        {
            var file = Measurements.File(".fluxus", 1, 0, 1.0);
            var reference = LoadSetup(file);
            var compared = LoadSetup(file);
            // The only edit: channel A's pipe outer diameter in the compared setup becomes 120.
            PipeOf(compared).OuterDiameter.Value = 120;

            var match = HierarchyMatcher<IMatchableTransmitterValue>.CreateMatch(reference, new[] { compared });

            // The pipe facade the view shows stands over the channel's pipe proxy, whose value is matched.
            var difference = match.Differences.Cast<IValueContentDifference<IMatchableTransmitterValue>>().Single();
            Assert.Equal(DifferenceType.DifferentValue, difference.DifferenceType);
            Assert.Equal(PipeOf(reference).OuterDiameter.LocalizedName, difference.ReferenceValue.LocalizedName);
            Assert.IsType<PipeProxy>(difference.ReferenceValue.Container);
            // The mark reaches the setup and the changed value, but not an unchanged sibling such
            // as Roughness.
            Assert.True(reference.HasDifferences);
            Assert.True(PipeOf(reference).OuterDiameter.HasDifferences);
            Assert.False(PipeOf(reference).Roughness.HasDifferences);

            // CalculateDifferences builds the table rows. The value row holds the same object as
            // the match's reference value, and its single comparison entry holds the matched
            // value.
            var rows = reference.CalculateDifferences().Differences.ToArray();
            var valueRow = rows.Single(r => r.ReferenceItem is ITransmitterValueBase);
            Assert.Same(difference.ReferenceValue, valueRow.ReferenceItem);
            Assert.True(valueRow.ComparisonValues.Single().IsDifferentToReference);
            Assert.Same(difference.MatchedValue, valueRow.ComparisonValues.Single().Item);

            // An edit of the reference is matched again: made equal, the difference is gone.
            PipeOf(reference).OuterDiameter.Value = 120;
            Assert.Empty(match.Differences);
            Assert.False(reference.HasDifferences);
            match.Dispose();
        }

        [Fact]
        public void AChangeInTheSecondChannelOfATwoChannelSetupIsFound()
        {
            var file = Measurements.File(".fluxus", 2, 0, 1.0);
            var reference = LoadSetup(file);
            var compared = LoadSetup(file);
            PipeOf(compared, "B").OuterDiameter.Value = 120;

            var match = HierarchyMatcher<IMatchableTransmitterValue>.CreateMatch(reference, new[] { compared });

            // Each channel and task has a container of its own ("ChannelContainer {0}" with the channel id).
            var difference = match.Differences.Cast<IValueContentDifference<IMatchableTransmitterValue>>().Single();
            Assert.Equal(DifferenceType.DifferentValue, difference.DifferenceType);
            Assert.True(PipeOf(reference, "B").OuterDiameter.HasDifferences);
            // Only channel B's value is marked; A's value of the same name is not.
            Assert.False(PipeOf(reference, "A").OuterDiameter.HasDifferences);
            match.Dispose();
        }

        [Fact]
        public void AContainerMissingInTheReferenceIsMarked()
        {
            var file = Measurements.File(".fluxus", 1, 0, 1.0);
            var reference = LoadSetup(file);
            var compared = LoadSetup(file);
            var task = reference.MeasurementTasks.MeasurementTasks.Single();
            // Removing the point from the reference leaves the compared setup with a point the
            // reference task lacks.
            Assert.True(task.RemoveMeasurementPoint(task.MeasurementPoints.Single()));

            var match = HierarchyMatcher<IMatchableTransmitterValue>.CreateMatch(reference, new[] { compared });

            var missing = match.Differences.OfType<IMissingChildContainerDifference<IMatchableTransmitterValue>>().Single();
            Assert.Equal(DifferenceType.MissingChildContainer, missing.DifferenceType);
            // The difference names the reference task as the container lacking the child, and the
            // compared setup's point as that child.
            Assert.Same(task, missing.ReferenceContainer);
            Assert.Same(compared.MeasurementTasks.MeasurementTasks.Single().MeasurementPoints.Single(), missing.MissingChildContainer);
            Assert.True(task.HasDifferences);
            match.Dispose();
        }
}
}
