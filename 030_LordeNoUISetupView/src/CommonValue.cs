/*
 * Defines two plain data holders: a list box entry that pairs a name with a WPF color, and a named
 * item that carries a value.
 */
using System;
using System.Windows.Media;

namespace LordeNo.UI.SetupView
{
	public class LinkageListBoxItem
	{
		public LinkageListBoxItem(string name, Color foregroundColor)
		{
			Name = name;
			ForegroundColor = foregroundColor;
		}

		public string Name { get; private set; }
		public Color ForegroundColor { get; private set; }
	}

	public class CommonValue
	{
		public CommonValue(string item, object itemValue)
		{
			Item = item;
			ItemValue = itemValue;
		}

		public string Item { get; set; }
		public dynamic ItemValue { get; set; }
		/// <summary>
		/// The base description is empty; derived classes may override it.
		/// </summary>
		public virtual string Description { get { return String.Empty; } }
	}
}
