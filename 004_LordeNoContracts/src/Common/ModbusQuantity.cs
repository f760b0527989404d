/*
 * Immutable mapping of a Modbus quantity to a value encoding, a logger column and an integer
 * offset, all set once by the constructor.
 */
namespace LordeNo.Contracts.Common
{
    public class ModbusQuantity
    {
        public EModbusValueType Type { get; private set; }

        public ELoggerCol LoggerCol { get; private set; }

        public int Offset { get; private set; }

        public ModbusQuantity(EModbusValueType type, ELoggerCol loggerCol, int offset)
        {
            Type = type;
            LoggerCol = loggerCol;
            Offset = offset;
        }
    }
}
