using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LordeNo.Contracts.DataProvider;
using MeterStandIns;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    public class ConnectionTests
    {
        [Theory]
        [InlineData(EFluxusConnectionKind.ARM_TCP)]
        [InlineData(EFluxusConnectionKind.Modbus_TCP)]
        [InlineData(EFluxusConnectionKind.V25_TCP)]
        public void CreateDevice_ConnectsToTheMeterAndDisconnects(EFluxusConnectionKind kind)
        {
            using (var arm = new ArmMeterStandIn())
            using (var modbus = new ModbusMeterStandIn())
            using (var v25 = new V25MeterStandIn(0))
            using (var device = new ConnectedDevice(kind))
            {
                int port = kind == EFluxusConnectionKind.ARM_TCP ? arm.Port : kind == EFluxusConnectionKind.Modbus_TCP ? modbus.Port : v25.Port;

                device.Connect(kind, port);
                device.WaitForState(EConnectionState.Online);

                device.Provider.Close();
                device.WaitForState(EConnectionState.Offline);
            }
        }

        [Theory]
        [InlineData(EFluxusConnectionKind.Modbus_TCP)]
        [InlineData(EFluxusConnectionKind.Modbus_COM)]
        [InlineData(EFluxusConnectionKind.V25_TCP)]
        [InlineData(EFluxusConnectionKind.V25_COM)]
        [InlineData(EFluxusConnectionKind.V25_Bluetooth)]
        public void Connect_WithoutMeter_EndsOffline(EFluxusConnectionKind kind)
        {
            using (var device = new ConnectedDevice(kind))
            {
                // FreePort returns a port with nothing listening, and the completion callback is
                // ignored; only the Connecting then Offline state sequence is checked.
                device.Provider.Connect(TestSettings.For(kind, ConnectedDevice.FreePort()), (r, s) => { });

                device.WaitForState(EConnectionState.Connecting);
                device.WaitForState(EConnectionState.Offline);
            }
        }

        [Theory]
        [InlineData(EFluxusConnectionKind.ARM_TCP)]
        [InlineData(EFluxusConnectionKind.ARM_USB)]
        public void Arm_RefusedConnection_ReportsFailure(EFluxusConnectionKind kind)
        {
            using (var device = new ConnectedDevice(kind))
            {
                // Unlike the test above, this waits for the Connect callback. It expects Failure
                // with Offline in the result, for USB as well, where the port is unused.
                var result = device.Connect(kind, ConnectedDevice.FreePort());

                Assert.Equal(DeviceResult.Failure, result.Item1);
                Assert.Equal(EConnectionState.Offline, result.Item2);
            }
        }

        [Fact]
        public void ArmTcp_ReconnectsAfterTheMeterDroppedTheConnection()
        {
            using (var meter = new ArmMeterStandIn())
            using (var device = new ConnectedDevice(EFluxusConnectionKind.ARM_TCP))
            {
                Assert.Equal(DeviceResult.Success, device.Connect(EFluxusConnectionKind.ARM_TCP, meter.Port).Item1);
                device.WaitForState(EConnectionState.Online);

                meter.DropConnections();
                device.WaitForState(EConnectionState.Offline);

                // The device control retries 15 s after the loss on a one-shot timer; the test fires it at once.
                // The timer is made after the Offline notification returns, so the test waits for it.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                object control = device.Control;
                FieldInfo timer = control.GetType().GetField("m_ReconnectTCPTimer", flags);
                ConnectedDevice.WaitUntil(() => timer.GetValue(control) != null);
                // Invokes the private callback with a null state argument, as the timer would.
                control.GetType().GetMethod("ReconnectTCPTimerCallback", flags).Invoke(control, new object[] { null });

                device.WaitForState(EConnectionState.Online);
            }
        }

        [Fact]
        public void ArmTcp_ReconnectTimerFiringAfterClose_DoesNothing()
        {
            using (var device = new ConnectedDevice(EFluxusConnectionKind.ARM_TCP))
            {
                object control = device.Control;
                device.Provider.Close();

                // The one-shot reconnect timer may already be queued when the connection is closed.
                control.GetType().GetMethod("ReconnectTCPTimerCallback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { null });
            }
        }

        [Fact]
        public void RS232Tcp_ReopenAfterTheMeterDroppedMidLine_ReadsOnlyTheNewLine()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var config = (IFluxusTcpConfig)TestSettings.For(EFluxusConnectionKind.V25_TCP, ((IPEndPoint)listener.LocalEndpoint).Port);
            using (var transport = new LordeNo.DataProvider.RS232.TCPTransport(config))
            {
                transport.Open();
                using (TcpClient first = listener.AcceptTcpClient())
                {
                    // The first client sends "12" without a line end and closes, so ReadLine gets
                    // no full line and times out.
                    first.GetStream().Write(new byte[] { (byte)'1', (byte)'2' }, 0, 2);
                }
                Assert.Throws<TimeoutException>(() => transport.ReadLine());
                transport.Close();

                transport.Open();
                using (TcpClient second = listener.AcceptTcpClient())
                {
                    second.GetStream().Write(new byte[] { (byte)'3', (byte)'\n' }, 0, 2);
                    // Only "3" comes back, so the "12" left from the dropped connection was not
                    // kept across Close and Open.
                    Assert.Equal("3", transport.ReadLine());
                }
            }
            // Runs after the transport is disposed, so both accepted clients are already closed.
            listener.Stop();
        }
    }
}
