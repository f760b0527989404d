// The tests reach the driver's internal classes (ARM codec, LZ77, CRC16), which the ARM meter stand-in reuses.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LordeNo.Tests")]
