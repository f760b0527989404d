namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Substances are either fluids or materials (e.g. pipes or windows)
    /// </summary>
    public enum EMediumType
    {
        /// <summary>
        /// "real" thing
        /// </summary>
        Fluid = 0,
        /// <summary>
        /// "not real" thing
        /// </summary>
        Material = 1,
        /// <summary>
        /// not "real" thing either ;)
        /// </summary>
        Unknown = 2,
    }
}
