using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>Job 4: opening a measurement file on a connection.</summary>
    public class MeasurementFileTests
    {
        [Fact]
        public void AMeasurementFileOpensWithItsSetupAndDataSet()
        {
            var logic = TestFactory.CreateLogic();
            var connection = logic.Connections.First();
            var file = Measurements.File(".fluxus", 2, 1, 1.5, 2.5, 3.5);

            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, file));

            Assert.Equal(ELogicConnectionState.FileActive, connection.ConnectionState);
            var dataSet = connection.DeviceData.DataSets.Single();
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, dataSet.Points.Select(p => p.Values[0]));
            Assert.Equal(new[] { "A", "B" }, connection.DeviceData.CurrentSetup.LogicSetup.PhysicalChannelsNames);
            Assert.Equal(new[] { "Y" }, connection.DeviceData.CurrentSetup.LogicSetup.CalculationChannelsNames);
        }
    }
}
