/*
 * Read-only view of a measuring unit: quantity, id, names, linear conversion to and from the
 * default unit, display decimals, and parallel arrays of Modbus ids and default flags.
 */
namespace LordeNo.Contracts.Common
{
    public interface IUnit
    {
        GPP GPP { get; }

        int Id { get; }

        bool IsLocalizedUnit { get; }

        string UnlocalizedName { get; }

        string UnlocalizedGPPName { get; }

        double Factor { get; }

        double Offset { get; }

        int DecimalPlaces { get; }

        bool IsDefaultUnit { get; }

        int[] ModbusIds { get; }

        bool[] IsDefaultUnitModbus { get; }

        double FromDefaultValue(double value, bool isDifference = false);

        double ToDefaultValue(double value, bool isDifference = false);
    }
}
