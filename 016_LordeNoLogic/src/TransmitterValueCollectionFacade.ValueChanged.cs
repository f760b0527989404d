using System;

namespace LordeNo.Logic
{
	/// <remarks>
	/// Value change of one device: the cached value follows it, and the facade reports the change
	/// to its listeners and its container.
	/// </remarks>
	public partial class TransmitterValueCollectionFacade<P, T>
	{
		private void OnValueChanged(object sender, EventArgs args)
		{
			var val = sender as TransmitterValue<T>;
			if (val == null)
				return;

			m_Value = val.Value;
			IsChanged = val.IsChanged;
			FireValueChanged(this);
			m_Container.TransmitterValueChanged(this);
		}
	}
}
