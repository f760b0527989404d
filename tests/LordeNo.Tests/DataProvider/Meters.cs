// Test helper: the data provider as the logic creates it (DefaultLordeNoFactory: new DataProvider, device data from
// DeviceDataFactory), a device created for one connection kind, the connection states it reports, and waiting with a
// small timeout.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common;
using Xunit;

namespace LordeNo.Tests.DataProvider
{
    /// <summary>
    /// Every wait fails its assertion after Timeout, so a hung test stops with a message instead of
    /// blocking forever.
    /// </summary>
    internal sealed class ConnectedDevice : IDisposable
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);

        public readonly IDataProvider Provider = new LordeNo.DataProvider.DataProvider();
        public readonly IDeviceData Data = new DeviceDataFactory().Create();
        public readonly IDeviceControl Control;
        /// <summary>
        /// Filled from the ConnectionStateChanged handler on whichever thread raises it;
        /// WaitForState consumes it in arrival order.
        /// </summary>
        public readonly BlockingCollection<EConnectionState> States = new BlockingCollection<EConnectionState>();

        public ConnectedDevice(EFluxusConnectionKind kind)
        {
            // The device is created before Connect, so the handler added next sees every state
            // from the first connect on.
            Control = Provider.CreateDevice(kind, false, Data);
            Control.ConnectionStateChanged += (sender, args) => States.Add(args.ConnectionState);
        }

        public Tuple<DeviceResult, EConnectionState> Connect(EFluxusConnectionKind kind, int port, int scanRateMilliseconds = 200)
        {
            return Wait<Tuple<DeviceResult, EConnectionState>>(done =>
                Provider.Connect(TestSettings.For(kind, port, scanRateMilliseconds), (r, s) => done(Tuple.Create(r, s))));
        }

        /// <summary>
        /// Waits until the device reported the state; the states before it are dropped.
        /// </summary>
        public void WaitForState(EConnectionState state)
        {
            EConnectionState reported;
            do
            {
                // Each TryTake has its own 15 s limit, so skipping several earlier states can take
                // longer than Timeout in all.
                Assert.True(States.TryTake(out reported, Timeout), "no " + state + " reported");
            } while (reported != state);
        }

        /// <summary>
        /// Turns a callback-style API into a blocking call: start gets a setter for the result.
        /// TrySetResult ignores a second call, so a callback that fires twice does no harm.
        /// </summary>
        public static T Wait<T>(Action<Action<T>> start)
        {
            var completion = new TaskCompletionSource<T>();
            start(result => completion.TrySetResult(result));
            Assert.True(completion.Task.Wait(Timeout), "no completion");
            return completion.Task.Result;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            Assert.True(SpinWaitUntil(condition), "condition not reached");
        }

        /// <summary>
        /// Polls every 20 ms until the condition holds; it returns false once the wall clock passes
        /// Timeout.
        /// </summary>
        private static bool SpinWaitUntil(Func<bool> condition)
        {
            var until = DateTime.Now + Timeout;
            while (!condition())
            {
                if (DateTime.Now > until) return false;
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick a free port, which is released again before
        /// returning. Nothing reserves it, so it is only free as long as nobody else takes it.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Closing the provider ends any connection the test left open, even after a failed
            // assertion.
            Provider.Close();
        }
    }
}
