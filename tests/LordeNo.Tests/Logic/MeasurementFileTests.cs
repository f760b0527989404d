using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Tests.DataSource;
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
    

        [Fact]
        public void DeviceDataSetupAndDataSetAreSaved()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 2, 0, 1.5, 2.5)));
            var deviceData = connection.DeviceData;
            var all = Setups.TempFile(".fluxus");
            var setupOnly = Setups.TempFile(".fluxus");
            var snaps = Setups.TempFile(".txt");
            var attached = Setups.TempFile(".flx");

            Assert.True(deviceData.Save(all));
            Assert.True(deviceData.CurrentSetup.LogicSetup.Save(setupOnly));
            Assert.True(deviceData.SaveSnaps(snaps));
            Assert.True(deviceData.SaveAttachedFLXData(attached));
            var stream = new MemoryStream();
            deviceData.DataSets.Single().ToStream(FluxusDataFormat.FluxusFormat, stream);

            Assert.Equal(Setups.SnapText, File.ReadAllText(snaps));
            Assert.Equal(Measurements.AttachedData, File.ReadAllBytes(attached));
            var reloaded = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, all));
            Assert.Equal(new[] { 1.5, 2.5 }, reloaded.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]));
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, setupOnly));
            Assert.Empty(reloaded.DeviceData.DataSets);
            Assert.Equal(new[] { "A", "B" }, reloaded.DeviceData.CurrentSetup.LogicSetup.PhysicalChannelsNames);
            var streamed = Setups.TempFile(".fluxus");
            File.WriteAllBytes(streamed, stream.ToArray());
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, streamed));
            Assert.Equal(new[] { 1.5, 2.5 }, reloaded.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]));
        }
}
}
