/*
 * A binding proxy typed on itself, adding no members.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.DataView
{
	public class DataViewModelBindingProxy : GenericBindingProxy<DataViewModelBindingProxy>
	{
	}
}
