/*
 * Tests the ARM TCP connection of ConnectedDevice against an ArmMeterStandIn meter reached on
 * meter.Port. One test runs each device job in turn: connect with program protection, setup read
 * and write, snaps, logger, device time, logger info, measurement, and a set of device commands.
 * The other test runs live monitoring. LoggerContent produces the logger file the meter serves, by
 * saving a small data set through the normal device-data code. ConnectedDevice.Wait turns each
 * callback-based job into a blocking call that returns the value passed to the callback.
 */
using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.DataSource.Common;
using LordeNo.Tests.DataSource;
using MeterStandIns;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class ArmJobsTests
    {
        /// <summary>
        /// A measurement file of one data set with three points, as the logger of a meter holds it.
        /// </summary>
        private static byte[] LoggerContent(byte[] setup)
        {
            // Starts from empty device data. SetCurrentSetup must accept the setup bytes before a
            // data set can be added.
            var data = new DeviceDataFactory().Create();
            Assert.True(data.SetCurrentSetup(setup));
            IDataSet set = data.AddDataSet();
            // One series, for the first channel of the setup, in the volume-flow column.
            set.AddSeries(set.Setup.Channels.First(), ELoggerCol.VolumeFlow);
            for (int i = 0; i < 3; i++)
            {
                // Three valid points one second apart, with the values 1.5, 2.5 and 3.5.
                set.AddPoint(new DateTime(2024, 3, 1, 12, 0, i), false, new[] { ELogValueState.Valid }, new[] { 1.5 + i });
            }
            // The data is saved to a temporary file, read back as bytes, and the file is deleted.
            // The bytes become what the meter hands out when the logger is read.
            string file = Setups.TempFile(".fluxus");
            Assert.True(data.Save(file));
            byte[] content = File.ReadAllBytes(file);
            File.Delete(file);
            return content;
        }

        [Fact]
        public void ArmTcp_SetupLoggerTimeProtectionMeasureAndCommands()
        {
            byte[] setup = Setups.Make(1, EPrimaryResultId.VolumeFlow);
            // Protected is set so that the connection reports program protection as enabled,
            // together with the meter's protection code.
            using (var meter = new ArmMeterStandIn { Setup = setup, Logger = LoggerContent(setup), Protected = true })
            using (var device = new ConnectedDevice(EFluxusConnectionKind.ARM_TCP))
            {
                IDeviceControl control = device.Control;
                // Connect returns a tuple, whose first item is the result.
                Assert.Equal(DeviceResult.Success, device.Connect(EFluxusConnectionKind.ARM_TCP, meter.Port).Item1);
                Assert.True(control.ProgramProtection.ProgramProtectionEnabled);
                Assert.Equal(meter.ProtectionCode, control.ProgramProtection.ProgramProtectionCodeString);

                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(control.ReadCurrentSetup));
                Assert.Equal("A", device.Data.CurrentSetup.Channels.First().ChannelID);

                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(control.WriteCurrentSetup));
                // The bytes the meter received must equal the ARM data that the current setup
                // produces.
                Assert.Equal(device.Data.CurrentSetup.UpdateAndGetArmFlxData(), meter.WrittenSetup);

                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(control.ReadSnaps));
                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(control.ReadLogger));
                // The logger read yields the single data set from LoggerContent with its three
                // points.
                Assert.Equal(3, device.Data.DataSets.Single().Points.Count());

                // GetDeviceTime reports both a result and a time. They are packed into a tuple so
                // that Wait can return both.
                var time = ConnectedDevice.Wait<Tuple<DeviceResult, DateTime>>(done => control.GetDeviceTime((r, t) => done(Tuple.Create(r, t))));
                Assert.Equal(meter.Time, time.Item2);
                var newTime = new DateTime(2025, 6, 7, 8, 9, 10);
                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(done => control.SetDeviceTime(newTime, done)));
                Assert.Equal(newTime, meter.Time);

                var loggerInfo = ConnectedDevice.Wait<ILoggerInfos>(done => control.GetLoggerInfo((r, i) => done(i)));
                // These are the capacity and the time to full that the meter's logger answer is
                // expected to carry.
                Assert.Equal(60.0, loggerInfo.RemainingCapacityPercent);
                Assert.Equal(new TimeSpan(10, 20, 30), loggerInfo.RemainingTimeToFull);

                // StartMeasure's callback also gets the problems found, but only the result is
                // handed to Wait.
                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(done => control.StartMeasure((r, problems) => done(r))));
                Assert.True(meter.Measuring);
                Assert.Equal(MeasureMode.Running, control.MeasureInfos.MeasureMode);
                Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(control.StopMeasure));
                Assert.False(meter.Measuring);

                foreach (var command in new[] { DeviceCommand.StartTotalizer, DeviceCommand.StopTotalizer, DeviceCommand.ResetTotalizer,
                                                DeviceCommand.MakeSnap, DeviceCommand.DeleteSnaps, DeviceCommand.DeleteDataSets, DeviceCommand.DeleteAll })
                {
                    // Every command is sent with the same parameters: channel A and On.
                    var parameters = new CommandParameters(EFluxusArgument.ChannelA, EFluxusArgument.On);
                    Assert.Equal(DeviceResult.Success, ConnectedDevice.Wait<DeviceResult>(done => control.SendCommand(command, parameters, done)));
                }
                // The first five bytes of each command the meter received, as hyphen-separated hex
                // text for the checks below.
                var sent = meter.Received.Select(c => BitConverter.ToString(c.Take(5).ToArray())).ToList();
                Assert.Contains("43-0E-0C-41-01", sent); // start totalizer of channel A
                Assert.Contains("43-0E-0C-41-02", sent); // stop totalizer
                Assert.Contains("43-0E-08-41-2B", sent); // reset totalizer
                Assert.Contains("43-0E-04-41-00", sent); // make a snap of channel A
                Assert.Contains("43-0E-05-00-00", sent); // delete snaps
                Assert.Contains("43-0D-05-00-00", sent); // delete data sets
                Assert.Contains("43-0D-04-00-00", sent); // delete all
            }
        }

        [Fact]
        public void ArmTcp_LiveScan_StartsTheMeasurementAndAddsResultLinesAsPoints()
        {
            using (var meter = new ArmMeterStandIn { Setup = Setups.Make(1, EPrimaryResultId.VolumeFlow) })
            using (var device = new ConnectedDevice(EFluxusConnectionKind.ARM_TCP))
            {
                // The two lines the meter answers during the scan.
                meter.ResultLines = new[] { MonitoringTests.Chunk("A CFV=00002040"), MonitoringTests.Chunk("A SAV=0000803F") };
                Assert.Equal(DeviceResult.Success, device.Connect(EFluxusConnectionKind.ARM_TCP, meter.Port).Item1);

                // Starting the monitoring also starts the measurement on the meter and reads the
                // current setup.
                var started = ConnectedDevice.Wait<MonitoringMode>(done => device.Control.StartMonitoring((r, m) => done(m)));

                Assert.Equal(MonitoringMode.Running, started);
                Assert.True(meter.Measuring);
                Assert.NotNull(device.Data.CurrentSetup);
                var dataSet = device.Data.DataSets.Last();
                // WaitUntil polls until the scan has added at least three points.
                ConnectedDevice.WaitUntil(() => dataSet.Points.Count() >= 3);
                // One series for each of the two result lines.
                Assert.Equal(2, dataSet.Series.Count());
                Assert.True(device.Control.MonitoringStatistics.ReadDataPoints >= 3);

                // Stopping the monitoring also stops the measurement on the meter.
                var stopped = ConnectedDevice.Wait<MonitoringMode>(done => device.Control.StopMonitoring(byMonitoring => byMonitoring, (r, m) => done(m)));
                Assert.Equal(MonitoringMode.Stopped, stopped);
                Assert.False(meter.Measuring);
            }
        }
    }
}
