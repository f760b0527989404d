/*
 * Tests that open measurement files made by Measurements.File on the first connection of a fresh
 * Logic. Loading is followed through the connection state, the data set's points, the setup's
 * channel names and the playback window. Several save forms are written and reloaded, an Excel
 * report is reopened like a measurement file, and the active data set is played back as a
 * simulation.
 */
using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Tests.DataSource;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>Opening a measurement file on a connection.</summary>
    public class MeasurementFileTests
    {
        [Fact]
        public void AMeasurementFileOpensWithItsSetupAndDataSet()
        {
            var logic = TestFactory.CreateLogic();
            var connection = logic.Connections.First();
            // Two physical channels A and B, one calculation channel Y, and three volume flow
            // points on channel A, one second apart.
            var file = Measurements.File(".fluxus", 2, 1, 1.5, 2.5, 3.5);

            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, file));

            Assert.Equal(ELogicConnectionState.FileActive, connection.ConnectionState);
            var dataSet = connection.DeviceData.DataSets.Single();
            // Values[0] is the single series, the volume flow of channel A.
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, dataSet.Points.Select(p => p.Values[0]));
            Assert.Equal(new[] { "A", "B" }, connection.DeviceData.CurrentSetup.LogicSetup.PhysicalChannelsNames);
            Assert.Equal(new[] { "Y" }, connection.DeviceData.CurrentSetup.LogicSetup.CalculationChannelsNames);
        }
    

        [Fact]
        public void TheSmallestPlaybackWindowOfATwelveSecondLogIsOneMinute()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.5, 2.5)));
            var dataSet = connection.DeviceData.DataSets.Single();
            // The storage rate is set to 12 in its default unit before the selection is activated,
            // so the window is derived from that rate.
            dataSet.LogicSetup.GlobalSettings.LoggerSettings.Logger.RateAndActivation.StorageRate.ValueInDefaultUnit = 12;

            dataSet.Selection.IsActive = true;

            // The first live range offered for this rate is one minute.
            Assert.Equal(TimeSpan.FromMinutes(1), connection.DeviceData.Selection.TimeRange.LiveRanges.First());
        }

        [Fact]
        public void DeviceDataSetupAndDataSetAreSaved()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 2, 0, 1.5, 2.5)));
            var deviceData = connection.DeviceData;
            // Four temporary files: full device data, setup only, snaps text and attached FLX
            // data.
            var all = Setups.TempFile(".fluxus");
            var setupOnly = Setups.TempFile(".fluxus");
            var snaps = Setups.TempFile(".txt");
            var attached = Setups.TempFile(".flx");

            Assert.True(deviceData.Save(all));
            Assert.True(deviceData.CurrentSetup.LogicSetup.Save(setupOnly));
            Assert.True(deviceData.SaveSnaps(snaps));
            // This should give back exactly the bytes Measurements.File attached through
            // SetV25Data.
            Assert.True(deviceData.SaveAttachedFLXData(attached));
            var stream = new MemoryStream();
            // The data set alone in Fluxus format; it is written to a file and loaded further
            // down.
            deviceData.DataSets.Single().ToStream(FluxusDataFormat.FluxusFormat, stream);

            Assert.Equal(Setups.SnapText, File.ReadAllText(snaps));
            Assert.Equal(Measurements.AttachedData, File.ReadAllBytes(attached));
            // One connection loads three files in turn, and each load replaces what the previous
            // one brought.
            var reloaded = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, all));
            Assert.Equal(new[] { 1.5, 2.5 }, reloaded.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]));
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, setupOnly));
            // A setup-only file leaves the connection with no data sets, while its channel names
            // still load.
            Assert.Empty(reloaded.DeviceData.DataSets);
            Assert.Equal(new[] { "A", "B" }, reloaded.DeviceData.CurrentSetup.LogicSetup.PhysicalChannelsNames);
            var streamed = Setups.TempFile(".fluxus");
            File.WriteAllBytes(streamed, stream.ToArray());
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, streamed));
            Assert.Equal(new[] { 1.5, 2.5 }, reloaded.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]));
        }

        [Fact]
        public void AnExcelReportCarriesItsMeasurementAndOpensLikeTheMeasurementFile()
        {
            var logic = TestFactory.CreateLogic();
            var connection = logic.Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.5, 2.5, 3.5)));
            var deviceData = connection.DeviceData;
            // An active selection gives the report a data set to embed.
            deviceData.DataSets.Single().Selection.IsActive = true;
            // The setting is changed on the first Logic's configuration before the next
            // CreateLogic replaces LastFactory.
            TestFactory.LastFactory.Config.CurrentConfiguration.ReportView.EmbedOriginalData = true;
            var report = Setups.TempFile(".xls");

            Assert.True(deviceData.WriteExcelReport(new ReportDiagrams(), report));

            var opened = TestFactory.CreateLogic().Connections.First();
            // The .xls report loads through the same LoadFile call as a .fluxus file.
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(opened, report));
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, opened.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]));
            // The report embeds the selected data set (with its setup), not the device's current setup.
            Assert.Equal(new[] { "A" }, opened.DeviceData.DataSets.Single().LogicSetup.PhysicalChannelsNames);
        }

        /// <summary>Simulation playback of the active data set through Connection.Simulation.</summary>
        [Fact]
        public void TheActiveDataSetIsPlayedBackThroughTheConnectionsSimulation()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            // Six points with values 0 to 5, one second apart.
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 0, 1, 2, 3, 4, 5)));
            var dataSet = connection.DeviceData.DataSets.Single();
            // Simulation is offered only once a data set is active.
            Assert.False(connection.IsSimulationSupported);
            dataSet.Selection.IsActive = true;
            Assert.True(connection.IsSimulationSupported);
            var simulation = connection.Simulation;

            simulation.Start();
            Assert.Equal(ELogicConnectionState.FileSimulationRunning, connection.ConnectionState);
            // Paused from the delivery itself, so no tick can run between the check and the pause.
            EventHandler<DataPointsEventArgs> pause = null;
            pause = (sender, args) =>
            {
                // Waits until at least two points have been delivered.
                if (dataSet.Points.Count() < 2) return;
                // Unsubscribes before pausing so the handler acts only once.
                dataSet.PointsAdded -= pause;
                simulation.Pause();
            };
            dataSet.PointsAdded += pause;
            // Speed is set after the handler is attached, so no delivery is missed.
            simulation.SetSpeed(10);
            LordeNo.Tests.DataProvider.ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.FileSimulationPaused);
            Assert.Equal(EDataSetLiveState.Simulation, dataSet.Selection.LiveState);
            // Fewer than all six points shows that playback stopped partway.
            Assert.True(dataSet.Points.Count() < 6);

            // Starting again resumes from the pause and plays to the end. The connection then
            // returns to FileActive, and all six values are present in order.
            simulation.Start();
            LordeNo.Tests.DataProvider.ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.FileActive);
            Assert.Equal(ESimulationState.Stopped, simulation.SimulationState);
            Assert.Equal(EDataSetLiveState.None, dataSet.Selection.LiveState);
            Assert.Equal(new[] { 0.0, 1, 2, 3, 4, 5 }, dataSet.Points.Select(p => p.Values[0]));
        }
    }
}
