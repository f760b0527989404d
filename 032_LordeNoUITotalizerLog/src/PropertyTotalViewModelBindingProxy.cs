namespace LordeNo.UI.TotalizerLog
{
    using LordeNo.UI.Common;
    
    /// <summary>
    /// View model binding proxy for the <see cref="PropertyTotalViewModel"/> class
    /// </summary>
    public class PropertyTotalViewModelBindingProxy : GenericBindingProxy<PropertyTotalViewModel>
    {
    }
}
