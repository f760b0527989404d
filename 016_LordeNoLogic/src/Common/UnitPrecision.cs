namespace LordeNo.Logic.Common
{
    /// <summary>
    /// Decimal places of units made up at run time.
    /// </summary>
    internal static class UnitPrecision
    {
        /// <summary>
        /// No precision known: whole numbers.
        /// </summary>
        public const int Undefined = 0;

        /// <summary>
        /// The meter's automatic precision for user values.
        /// </summary>
        public const int Default = 2;
    }
}
