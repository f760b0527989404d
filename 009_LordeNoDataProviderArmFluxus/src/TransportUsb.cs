/*
 * Implements a USB HID transport that finds a device by serial number, opens it, and routes
 * traffic between a bound transport sink and one active transfer object. Only one transfer, send
 * or receive, is held at a time, in a field swapped with interlocked compare-exchange. Report-0
 * packets start a receive transfer when none is active, and a send is refused while another
 * transfer runs. Transfers call back through the transfer sink interface, and those calls are
 * forwarded to the bound sink. Completion frees the slot. Bind must come before Open for connect
 * and loss events to reach a sink.
 */
using System;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Components.HidLib;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    public sealed class TransportUsb: ITransport, IDisposable, IHidSink, ITransferSink, IPhysicalTransport
    {
        public TransportUsb()
        {
            m_ARMedFluxusUSBDeviceProvider=new ArmFluxusUSBDeviceProvider();
        }

        internal TransportUsb(IFactory factory)
        {
			m_ARMedFluxusUSBDeviceProvider = new ArmFluxusUSBDeviceProvider(factory);
        }

        ~TransportUsb()
        {
            // The finalizer passes false, so it only sets the disposed flag and never touches the
            // device or the provider.
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            // The flag is set before closing, so a second Dispose returns at once.
            if (m_Disposed) return;
            m_Disposed = true;
            if (disposing) {
                ((ITransport)this).Close();
                m_ARMedFluxusUSBDeviceProvider.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void ITransport.Bind(ITransportSink sink)
        {
            m_Sink = sink;
        }

        void ITransport.Unbind()
        {
            m_Sink = null;
        }

        void ITransport.Open(IConnectionSettings parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            var usbParameters = parameters as IArmUsbSettings;
            if (usbParameters == null)
                throw new ArgumentException("Transport USB only accepts TransportUsbParameters!", "parameters");
            IHidInfo[] hidInfos = m_ARMedFluxusUSBDeviceProvider.GetHidInfos();
            // If several devices share the serial number, the first one reported is used.
            IHidInfo hidInfo = hidInfos.FirstOrDefault(i => i.SerialNumber == usbParameters.SerialNumber);
            if (hidInfo == null)
            {
                // When no device matches, nothing is opened and a bound sink is told DeviceLost
                // instead of getting an exception.
                if (m_Sink != null)
                {
                    m_Sink.Disconnected(DisconnectReason.DeviceLost);
                }
            }
            else
            {
                IHid device = hidInfo.Create(this);
                // The new device is published before the old one is closed, so late reports from
                // the old device fail the reference check in InputReportReceived.
                IHid old = Interlocked.Exchange(ref m_Device, device);
                Close(old);
                device.Open();
            }
        }

        void ITransport.Close()
        {
            IHid old = Interlocked.Exchange(ref m_Device, null);
            Close(old);
        }

        ITransferState ITransport.SendData(byte[] data)
        {
            var sendState = new SendTransferStateUsb(this, this, 2000, 1000, 3);
            // Only one transfer may be active. If the slot is taken, the new send state is
            // disposed and null tells the caller that the send was refused.
            if (CompareExchangeTransfer(sendState, null) != null)
            {
                sendState.Dispose();
                return null;
            }
            ((IPhysicalTransportSink)sendState).SendData(data);
            return sendState;
        }

        public void Cancel()
        {
            // The field is read once, so a completion that clears it at the same moment cannot
            // cause a null dereference.
            var transfer = m_Transfer;
            if (transfer != null)
                transfer.Cancel();
        }

        int ITransport.SendSpeed
        {
            // Both directions report the same constant, 140000.
            get { return TransferSpeed; }
        }

        int ITransport.ReceiveSpeed
        {
            get { return TransferSpeed; }
        }

        void IHidSink.InputReportReceived(IHid sender, byte reportId, byte[] inputReport)
        {
            // Reports from a device that has since been replaced or closed are dropped.
            if (ReferenceEquals(m_Device, sender) == false)
                return;
            if (reportId != 0) //Fremder Report, wird ignoriert.
                return;
            IPhysicalTransportSink transfer = m_Transfer;
            // With no active transfer, an unsolicited packet starts a receive transfer. If a send
            // claims the slot first, the receive state is disposed and the packet is logged and
            // dropped.
            if (transfer == null)
            {
                transfer = new ReceiveTransferStateUsb(this, this, 5000);
                var receiveTransfer = CompareExchangeTransfer(transfer, null);
                if (receiveTransfer != null)
                {
                    ((TransferState)transfer).Dispose();
                    s_Log.LogError("SendTransfer initiated after first readout of m_Transfer, PacketIgnored:" + CodecUsb.BufferOut(inputReport));
                    return;
                }
            }
            transfer.PacketReceived(inputReport);
        }

        void IHidSink.ConnectionChanged(IHid sender, bool connected)
        {
            var sink = m_Sink;
            if (connected)
            {
                if (sink != null)
                    sink.Connected();
            }
            else
            {
                var reason = DisconnectReason.Intended;
                // Only the device that is still current is cleared and closed, and only then does
                // the reason become DeviceLost. A sender that was already replaced or closed
                // through Close is reported as Intended.
                IHid old = Interlocked.CompareExchange(ref m_Device, null, sender);
                if (ReferenceEquals(sender, old))
                {
                    Close(old);
                    reason = DisconnectReason.DeviceLost;
                }
                if (sink != null)
                    sink.Disconnected(reason);
            }
        }

        void ITransferSink.ReportProgress(ITransferState state)
        {
            // Progress from a transfer that is no longer the active one is not forwarded.
            if (ReferenceEquals(state, m_Transfer) == false)
                return;
            var sink = m_Sink;
            if (sink == null)
                return;
            sink.ReportProgress(state);
        }

        void ITransferSink.ReportCompletion(ITransferState state)
        {
            var disposable = state as IPhysicalTransportSink;
            // The slot is cleared only if it still holds this state. Otherwise the completion is
            // stale and is not forwarded.
            var transfer = CompareExchangeTransfer(null, disposable);
            if (ReferenceEquals(disposable, transfer) == false)
                return;
            var sink = m_Sink;
            if (sink == null)
                return;
            sink.ReportCompletion(state);
        }

        void ITransferSink.DataReceived(byte[] data)
        {
            var sink = m_Sink;
            if (sink == null)
                return;
            sink.DataReceived(data);
        }

        public void ReportTimeout()
        {
            // Timeouts go straight to the sink, with no check of which transfer raised them.
            var sink = m_Sink;
            if (sink == null) return;
            sink.ReportTimeout();
        }

        IPhysicalTransportSink CompareExchangeTransfer(IPhysicalTransportSink transfer, IPhysicalTransportSink comparer)
        {
            // This returns the previous value. A mismatch with comparer means the swap did not
            // happen, so it is logged, and callers act on the returned value.
            var result = Interlocked.CompareExchange(ref m_Transfer, transfer, comparer);
            if (ReferenceEquals(comparer, result) == false)
                s_Log.LogError(string.Format("Expected Transfer to be {0}, but was {1}", GetShortName(comparer), GetShortName(result)));
            return result;
        }

        static string GetShortName(IPhysicalTransportSink transfer)
        {
            // These short labels are used only in the mismatch log message.
            if (transfer is ReceiveTransferStateUsb)
                return "Receive";
            if (transfer is SendTransferStateUsb)
                return "Send";
            if (transfer == null) 
                return "Nothing";
            return "Unknown";
        }

        void IPhysicalTransport.SendPacket(byte[] packet)
        {
            var device = m_Device;
            if (device == null) return;
            try
            {
                // Packets always go out as report ID 0, the only ID accepted on input. An
                // ObjectDisposedException from a device closed at the same time is swallowed, so
                // the packet is dropped.
                device.WriteOutputReport(0, packet);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Close(IHid device)
        {
            // The lock serialises closes coming from Open, Close, Dispose and disconnect
            // callbacks.
            lock (m_SyncRoot)
            {
                if (device == null)
                    return;
                //Evtl. unnötig. Aber schadet nicht.
                if (device.Connected == false)
                    return;
                device.Close();
            }
        }

        static readonly Source s_Log = new Source("DataProvider.ArmFluxus.TransportUsb");
        const int TransferSpeed = 140 * 1000;
        bool m_Disposed;
        ITransportSink m_Sink;
        IHid m_Device;
        /// <summary>
        /// This is the single active transfer slot, null when idle. All writes to it go through
        /// CompareExchangeTransfer.
        /// </summary>
        IPhysicalTransportSink m_Transfer;
        readonly object m_SyncRoot = new object();
        private readonly ArmFluxusUSBDeviceProvider m_ARMedFluxusUSBDeviceProvider;
    }
}
