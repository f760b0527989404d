namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Usage setting whose default state is EUsage.FactoryDefault.
    /// </summary>
    internal class UsageTransmitterValue : TransmitterValue<EUsage>
    {
        public UsageTransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IFluxusProperty<EUsage> fluxusProperty)
            : base(container, info, fluxusProperty)
        {
        }

        public UsageTransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Optional<IFluxusProperty<EUsage>> optionalFluxusProperty)
            : base(container, info, optionalFluxusProperty)
        {
        }

        protected override bool ValueEquals(TransmitterValue<EUsage> otherValue)
        {
            // If both are default, do NOT compare write permissions nor allowed values!
            if (this.IsDefault() && otherValue.IsDefault())
            {
                // Two default values are equal when their default values match, regardless of
                // other state.
                return (this.DefaultValue == otherValue.DefaultValue);
            }
            return base.ValueEquals(otherValue);
        }

        protected override bool EqualsDefault()
        {
            // A value counts as default exactly when it equals EUsage.FactoryDefault.
            return (this.Value.CompareTo(EUsage.FactoryDefault) == 0);
        }
    }
}
