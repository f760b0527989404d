/*
 * Typed WPF binding proxy for StatisticsTableViewModel; CreateInstanceCore returns a new proxy, as
 * Freezable cloning requires.
 */
using System.Windows;

namespace LordeNo.UI.Common
{
    public class StatisticsTableViewModelBindingProxy : GenericBindingProxy<StatisticsTableViewModel>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new StatisticsTableViewModelBindingProxy();
        }
    }
}
