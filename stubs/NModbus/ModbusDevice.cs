// Replacement for the NModbus4 library (not served), Modbus.Device part: the TCP and RTU masters with the two requests
// the meter driver sends, read input registers (function 0x04) and read device identification (0x2B/0x0E).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Modbus.IO;

namespace Modbus.Device
{
    /// <summary>
    /// Sends requests to slaves through its Transport; disposing it disposes the transport's stream resource.
    /// </summary>
    public abstract class ModbusMaster : IDisposable
    {
        internal ModbusMaster(ModbusTransport transport)
        {
            Transport = transport;
        }

        public ModbusTransport Transport { get; private set; }

        /// <summary>
        /// Function 0x04; the registers come big-endian, two bytes each.
        /// </summary>
        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = Transport.UnicastMessage(slaveAddress, new byte[]
            {
                ModbusFunctions.ReadInputRegisters, (byte)(startAddress >> 8), (byte)startAddress,
                (byte)(numberOfPoints >> 8), (byte)numberOfPoints
            });
            if (reply.Length < 2 || reply[1] != numberOfPoints * 2 || reply.Length != 2 + reply[1])
            {
                throw new IOException("Reply to read input registers has a wrong byte count.");
            }
            var registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
            {
                registers[i] = (ushort)((reply[2 + 2 * i] << 8) | reply[3 + 2 * i]);
            }
            return registers;
        }

        /// <summary>
        /// Read device identification (0x2B, MEI 0x0E), basic objects (vendor, product code, revision). Returns null
        /// when the slave gives no valid answer.
        /// </summary>
        public DeviceInfo GetDeviceInfo(byte slaveAddress)
        {
            try
            {
                byte[] reply = Transport.UnicastMessage(slaveAddress, new byte[]
                {
                    ModbusFunctions.ReadDeviceIdentification, ModbusFunctions.MeiReadDeviceIdentification, 0x01, 0x00
                });
                var objects = new Dictionary<byte, string>();
                for (int i = 0, offset = 7; i < reply[6]; i++, offset += 2 + reply[offset + 1])
                {
                    objects[reply[offset]] = new string(reply.Skip(offset + 2).Take(reply[offset + 1]).Select(b => (char)b).ToArray());
                }
                return new DeviceInfo(objects);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Dispose()
        {
            Transport.Dispose();
        }
    }

    /// <summary>
    /// Modbus TCP master.
    /// </summary>
    public class ModbusIpMaster : ModbusMaster
    {
        private ModbusIpMaster(ModbusTransport transport) : base(transport)
        {
        }

        public static ModbusIpMaster CreateIp(IStreamResource streamResource)
        {
            return new ModbusIpMaster(new ModbusIpTransport(streamResource));
        }
    }

    /// <summary>
    /// Modbus RTU master on an opened serial port.
    /// </summary>
    public class ModbusSerialMaster : ModbusMaster
    {
        private ModbusSerialMaster(ModbusTransport transport) : base(transport)
        {
        }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(new ModbusRtuTransport(new SerialPortAdapter(serialPort)));
        }
    }

    /// <summary>
    /// The identification objects a slave reported (0 vendor name, 1 product code, 2 revision).
    /// </summary>
    public class DeviceInfo
    {
        internal DeviceInfo(IDictionary<byte, string> objects)
        {
            Objects = objects;
        }

        public IDictionary<byte, string> Objects { get; private set; }

        public override string ToString()
        {
            return string.Join(", ", Objects.Select(o => o.Key + "=" + o.Value));
        }
    }
}
