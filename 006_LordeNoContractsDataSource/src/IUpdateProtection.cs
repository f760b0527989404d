/*
 * Holds an on/off flag for user update protection and its PIN as a string property.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IUpdateProtection
    {
        IFluxusProperty<bool> IsUserUpdateProtectionActive { get; }

        IFluxusPropertyWithString UserUpdateProtectionPin { get; }
    }
}
