/*
 * Simulation tests load a saved measurement file through the provider and replay it. They cover
 * pausing, resuming and stopping, and check that every point ends up in the data set in time
 * order. The other tests cover the firmware updater's config text and the V25 COM path, where
 * every read fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common;
using LordeNo.Tests.DataSource;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class SimulationAndNativeTests
    {
        /// <summary>
        /// Loads a measurement file of one data set with six points one second apart.
        /// </summary>
        private static IDataSet LoadDataSet(IDataProvider provider, out DateTime[] times)
        {
            // The data set is built in memory and saved, then loaded through the provider into a
            // fresh IDeviceData. This way the simulation runs on data that passed LoadFile.
            var data = new DeviceDataFactory().Create();
            Assert.True(data.SetCurrentSetup(Setups.Make(1, EPrimaryResultId.VolumeFlow)));
            IDataSet set = data.AddDataSet();
            set.AddSeries(set.Setup.Channels.First(), ELoggerCol.VolumeFlow);
            times = Enumerable.Range(0, 6).Select(i => new DateTime(2024, 3, 1, 12, 0, i)).ToArray();
            foreach (var time in times)
            {
                // Each point stores its seconds value, 0 to 5, as the flow value in the single
                // series.
                set.AddPoint(time, false, new[] { ELogValueState.Valid }, new[] { (double)time.Second });
            }
            string file = Setups.TempFile(".fluxus");
            Assert.True(data.Save(file));

            var loaded = new DeviceDataFactory().Create();
            var result = ConnectedDevice.Wait<ELoadDeviceDataResult>(done => provider.LoadFile(file, loaded, done));
            // The file is deleted before the result is checked, so a failed load leaves no temp
            // file behind.
            File.Delete(file);
            Assert.Equal(ELoadDeviceDataResult.Success, result);
            return loaded.DataSets.Single();
        }

        [Fact]
        public void Simulation_PlaysTheLoadedDataSetBackInOrder()
        {
            var provider = new LordeNo.DataProvider.DataProvider();
            DateTime[] times;
            IDataSet set = LoadDataSet(provider, out times);
            ISimulationControl simulation = provider.InitializeSimulation(set);

            simulation.Start();
            Assert.Equal(ESimulationState.Running, simulation.SimulationState);
            // Paused from the delivery itself, so no tick can run between the check and the pause.
            EventHandler<DataPointsEventArgs> pause = null;
            // The handler waits for at least two points, then unsubscribes itself before pausing,
            // so it pauses once.
            pause = (sender, args) =>
            {
                if (set.Points.Count() < 2) return;
                set.PointsAdded -= pause;
                simulation.Pause();
            };
            set.PointsAdded += pause;
            // Ten times faster: the 200 ms minimum interval then delivers two points per tick.
            simulation.SetSpeed(10);
            ConnectedDevice.WaitUntil(() => simulation.SimulationState == ESimulationState.Paused);

            // Any point that arrives while paused would change this count during the 500 ms sleep.
            int delivered = set.Points.Count();
            Thread.Sleep(500);
            Assert.Equal(delivered, set.Points.Count());
            // Fewer than six points shows the pause came before the end of playback.
            Assert.True(delivered < times.Length);

            simulation.Start();
            ConnectedDevice.WaitUntil(() => simulation.SimulationState == ESimulationState.Stopped);
            // After resuming, the run must end Stopped with all six timestamps in their original
            // order.
            Assert.Equal(times, set.Points.Select(p => p.DateTime));
        }

        [Fact]
        public void Simulation_StopReturnsTheUndeliveredPoints()
        {
            var provider = new LordeNo.DataProvider.DataProvider();
            DateTime[] times;
            IDataSet set = LoadDataSet(provider, out times);
            ISimulationControl simulation = provider.InitializeSimulation(set);

            simulation.Start();
            // Stop right after Start still puts all six points into the set, the undelivered ones
            // included.
            simulation.Stop();

            Assert.Equal(ESimulationState.Stopped, simulation.SimulationState);
            Assert.Equal(times, set.Points.Select(p => p.DateTime));
        }

        [Theory]
        [InlineData(EFluxusConnectionKind.ARM_TCP, "Connection=Ethernet", "FlxAdrType=0", "FlxIP4Address=127.0.0.1", "FlxTCPport=1234")]
        [InlineData(EFluxusConnectionKind.ARM_USB, "Connection=USBHID", "FlxAdrType=1", "FlxURL=\r", "FlxTCPport=\r")]
        public void FirmwareUpdaterConfig_NamesTheConnection(EFluxusConnectionKind kind, params string[] lines)
        {
            // The second argument is true in both cases; the output is checked only for the listed
            // lines and its ending.
            string config = LordeNo.DataProvider.ArmFluxFirmwareUpdater.GetConfig(TestSettings.For(kind, 1234), true);

            Assert.All(lines, line => Assert.Contains(line, config));
            Assert.EndsWith("LANGUAGE_LANG=0x07", config);
        }

        [Fact]
        public void V25Com_ReadsThroughTheNativeImporterStandIn_AndReportsItsFailure()
        {
            using (var device = new ConnectedDevice(EFluxusConnectionKind.V25_COM))
            {
                // The COM port from the settings does not exist here, so the connection ends
                // Offline.
                device.Provider.Connect(TestSettings.For(EFluxusConnectionKind.V25_COM), (r, s) => { });
                device.WaitForState(EConnectionState.Offline);

                Assert.True(device.Control.IsReadCurrentSetupSupported);
                // The method groups fit Wait's Action<Action<DeviceResult>> shape directly, so
                // each read is awaited through its callback.
                Assert.Equal(DeviceResult.Failure, ConnectedDevice.Wait<DeviceResult>(device.Control.ReadCurrentSetup));
                Assert.Equal(DeviceResult.Failure, ConnectedDevice.Wait<DeviceResult>(device.Control.ReadLogger));
                // The failed setup read leaves CurrentSetup null.
                Assert.Null(device.Data.CurrentSetup);
            }
        }
    }
}
