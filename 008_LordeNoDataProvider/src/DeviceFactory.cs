/*
 * Builds the device for a connection kind: three kinds share RS232Device, two share ModbusDevice,
 * and two pair a new ArmFluxus with a USB or TCP transport.
 */
using System;
using LordeNo.DataProvider.ArmFluxus;
using LordeNo.DataProvider.Contracts;
using LordeNo.DataProvider.Modbus;
using LordeNo.DataProvider.RS232;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider
{
    internal class DeviceFactory
    {
        public static IDevice CreateDevice(EFluxusConnectionKind kind, bool isFluxusX2)
        {
            switch (kind)
            {
                // Only these V25 kinds hand the kind itself to their constructor; the other
                // devices never receive it.
                case EFluxusConnectionKind.V25_COM:
                case EFluxusConnectionKind.V25_Bluetooth:
                case EFluxusConnectionKind.V25_TCP:
                    return new RS232Device(kind);

                case EFluxusConnectionKind.Modbus_COM:
                case EFluxusConnectionKind.Modbus_TCP:
                    // isFluxusX2 matters only on this branch; every other kind ignores it.
                    return new ModbusDevice(isFluxusX2);
                case EFluxusConnectionKind.ARM_USB:
                    return new ArmFluxusDevice(new ArmFluxus.ArmFluxus(), new TransportUsb());
                case EFluxusConnectionKind.ARM_TCP:
                    return new ArmFluxusDevice(new ArmFluxus.ArmFluxus(), new TransportTcp());
            }

            // Any kind without a case above ends here.
            throw new ArgumentException(
                string.Format("Unknown connection kind {0}", kind),
                nameof(kind));
        }
    }
}
