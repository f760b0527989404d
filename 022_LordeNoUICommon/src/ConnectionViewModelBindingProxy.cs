/*
 * Binding proxy typed for ConnectionViewModel, adding nothing to GenericBindingProxy.
 */
namespace LordeNo.UI.Common
{
	public class ConnectionViewModelBindingProxy : GenericBindingProxy<ConnectionViewModel>
	{
	}
}
