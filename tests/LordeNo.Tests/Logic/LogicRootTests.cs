/*
 * Tests of the Logic's connection list on Logics made by TestFactory.CreateLogic. A fresh Logic
 * holds one real connection followed by the virtual one. Adding, reordering, activating and
 * removing connections keep the virtual connection at the end. A virtual data set can still be
 * toggled after it has been dropped from VirtualDeviceData.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>The Logic root and its connection list.</summary>
    public class LogicRootTests
    {
        [Fact]
        public void LogicStartsWithOneRealConnectionBeforeTheVirtualOne()
        {
            var logic = TestFactory.CreateLogic();

            // Two entries: the single real connection and the virtual one.
            Assert.Equal(2, logic.Connections.Count());
            Assert.False(logic.Connections.First().IsVirtualConnection);
            Assert.Same(logic.VirtualConnection, logic.Connections.Last());
            // The real connection starts out active.
            Assert.Same(logic.Connections.First(), logic.ActiveConnection);
            Assert.NotNull(logic.EditStateValueProvider);
            Assert.NotNull(logic.SendSetupTargetsManager);
            Assert.NotEmpty(logic.StandardExampleSetups);
        }

        [Fact]
        public void ConnectionsAreAddedRemovedActivatedAndReorderedWithTheVirtualConnectionLast()
        {
            var logic = TestFactory.CreateLogic();
            var first = logic.Connections.First();
            // Each AddConnection puts the new connection in front of the virtual one and makes it
            // active, so the second added connection is active afterwards.
            logic.AddConnection();
            logic.AddConnection();
            // Indices 1 and 2 are the two added connections, because the virtual connection stays
            // at the end.
            var second = logic.Connections.ElementAt(1);
            var third = logic.Connections.ElementAt(2);
            Assert.Same(third, logic.ActiveConnection);

            // The order lists only real connections; the virtual connection is placed after them,
            // as the next assertion shows.
            logic.SynchronizeConnectionOrder(new[] { third, first, second });
            Assert.Equal(new[] { third, first, second, (ILogicConnection)logic.VirtualConnection }, logic.Connections.ToArray());

            logic.ActivateConnection(first);
            Assert.Same(first, logic.ActiveConnection);
            logic.RemoveConnection(first);
            // The neighbour in front of the removed active connection becomes active.
            Assert.Same(third, logic.ActiveConnection);
            Assert.Equal(new[] { third, second, (ILogicConnection)logic.VirtualConnection }, logic.Connections.ToArray());

            // The virtual connection is never removed; removing the last real one adds a fresh one.
            logic.RemoveConnection(logic.VirtualConnection);
            // With first already gone, removing third leaves second as the only real connection;
            // removing second as well makes the Logic add a fresh one.
            logic.RemoveConnection(third);
            logic.RemoveConnection(second);
            // Two entries again: the new real connection and the virtual one.
            Assert.Equal(2, logic.Connections.Count());
            Assert.True(logic.Connections.Last().IsVirtualConnection);
            Assert.DoesNotContain(second, logic.Connections);
        }

        [Fact]
        public void AVirtualDataSetStillHeldAfterItsRemovalCanBeToggled()
        {
            var logic = TestFactory.CreateLogic();
            // Loading a file on the first connection makes virtual data sets appear in the virtual
            // connection's device data.
            Assert.Equal(LordeNo.Contracts.DataSource.ELoadDeviceDataResult.Success, Measurements.Load(logic.Connections.First(), Measurements.File(".fluxus", 1, 0, 1.0, 2.0)));
            var deviceData = (LordeNo.Logic.VirtualDeviceData)logic.VirtualConnection.VirtualDeviceData;
            var set = deviceData.VirtualDataSets.Last();

            // The set is removed by way of its real data set, and that takes its virtual wrapper
            // out of VirtualDataSets.
            deviceData.RemoveDataSet(set.RealDataSet);
            Assert.DoesNotContain(set, deviceData.VirtualDataSets);
            // Toggling the detached set must not throw; the test passes if this line completes.
            set.IsEnabled = !set.IsEnabled;
        }
    }
}
