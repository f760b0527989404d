/*
 * Byte-sized choice among three data formats, numbered 0 to 2 in declared order.
 */
namespace LordeNo.Contracts.Common
{
    public enum FluxusDataFormat : byte
    {
        FluxusFormat,
        FlxXMLFormat,
        FlxFormat
    }
}
