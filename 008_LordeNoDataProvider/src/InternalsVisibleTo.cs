// The tests reach the driver's internal classes (ARM codec, LZ77, CRC16); the ARM meter stand-in in stubs/MeterStandIns
// reuses the codec, and its program the example setups of the resources.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LordeNo.Tests")]
[assembly: InternalsVisibleTo("MeterStandIns")]
