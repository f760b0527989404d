using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms	
{
	/// <summary>
	/// Provides support for multi-line tabs. Currently <see cref="TabAlignment.Left"/> and 
	/// <see cref="TabAlignment.Right"/> are not supported.
	/// </summary>
	/// <remarks>Currently <see cref="TabAlignment.Left"/> and <see cref="TabAlignment.Right"/> 
	/// are not supported. Also, the drawing of the tabs doesn't work well when switching 
	/// <see cref="TabControl.Appearance"/>. The application needs to be restarted when this 
	/// is required.</remarks>
	public class TabControlEx : TabControl
	{
		public TabControlEx() : base() { }

		/// <summary>
		/// Gets the display rectangle respecting the calculated number of rows.
		/// </summary>
		public override Rectangle DisplayRectangle {
			get {
				int rowsHeight;
				// Top and Bottom come before Left and Right in TabAlignment, so tabs along the
				// sides measure their row thickness from ItemSize.Width.
				if(Alignment <= TabAlignment.Bottom) 
					rowsHeight = ItemSize.Height;
				else							
					rowsHeight = ItemSize.Width;

				if(Appearance == TabAppearance.Normal)				
					rowsHeight = 3 + rowsHeight * RowCount;				
				else				
					rowsHeight = (5 + rowsHeight) * RowCount;

				switch(Alignment) {				
					case TabAlignment.Bottom:
						return new Rectangle(4, 4, Width - 8, Height - rowsHeight - 4);
					case TabAlignment.Left:
						return new Rectangle(rowsHeight, 4, Width - rowsHeight - 4, Height - 8);
					case TabAlignment.Right:
						return new Rectangle(4, 4, Width - rowsHeight - 4, Height - 8);
					default:
						// Top alignment, where the page starts below all the tab rows.
						return new Rectangle(1, rowsHeight, Width - 4, Height - rowsHeight - 3);
				}		
			}
		}			
	} // class TabControlEx
}
