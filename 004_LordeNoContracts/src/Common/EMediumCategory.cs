namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Categorization of substances to distinguish between origins
    /// </summary>
    public enum EMediumCategory
    {
        /// <summary>
        /// For substances with "negligible" coefficients
        /// </summary>
        Other = 0,
        /// <summary>
        /// Known means any part of MedienBib which is actually usable at runtime.
        /// That is either it is currently found in MedienBib.dll or in external sources (Koeff XML)
        /// </summary>
        Known = 1,
        /// <summary>
        /// User is all that is in <see cref="Known"/> and created by the user e.g. for Campaings
        /// </summary>
        User = 2,
        /// <summary>
        /// Anything that is wrong or not supported - either by MedienBib.dll or by external sources
        /// </summary>
        Unknown = 3,
        /// <summary>
        /// Named beside the others by the media library lookups (021), which keep no substances
        /// of it; nothing in the tree yields it.
        /// </summary>
        Etdc = 4,
        Analytics,
        NaturalGas,
    }
}
