/*
 * Runs a Logic connection against a meter object listening on a local TCP port. The tests cover
 * connecting, the operations on ActiveDevice, monitoring, restoring a file's setup with conflicts,
 * and sending a setup to another open connection. Operations answer through callbacks, so each
 * step blocks on ConnectedDevice.Wait for the callback's value or on WaitUntil for a connection
 * state. Connect must follow TestFactory.CreateLogic, since it edits the configuration of the last
 * factory created. Files built by Measurements supply the meter's logger bytes and the restore
 * sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Tests.DataProvider;
using MeterStandIns;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>
    /// A Logic connection to a meter through the data provider (ARM TCP against the meter stand-in),
    /// the device operations of DeviceControl, a restore with conflicts and sending a setup to an open connection.
    /// </summary>
    public class DeviceConnectionTests
    {
        /// <summary>
        /// Builds a measurement file with one VolumeFlow series of the given values, keeps its
        /// bytes and deletes the file; the bytes become the meter's logger.
        /// </summary>
        private static byte[] FileContent(byte[] setup, params double[] volumeFlows)
        {
            string file = Measurements.File(".fluxus", setup, new Measurements.Series(0, ELoggerCol.VolumeFlow, volumeFlows));
            byte[] content = File.ReadAllBytes(file);
            File.Delete(file);
            return content;
        }

        /// <summary>Points the configuration's ARM TCP settings at the stand-in and connects the active connection.</summary>
        internal static ILogicConnection Connect(global::LordeNo.Logic.Logic logic, ArmMeterStandIn meter)
        {
            // LastFactory is the factory of the latest CreateLogic call, so this has to run after
            // creating the logic being connected.
            IArm_TCP tcp = TestFactory.LastFactory.Config.CurrentConfiguration.DataSourceConfig.Arm_TCP_Config.CurrentConfig;
            tcp.TCPConfig.IP = "127.0.0.1";
            tcp.TCPConfig.Port = meter.Port;
            tcp.ScanRateMilliseconds = 200;
            // With no auto-read on connect, the connection starts without reading the setup, and
            // each test reads it explicitly.
            tcp.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.No;

            ILogicConnection connection = logic.ActiveConnection;
            var connected = ConnectedDevice.Wait<Tuple<DeviceResult, EConnectionState>>(done =>
                Assert.True(connection.Connect(EConnectionKind.ARM_TCP, true, (r, s) => done(Tuple.Create(r, s)))));
            Assert.Equal(DeviceResult.Success, connected.Item1);
            // The connection is used only after it reaches TransmitterIdle, which may come after
            // the connect callback.
            ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.TransmitterIdle);
            return connection;
        }

        private static DeviceResult Run(Action<Action<DeviceResult>> operation)
        {
            return ConnectedDevice.Wait(operation);
        }

        private static ILogicDeviceSerialInterface Rs232(ILogicSetup setup)
        {
            // Takes the serial interface at index 1; ElementAt throws if the setup has fewer than
            // two.
            return setup.GlobalSettings.DeviceConnections.DeviceSerialInterfaces.DeviceSerialInterfaces.ElementAt(1);
        }

        [Fact]
        public void ConnectsOverArmTcpAndRunsTheDeviceOperations()
        {
            byte[] setup = Measurements.Setup(1, 0);
            using (var meter = new ArmMeterStandIn { Setup = setup, Logger = FileContent(setup, 1.0, 2.0, 3.0) })
            {
                var logic = TestFactory.CreateLogic();
                var states = new List<ELogicConnectionState>();
                // The list is locked on every add and read, as the event may fire on another
                // thread.
                logic.ActiveConnection.ConnectionStateChanged += (s, a) => { lock (states) states.Add(a.ConnectionState); };
                ILogicConnection connection = Connect(logic, meter);

                Assert.Equal(EConnectionKind.ARM_TCP, connection.ConnectionKind);
                lock (states) Assert.Contains(ELogicConnectionState.TransmitterIdle, states);
                ILogicDeviceControl device = connection.ActiveDevice;
                Assert.True(device.IsReadCurrentSetupSupported && device.IsWriteCurrentSetupSupported && device.IsReadLoggerSupported);

                // Read the setup, edit it in the setup model, write it back (read back and compared by DeviceControl).
                Assert.Equal(DeviceResult.Success, Run(device.ReadCurrentSetup));
                ILogicSetup logicSetup = connection.DeviceData.CurrentSetup.LogicSetup;
                Assert.Equal(new[] { "A" }, logicSetup.PhysicalChannelsNames);
                var pipe = logicSetup.MeasurementTasks.MeasurementTasks.First().UltraSonicMeasurementPoints.First().PipeAndTransducers.Pipe;
                pipe.OuterDiameter.Value = 123; // mm in the setup model, m in the meter's setup
                // Apply runs before the write so that the edit is part of the written setup.
                logicSetup.Apply();
                Assert.Equal(DeviceResult.Success, Run(device.WriteCurrentSetup));
                Assert.NotNull(meter.WrittenSetup);
                var written = new LordeNo.DataSource.ArmFluxus.ArmFluxusSetup(
                    LordeNo.DataSource.ArmFluxus.ArmSerializer.BlobsFromBuffer(meter.WrittenSetup)).GetData();
                // The written blob is parsed back with the ARM classes and compared to six decimal
                // places.
                Assert.Equal(0.123, written.PhysicalChannels[0].Pipe.OuterDiameter, 6);
                // The setup read back after the write is the connection's current setup.
                Assert.Equal(123, connection.DeviceData.CurrentSetup.LogicSetup.MeasurementTasks.MeasurementTasks.First()
                    .UltraSonicMeasurementPoints.First().PipeAndTransducers.Pipe.OuterDiameter.Value, 3);

                // The logger becomes the connection's data sets.
                Assert.Equal(DeviceResult.Success, Run(device.ReadLogger));
                // FileContent gave the logger the values 1, 2, 3, which come back as the first
                // value of each point in the single data set.
                Assert.Equal(new[] { 1.0, 2.0, 3.0 }, connection.DeviceData.DataSets.Single().Points.Select(p => p.Values[0]).ToArray());
                Assert.Equal(DeviceResult.Success, Run(device.ReadSnaps));

                var time = ConnectedDevice.Wait<DateTime>(done => device.GetDeviceTime((r, t) => done(t)));
                // The time read is the meter's clock.
                Assert.Equal(meter.Time, time);
                var newTime = new DateTime(2025, 6, 7, 8, 9, 10);
                Assert.Equal(DeviceResult.Success, Run(done => device.SetDeviceTime(newTime, done)));
                Assert.Equal(newTime, meter.Time);
                var loggerInfo = ConnectedDevice.Wait<ILoggerInfos>(done => device.GetLoggerInfo((r, i) => done(i)));
                // 60 percent is the capacity the meter reports.
                Assert.Equal(60.0, loggerInfo.RemainingCapacityPercent);

                Assert.Equal(DeviceResult.Success, Run(done => device.StartMeasure((r, problems) => done(r))));
                Assert.True(meter.Measuring);
                Assert.Equal(DeviceResult.Success, Run(device.StopMeasure));
                Assert.False(meter.Measuring);
                Assert.Contains(DeviceCommand.MakeSnap, device.SupportedCommands);
                Assert.Equal(DeviceResult.Success, Run(done => device.SendCommand(DeviceCommand.MakeSnap,
                    new CommandParameters(EFluxusArgument.ChannelA, EFluxusArgument.On), done)));
                // The meter records each command it receives; the snap command must be among them,
                // matched on its first five bytes as hex.
                Assert.Contains("43-0E-04-41-00", meter.Received.Select(c => BitConverter.ToString(c.Take(5).ToArray())));

                // Cancel ends what is queued or running; every caller still gets its answer. (A reply the meter still sends
                // for a cancelled request reaches the next command over TCP, so no command follows the cancel here.)
                Assert.True(device.IsCancelSupported);
                var answers = new System.Collections.Concurrent.BlockingCollection<DeviceResult>();
                // BlockingCollection.Add serves as the callback, so each answer can be taken with
                // a timeout.
                device.ReadLogger(answers.Add);
                device.ReadSnaps(answers.Add);
                device.Cancel();
                // Each TryTake waits up to ConnectedDevice.Timeout; any answer other than Success
                // or Canceled fails the test.
                for (int i = 0; i < 2; i++)
                {
                    DeviceResult answer;
                    Assert.True(answers.TryTake(out answer, ConnectedDevice.Timeout));
                    Assert.Contains(answer, new[] { DeviceResult.Success, DeviceResult.Canceled });
                }

                connection.Close();
                // Closing returns the connection to Idle and drops both the device and the data.
                Assert.Equal(ELogicConnectionState.Idle, connection.ConnectionState);
                Assert.Null(connection.ActiveDevice);
                Assert.Null(connection.DeviceData);
            }
        }

        [Fact]
        public void MonitoringMarksTheLastDataSetLiveAndStoppingEndsIt()
        {
            using (var meter = new ArmMeterStandIn { Setup = Measurements.Setup(1, 0) })
            {
                meter.ResultLines = new[] { MonitoringTests.Chunk("A CFV=00002040") };
                var connection = Connect(TestFactory.CreateLogic(), meter);

                var started = ConnectedDevice.Wait<MonitoringMode>(done => connection.ActiveDevice.StartMonitoring((r, m) => done(m)));
                Assert.Equal(MonitoringMode.Running, started);
                ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.TransmitterMonitorRunning);
                // The last data set is the one that monitoring fills.
                var live = connection.DeviceData.DataSets.Last();
                Assert.Equal(EDataSetLiveState.Monitoring, live.Selection.LiveState);
                // Waiting for at least two points shows that monitoring keeps adding points.
                ConnectedDevice.WaitUntil(() => live.Points.Count() >= 2);

                // The first argument is passed through unchanged, and done receives the mode.
                var stopped = ConnectedDevice.Wait<MonitoringMode>(done => connection.ActiveDevice.StopMonitoring(byMonitoring => byMonitoring, (r, m) => done(m)));
                Assert.Equal(MonitoringMode.Stopped, stopped);
                ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.TransmitterIdle);
                // Stopping clears the data set's live mark.
                Assert.Equal(EDataSetLiveState.None, live.Selection.LiveState);
                connection.Close();
            }
        }

        private static ILogicDeviceData PrepareRestore(ILogicConnection connection, string file)
        {
            // The first callback reports whether loading can start and must be true; the second
            // delivers the loaded data, which must have loaded with Success.
            return ConnectedDevice.Wait<ILogicDeviceData>(done => connection.PrepareRestore(file,
                ok => Assert.True(ok), (name, result, data) => { Assert.Equal(ELoadDeviceDataResult.Success, result); done(data); }));
        }

        [Theory]
        [InlineData(ERestoreConflictResolution.PartialRestore, EBaudrate.Baudrate9600)]
        [InlineData(ERestoreConflictResolution.FullRestore, EBaudrate.Baudrate19200)]
        public void RestoringASetupWithOtherCommunicationSettingsAsksAboutTheConflicts(ERestoreConflictResolution answer, EBaudrate expected)
        {
            using (var meter = new ArmMeterStandIn { Setup = Measurements.SetupWithSerialPort(EBaudrate.Baudrate9600) })
            {
                var connection = Connect(TestFactory.CreateLogic(), meter);
                Assert.Equal(DeviceResult.Success, Run(connection.ActiveDevice.ReadCurrentSetup));
                // The file's setup uses 19200 baud while the meter holds 9600, so the restore
                // meets exactly one conflict.
                string file = Measurements.File(".fluxus", Measurements.SetupWithSerialPort(EBaudrate.Baudrate19200),
                                                new Measurements.Series(0, ELoggerCol.VolumeFlow, 1.0));

                ILogicDeviceData restore = PrepareRestore(connection, file);
                // RestoreSetup is called only once the connection is back to TransmitterIdle.
                ConnectedDevice.WaitUntil(() => connection.ConnectionState == ELogicConnectionState.TransmitterIdle);
                RestoreConflicts asked = null;
                // The resolver stores the conflicts and returns the row's answer: PartialRestore
                // keeps the device's 9600, FullRestore takes the file's 19200.
                Assert.True(connection.RestoreSetup(restore.DataSets.Single(), c => { asked = c; return answer; }));

                var conflict = asked.Conflicts.Single();
                // The conflict's parameter text contains the localized baudrate name.
                Assert.Contains(LordeNo.Localization.Setup.Setup.ConnectionBaudrate, conflict.Parameter);
                Assert.Equal(expected, Rs232(connection.DeviceData.CurrentSetup.LogicSetup).Baudrate.Value);
                connection.Close();
            }
        }

        [Fact]
        public void AnAbortedRestoreLeavesTheSetupAndARestoreWithoutConnectionIsRefused()
        {
            using (var meter = new ArmMeterStandIn { Setup = Measurements.SetupWithSerialPort(EBaudrate.Baudrate9600) })
            {
                var logic = TestFactory.CreateLogic();
                string file = Measurements.File(".fluxus", Measurements.SetupWithSerialPort(EBaudrate.Baudrate19200),
                                                new Measurements.Series(0, ELoggerCol.VolumeFlow, 1.0));
                bool? read = null;
                // With no device connected, PrepareRestore reports false at once and never loads,
                // so the load callback fails the test if it is ever called.
                logic.ActiveConnection.PrepareRestore(file, ok => read = ok, (n, r, d) => Assert.Fail("loaded without a device"));
                Assert.False(read);

                var connection = Connect(logic, meter);
                Assert.Equal(DeviceResult.Success, Run(connection.ActiveDevice.ReadCurrentSetup));
                ILogicDeviceData restore = PrepareRestore(connection, file);
                // AbortRestore makes RestoreSetup return false and leaves the 9600 setting in
                // place.
                Assert.False(connection.RestoreSetup(restore.DataSets.Single(), c => ERestoreConflictResolution.AbortRestore));
                Assert.Equal(EBaudrate.Baudrate9600, Rs232(connection.DeviceData.CurrentSetup.LogicSetup).Baudrate.Value);
                connection.Close();
            }
        }

        [Fact]
        public void ASetupIsSentToAnotherOpenConnection()
        {
            using (var meter = new ArmMeterStandIn { Setup = Measurements.SetupWithSerialPort(EBaudrate.Baudrate9600) })
            {
                var logic = TestFactory.CreateLogic();
                var fileConnection = logic.ActiveConnection;
                string file = Measurements.File(".fluxus", Measurements.SetupWithSerialPort(EBaudrate.Baudrate19200),
                                                new Measurements.Series(0, ELoggerCol.VolumeFlow, 1.0));
                // The file is loaded into the first connection, and its data set is sent later.
                Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(fileConnection, file));
                ILogicDataSet dataSet = fileConnection.DeviceData.DataSets.Single();

                // Connect works on logic.ActiveConnection, so the device connection is whichever
                // connection is active after AddConnection.
                logic.AddConnection();
                var deviceConnection = Connect(logic, meter);
                Assert.Equal(DeviceResult.Success, Run(deviceConnection.ActiveDevice.ReadCurrentSetup));
                // The read's callback comes while the connection is still busy; the target returns with TransmitterIdle.
                ConnectedDevice.WaitUntil(() => logic.SendSetupTargetsManager.SendSetupTargets.ToArray()
                    .Any(t => t.Type == ESendSetupTargetType.CurrentlyOpenConnection));
                ISendSetupTarget target = logic.SendSetupTargetsManager.SendSetupTargets
                    .Single(t => t.Type == ESendSetupTargetType.CurrentlyOpenConnection);
                // The target for an open connection carries the meter's address in its name.
                Assert.Contains("127.0.0.1", target.Name);

                RestoreConflicts asked = null;
                // The sent setup meets one conflict, which is answered with PartialRestore.
                Assert.True(logic.SendSetupTargetsManager.SendSetup(target, dataSet, c => { asked = c; return ERestoreConflictResolution.PartialRestore; }));
                Assert.Single(asked.Conflicts);
                // The device connection is the active one after the send.
                Assert.Same(deviceConnection, logic.ActiveConnection);
                // The partial restore keeps the device's own communication settings.
                Assert.Equal(EBaudrate.Baudrate9600, Rs232(deviceConnection.DeviceData.CurrentSetup.LogicSetup).Baudrate.Value);
                deviceConnection.Close();
            }
        }
    }
}
