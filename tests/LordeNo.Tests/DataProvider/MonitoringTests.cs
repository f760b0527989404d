using System.Linq;
using LordeNo.Contracts.DataProvider;
using MeterStandIns;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class MonitoringTests
    {
        [Fact]
        public void ModbusTcp_Scan_AddsPointsToANewDataSet()
        {
            using (var meter = new ModbusMeterStandIn())
            using (var device = new ConnectedDevice(EFluxusConnectionKind.Modbus_TCP))
            {
                // Channel A, first quantity (offset 0): state "valid", float 2.5 as low word 0x0000, high word 0x4020.
                meter.InputRegisters[1000] = 4;
                // Register 1001 stays 0, the low word; 1002 holds the high word, so the pair reads
                // as the float from the comment above.
                meter.InputRegisters[1002] = 0x4020;
                Assert.Equal(DeviceResult.Success, device.Connect(EFluxusConnectionKind.Modbus_TCP, meter.Port).Item1);

                // StartMonitoring adds a new data set, so DataSets.Last() taken after it is the
                // one being filled.
                var started = ConnectedDevice.Wait<MonitoringMode>(done => device.Control.StartMonitoring((r, m) => done(m)));
                Assert.Equal(MonitoringMode.Running, started);
                var dataSet = device.Data.DataSets.Last();
                ConnectedDevice.WaitUntil(() => dataSet.Points.Count() >= 2);

                // The predicate passed to StopMonitoring answers false for every argument; only
                // the result code is awaited.
                var stopped = ConnectedDevice.Wait<DeviceResult>(done => device.Control.StopMonitoring(byMonitoring => false, (r, m) => done(r)));
                Assert.Equal(DeviceResult.Success, stopped);
                Assert.True(device.Control.MonitoringStatistics.ReadDataPoints >= 2);
                Assert.NotEmpty(dataSet.Series);
            }
        }

        [Fact]
        public void V25Tcp_LiveScan_AddsTheChunkLinesAsPoints()
        {
            // Two series of channel A; the last two characters are the byte sum of the first 14.
            using (var meter = new V25MeterStandIn(0, Chunk("A CFV=00002040"), Chunk("A SAV=0000803F")))
            using (var device = new ConnectedDevice(EFluxusConnectionKind.V25_TCP))
            {
                device.Connect(EFluxusConnectionKind.V25_TCP, meter.Port);
                device.WaitForState(EConnectionState.Online);

                var started = ConnectedDevice.Wait<MonitoringMode>(done => device.Control.StartMonitoring((r, m) => done(m)));
                Assert.Equal(MonitoringMode.Running, started);
                var dataSet = device.Data.DataSets.Last();
                ConnectedDevice.WaitUntil(() => dataSet.Points.Count() >= 2);

                // Each chunk line gives its own series, so two lines make two series.
                Assert.Equal(2, dataSet.Series.Count());
                Assert.True(device.Control.MonitoringStatistics.ReadDataPoints >= 2);
                // Stops without waiting for the result; disposing the device then closes the
                // provider.
                device.Control.StopMonitoring(byMonitoring => false, (r, m) => { });
            }
        }

        /// <summary>
        /// Adds the low byte of the sum of the character codes as two upper-case hex digits. For
        /// example, "AB" gives 65+66=131=0x83, so the result is "AB83".
        /// </summary>
        internal static string Chunk(string text)
        {
            return text + ((byte)text.Sum(c => c)).ToString("X2");
        }
    }
}
