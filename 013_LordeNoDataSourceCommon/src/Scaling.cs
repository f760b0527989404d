/*
 * Converts a value received in a Modbus default unit into the PC default unit by subtracting the
 * offset and then dividing by the factor.
 */
namespace LordeNo.DataSource.Common
{
    internal class Scaling
    {
        private double factor;
        private double offset;

        internal Scaling(double factor, double offset)
        {
            this.factor = factor;
            this.offset = offset;
        }

        /// <summary>
        /// E.g. with factor 100 and offset 0, 2500 gives 25.
        /// </summary>
        internal double FromDefaultModbusToDefaultPC(double valueInDefaultModbusUnit)
        {
            double valueInDefaultPCUnit = (valueInDefaultModbusUnit - offset) / factor;
            return valueInDefaultPCUnit;
        }
    }
}
