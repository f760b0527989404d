/*
 * Converts min/max ranges between numeric element types and provides the range holder that every
 * conversion returns. Each conversion builds a new MinMaxContainer from the source's MinValue,
 * MaxValue and User flag and leaves the source untouched. Widening conversions copy the values
 * implicitly, while narrowing ones use explicit casts that can lose data. A container's values are
 * set once in its constructor and have no public setters.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Logic
{
    internal static class MinMaxContainerExtension
    {

        /// <summary>
        /// Narrowing cast from double: the fractional part is truncated toward zero, so a range
        /// 2.7..9.9 becomes 2..9. Negative values or values above uint.MaxValue give an unspecified
        /// result in an unchecked context.
        /// </summary>
        public static IMinMaxContainer<uint> ToUint ( this IMinMaxContainer<double> minMaxContainer )
        {
            return new MinMaxContainer<uint> ( (uint) minMaxContainer.MinValue, (uint) minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<ushort> ToUshort ( this IMinMaxContainer<double> minMaxContainer )
        {
            // Same truncation as the uint variant, but the target range is only 0..65535.
            return new MinMaxContainer<ushort> ( (ushort) minMaxContainer.MinValue, (ushort) minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<double> ToDouble ( this IMinMaxContainer<int> minMaxContainer )
        {
            return new MinMaxContainer<double> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<double> ToDouble ( this IMinMaxContainer<uint> minMaxContainer )
        {
            return new MinMaxContainer<double> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<double> ToDouble ( this IMinMaxContainer<ushort> minMaxContainer )
        {
            return new MinMaxContainer<double> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<byte> ToByte ( this IMinMaxContainer<ushort> minMaxContainer )
        {
            // Narrowing integral cast: in an unchecked context the high bits are dropped, so 300
            // becomes 44 (300 - 256); in a checked context it throws OverflowException instead.
            return new MinMaxContainer<byte> ( (byte) minMaxContainer.MinValue, (byte) minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<uint> ToUint ( this IMinMaxContainer<byte> minMaxContainer )
        {
            // Widening conversion; every byte value fits in uint, so nothing is lost.
            return new MinMaxContainer<uint> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<double> ToDouble ( this IMinMaxContainer<byte> minMaxContainer )
        {
            return new MinMaxContainer<double> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        public static IMinMaxContainer<uint> ToUint ( this IMinMaxContainer<ushort> minMaxContainer )
        {
            // Widening conversion; every ushort value fits in uint, so nothing is lost.
            return new MinMaxContainer<uint> ( minMaxContainer.MinValue, minMaxContainer.MaxValue, minMaxContainer.User );
        }

        /// <summary>
        /// Returns a new container with the same MaxValue and the default value of T as MinValue
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="minMaxContainer">The original minMaxContainer</param>
        /// <returns>A new MinMaxContainer</returns>
        public static IMinMaxContainer<T> ForOffsets<T> ( this IMinMaxContainer<T> minMaxContainer ) where T : System.IComparable
        {
            // For numeric T, default(T) is zero, so a range 5..20 becomes 0..20 with the same User
            // flag.
            return new MinMaxContainer<T> ( default ( T ), minMaxContainer.MaxValue, minMaxContainer.User );
        }
    }

    /// <summary>
    /// Wertebereich von Werten. (Min- und Max-Wert)
    /// </summary>
    /// <typeparam name="T">Typ um einen Wertebereich von WElchem Wert zu spezifizieren</typeparam>
    public class MinMaxContainer<T> : IMinMaxContainer<T>
    {

        #region Construktor

        /// <summary>
        /// No ordering check is made, so MinValue can end up greater than MaxValue if a caller
        /// passes the values that way.
        /// </summary>
        public MinMaxContainer ( T minValue, T maxValue, bool user )
        {
            MinValue = minValue;
            MaxValue = maxValue;
            User = user;
        }

        #endregion Construktor

        #region Propertys

        /// <summary>
        /// Liefert den Mindestwert
        /// </summary>
        public T MinValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Liefert den Maximalwert
        /// </summary>
        public T MaxValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Liefert das User-Kennzeichen.
        /// </summary>
        public bool User
        {
            get;
            private set;
        }

        #endregion Propertys

    }
}
