/*
 * Wraps an IUnit so that only its decimal places differ, and every other property and both
 * conversions forward to the wrapped unit. Instances come only from the static factories, which
 * add a count to the wrapped unit's places and clamp at zero; a null unit gives null.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Logic.Common
{
    /// <summary>
    /// A unit shown with more (or fewer) decimal places than the unit it wraps; everything else is
    /// the wrapped unit's.
    /// </summary>
    internal class UnitDecorator : IUnit
    {
        /// <summary>
        /// Never null, because the factory returns null before constructing when given a null unit.
        /// </summary>
        private readonly IUnit m_Unit;

        private UnitDecorator(IUnit unit, int decimalPlaces)
        {
            m_Unit = unit;
            DecimalPlaces = decimalPlaces;
        }

        public static IUnit AddOneDecimalPlace(IUnit unit)
        {
            return AddDecimalPlaces(unit, 1);
        }

        /// <summary>
        /// The places never go below zero, e.g. -2 on a unit with 1 place gives 0.
        /// </summary>
        public static IUnit AddDecimalPlaces(IUnit unit, int decimalPlaces)
        {
            if (unit == null)
                return null;

            // For example, a unit with 2 places and +1 gives 3. Wrapping a decorator adds to its
            // already adjusted places.
            return new UnitDecorator(unit, System.Math.Max(0, unit.DecimalPlaces + decimalPlaces));
        }

        public GPP GPP { get { return m_Unit.GPP; } }
        public int Id { get { return m_Unit.Id; } }
        public bool IsLocalizedUnit { get { return m_Unit.IsLocalizedUnit; } }
        public string UnlocalizedName { get { return m_Unit.UnlocalizedName; } }
        public string UnlocalizedGPPName { get { return m_Unit.UnlocalizedGPPName; } }
        public double Factor { get { return m_Unit.Factor; } }
        public double Offset { get { return m_Unit.Offset; } }
        public int DecimalPlaces { get; private set; }
        public bool IsDefaultUnit { get { return m_Unit.IsDefaultUnit; } }
        public int[] ModbusIds { get { return m_Unit.ModbusIds; } }
        public bool[] IsDefaultUnitModbus { get { return m_Unit.IsDefaultUnitModbus; } }

        /// <summary>
        /// The conversion does not use DecimalPlaces, so values come out exactly as the wrapped
        /// unit gives them.
        /// </summary>
        public double FromDefaultValue(double value, bool isDifference = false)
        {
            return m_Unit.FromDefaultValue(value, isDifference);
        }

        public double ToDefaultValue(double value, bool isDifference = false)
        {
            return m_Unit.ToDefaultValue(value, isDifference);
        }
    }
}
