/*
 * Typed GenericBindingProxy for DisturbancesViewModel; it adds no members of its own.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class DisturbancesViewModelBindingProxy : GenericBindingProxy<DisturbancesViewModel>
    {
    }
}
