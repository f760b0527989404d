/*
 * Read-only holder for one grid column header: the channel, the short and long name, and the unit.
 * All are set once in the constructor.
 */
namespace LordeNo.UI.DataView
{
	public class GridHeaderQuantityViewModel
	{
		public GridHeaderQuantityViewModel(string channel, string name, string longName, string unit)
		{
			Channel = channel;
			Name = name;
			LongName = longName;
			Unit = unit;
		}

		public string Channel { get; private set; }
		public string Name { get; private set; }
		public string LongName { get; private set; }
		public string Unit { get; private set; }
	}
}
