namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the MISC EQUIPMENTs contract object.
    /// </summary>
    public interface IMiscEquipment
    {
        /// <summary>
        /// Gets a value indicating whether wave injector is equipped.
        /// </summary>
        /// <value>
        /// <c>true</c> if  wave injector is equipped; otherwise, <c>false</c>.
        /// </value>
        IReadOnlyFluxusProperty<bool> IsWaveInjectorEquipped { get; }

        /// <summary>
        /// Gets a value indicating whether concentration is equipped.
        /// </summary>
        /// <value>
        /// <c>true</c> if  concentration is equipped; otherwise, <c>false</c>.
        /// </value>
        IReadOnlyFluxusProperty<bool> IsConcentrationEquipped { get; }

        /// <summary>
        /// Gets a value indicating whether noise trek is equipped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if such device equipped; otherwise, <c>false</c>.
        /// </value>
        IReadOnlyFluxusProperty<bool> IsNoiseTrekEquipped { get; }

        /// <summary>
        /// Gets a value indicating whether fast food is equipped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if such device equipped; otherwise, <c>false</c>.
        /// </value>
        IReadOnlyFluxusProperty<bool> IsFastFoodEquipped { get; }
    }
}
