// Meter stand-in program: "MeterStandIns.exe arm|modbus|v25 [port]" starts one meter stand-in on 127.0.0.1, on the port
// given or on the port the factory configuration names for that connection kind (ARM TCP 50001, Modbus TCP 502,
// V25 TCP 10001), and ends on Enter. It hands the stand-in the plain data the tests use: the ARM one holds the example
// setup F704 of the data provider's resources and an empty logger and snaps; the ARM and V25 ones send the two result
// lines of channel A "CFV" 2.5 and "SAV" 1.0 (each ending in the byte sum of the characters before it); the Modbus one
// holds channel A's first quantity, state "valid" and 2.5 (registers 1000 to 1003), every other register reads 0.
using System;
using LordeNo.DataSource.Common.Resources;

namespace MeterStandIns
{
    internal static class Program
    {
        private static readonly string[] s_Lines = { "A CFV=0000204003", "A SAV=0000803F29" };

        private static int Main(string[] args)
        {
            string kind = args.Length > 0 ? args[0] : null;
            int port = args.Length > 1 ? int.Parse(args[1]) : kind == "arm" ? 50001 : kind == "modbus" ? 502 : 10001;
            LoopbackServer meter;
            switch (kind)
            {
                case "arm":
                    meter = new ArmMeterStandIn(port) { Setup = Resource.F704_Volume_Flow, ResultLines = s_Lines };
                    break;
                case "modbus":
                    var modbus = new ModbusMeterStandIn(port);
                    modbus.InputRegisters[1000] = 4;
                    modbus.InputRegisters[1002] = 0x4020;
                    meter = modbus;
                    break;
                case "v25":
                    meter = new V25MeterStandIn(port, s_Lines);
                    break;
                default:
                    Console.Error.WriteLine("usage: MeterStandIns.exe arm|modbus|v25 [port]");
                    return 1;
            }
            using (meter)
            {
                Console.WriteLine("{0} meter stand-in on 127.0.0.1:{1}; Enter ends it.", kind, meter.Port);
                Console.ReadLine();
            }
            return 0;
        }
    }
}
