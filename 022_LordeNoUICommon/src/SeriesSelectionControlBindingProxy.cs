/*
 * Gives XAML a non-generic GenericBindingProxy type closed over SeriesSelectionControl.
 */
namespace LordeNo.UI.Common
{
    public class SeriesSelectionControlBindingProxy : GenericBindingProxy<SeriesSelectionControl>
    {
    }
}
