/*
 * A binding proxy typed on GridRowViewModel, adding no members.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.DataView
{
	public class GridRowViewModelBindingProxy : GenericBindingProxy<GridRowViewModel>
	{	
	}
}
