/*
 * Describes one measuring unit of a physical quantity and converts values to and from the
 * quantity's default unit with a linear factor and offset. Every constructor ends in the
 * four-argument one, which sets user-unit defaults: quantity Undef, Id -1, default unit true and
 * empty Modbus arrays. The quantity-based constructors then override these defaults, and the
 * Modbus variants add parallel arrays. CreateUserUnit builds user units tagged UserValue.
 */
namespace LordeNo.Contracts.Common
{
    public class GPPUnit : IUnit
    {
        public GPPUnit(GPP gpp,
                        int id,
                        string name,
                        double factor,
                        double offset,
                        int decimalPlaces,
                        bool isDefaultUnit)
            : this(name, factor, offset, decimalPlaces)
        {
            // These lines run after the four-argument constructor, so they replace its user-unit
            // defaults. The enum member's name becomes the unlocalized quantity name.
            IsLocalizedUnit = true;
            GPP = gpp;
            UnlocalizedGPPName = gpp.ToString();
            Id = id;
            IsDefaultUnit = isDefaultUnit;
        }

        public GPPUnit(GPP gpp,
                        int id,
                        string name,
                        double factor,
                        double offset,
                        int decimalPlaces,
                        bool isDefaultUnit,
                        int modbusId,
                        bool isDefaultUnitModbus)
            : this(gpp, id, name, factor, offset, decimalPlaces, isDefaultUnit)
        {
            // Replaces the empty arrays; ModbusIds and IsDefaultUnitModbus are parallel, so index
            // i of one belongs to index i of the other.
            ModbusIds = new[] { modbusId };
            IsDefaultUnitModbus = new[] { isDefaultUnitModbus };
        }

        public GPPUnit(GPP gpp,
                        int id,
                        string name,
                        double factor,
                        double offset,
                        int decimalPlaces,
                        bool isDefaultUnit,
                        int modbusId1,
                        bool isDefaultUnitModbus1,
                        int modbusId2,
                        bool isDefaultUnitModbus2)
            : this(gpp, id, name, factor, offset, decimalPlaces, isDefaultUnit)
        {
            // Two Modbus ids in argument order, each with its default flag at the same index.
            ModbusIds = new[] { modbusId1, modbusId2 };
            IsDefaultUnitModbus = new[] { isDefaultUnitModbus1, isDefaultUnitModbus2 };
        }

        public GPPUnit(string gppName,
                        string name,
                        double factor,
                        double offset,
                        int decimalPlaces)
            : this(name, factor, offset, decimalPlaces)
        {
            // Keeps every user-unit default from the chained constructor and only records the
            // quantity name given as text.
            UnlocalizedGPPName = gppName;
        }

        public GPPUnit(string name,
                        double factor,
                        double offset,
                        int decimalPlaces)
        {
            IsLocalizedUnit = false;
            GPP = GPP.Undef;
            Id = -1;
            UnlocalizedName = name;
            UnlocalizedGPPName = string.Empty;
            Factor = factor;
            Offset = offset;
            DecimalPlaces = decimalPlaces;
            IsDefaultUnit = true; // The user defined unit is always the default unit.
            ModbusIds = new int[0]; // not known. Should not be used.
            IsDefaultUnitModbus = new bool[0]; // not known. Should not be used.
        }

        public static IUnit CreateUserUnit(string gppName,
                                           string name,
                                           double factor,
                                           double offset,
                                           int decimalPlaces)
        {
            // The private GPP setter is reachable inside the class, so the initializer changes the
            // Undef left by the constructor to UserValue.
            return new GPPUnit(gppName,
                               name,
                               factor,
                               offset,
                               decimalPlaces) { GPP = GPP.UserValue };
        }

        public static IUnit CreateUserUnit(string name,
                                           double factor,
                                           double offset,
                                           int decimalPlaces)
        {
            return new GPPUnit(name,
                               factor,
                               offset,
                               decimalPlaces) { GPP = GPP.UserValue };
        }

        public GPP GPP { get; private set; }

        public int Id { get; private set; }

        public bool IsLocalizedUnit { get; set; }

        public string UnlocalizedName { get; private set; }

        public string UnlocalizedGPPName { get; private set; }

        public double Factor { get; private set; }

        public double Offset { get; private set; }

        public int DecimalPlaces { get; private set; }

        public bool IsDefaultUnit { get; private set; }

        public int[] ModbusIds { get; private set; }

        public bool[] IsDefaultUnitModbus { get; private set; }

        public double FromDefaultValue(double value, bool isDifference = false)
        {
            // Example with Factor 1.8 and Offset 32: 100 becomes 100*1.8+32 = 212. With
            // isDifference true, the offset is dropped, so a span of 10 becomes 18.
            return value * Factor + (isDifference ? 0.0 : Offset);
        }

        public double ToDefaultValue(double value, bool isDifference = false)
        {
            // Inverse of FromDefaultValue: (212-32)/1.8 gives 100 back. A Factor of 0 yields
            // infinity or NaN, because double division does not throw.
            return (value - (isDifference ? 0.0 : Offset)) / Factor;
        }

        public override string ToString()
        {
            // Prints the quantity, unlocalized name, factor and decimal places; offset and ids are
            // left out.
            return string.Format("{0} {1} F:{2} D:{3}", GPP, UnlocalizedName, Factor, DecimalPlaces);
        }
    }
}
