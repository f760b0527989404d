using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>Jobs 4 (example setup) and 8: the setup editing model over a loaded setup.</summary>
    public class SetupEditingTests
    {
        internal static LogicSetup LoadExample(global::LordeNo.Logic.Logic logic, int index = 0)
        {
            var connection = logic.Connections.First();
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener("/tmp/trace.txt"));
            System.Diagnostics.Trace.AutoFlush = true;
            connection.LoadStandardExampleSetup(logic.StandardExampleSetups.ElementAt(index));
            Assert.True(connection.DeviceData != null, "devicedata");
            Assert.True(connection.DeviceData.CurrentSetup != null, "currentsetup " + connection.DeviceData.DataSets.Count());
            Assert.NotNull(connection.DeviceData.CurrentSetup.LogicSetup);
            return (LogicSetup)connection.DeviceData.CurrentSetup.LogicSetup;
        }

        [Fact]
        public void AnExampleSetupOpensAsAnEditableSetup()
        {
            var logic = TestFactory.CreateLogic();
            var setup = LoadExample(logic);

            Assert.Equal(ELogicConnectionState.FileActive, logic.Connections.First().ConnectionState);
            Assert.NotEmpty(setup.MeasurementTasks.MeasurementTasks);
            Assert.NotEmpty(setup.AllActiveChannelsNames);
            Assert.False(setup.IsReadOnly);
            Assert.False(setup.IsChanged);
        }
    }
}
