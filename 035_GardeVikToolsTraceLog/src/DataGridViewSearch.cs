using System;
using System.Windows.Forms;
using System.Drawing;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Searches the visible cells of a grid for a text, one selected row at a time, remembering
	/// where a search started so repeated Find Next calls wrap around and stop at that start row.
	/// </summary>
	class DataGridViewSearch
	{
		//	The data grid view to search
		protected DataGridView m_Grid;
		//	The find what form, the search criteria used for the current
		//	search
		//	Create a find what dialog if not already exists
		protected DataGridViewSearchForm m_oSearchForm;
		//	Previous Find What
		//	Direction of search
		enum Direction
		{
			Up,
			Down
		}
		/// <summary>
		/// Together with the search direction, a change of this string resets the start row, so the
		/// next call begins a new search.
		/// </summary>
		private string m_LastSearchString;
		//	Row serial number of the row in which find has started
		private int m_nStartRow = INVALID_ROW;
		//	Row serial number of the row where the previous search has ended
		//	The sample uses this row for searching after the previous invokation of this search
		private int m_nLastFoundRow = INVALID_ROW;
		private Direction m_LastSearchDirection = Direction.Down;

		/// <summary>
		/// Row indexes are never negative, so -1 marks "no row" for both the start row and the last
		/// found row.
		/// </summary>
		private const int INVALID_ROW = -1;

		//----------------------------------------------------------------------
		public DataGridViewSearch(DataGridView grid)
		{
			//	Save the grid reference
			m_Grid = grid;
			//	Keyboard shortcuts are handled by attaching to the grid's KeyDown
			grid.KeyDown += Grid_KeyDown;
		}
		//----------------------------------------------------------------------
		public void Show()
		{
			// The property creates the search form on first use and wires its events.
			SearchForm.Show();
		}
        //----------------------------------------------------------------------
        public void Hide()
        {
            if (m_oSearchForm != null)
            {
                // Only hides the form, so the typed search text is kept for the next Show or F3;
                // does nothing if the form was never created.
                m_oSearchForm.HideAndDontClear();
            }
        }
        //----------------------------------------------------------------------
        void Grid_KeyDown(object sender, KeyEventArgs e)
		{
            //	Check for Ctrl + F.  
            if (Keys.F == e.KeyCode && e.Control)
            {
                SearchForm.Show();
            }
            else if (Keys.F3 == e.KeyCode)
            {
                // F3 with the form hidden only shows it; the search itself runs on the next F3 or
                // button click.
                if (!SearchForm.Visible)
                {
                    SearchForm.Show();
                }
                else
                {
                    FindNext();
                }
            }
		}

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            FindNext();
        }

		void m_oFindStringForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.F3 == e.KeyCode)
			{
                FindNext();
			}
		}


		private void FindNext()
		{
            // The checkbox selects an upward search; unchecked means downward.
            if (m_oSearchForm.chkSearchUp.Checked)
            {
                FindNext(Direction.Up);
            }
            else
            {
                FindNext(Direction.Down);
            }
		}
		//----------------------------------------------------------------------
		private void FindNext(Direction direction)
		{
			//	Get the find criteria
			string sFindWhat = GetFindWhat();

            // The text is trimmed first, so an empty or whitespace-only text searches nothing.
            if (sFindWhat.Length < 1)
            {
                return;
            }

            if (m_Grid.Rows.Count < 1)
            {
                return;
            }

            if (m_Grid.Columns.Count < 1)
            {
                return;
            }


            //	Check if we are starting a new search or is it a new search
			if (sFindWhat != m_LastSearchString || m_LastSearchDirection != direction)
			{
				// A new text or direction forgets both remembered rows, which makes the code below
				// treat this as a fresh search from the current selection.
				m_LastSearchString = sFindWhat;
				//	Start from scrach
				m_nLastFoundRow = INVALID_ROW;
				m_nStartRow = INVALID_ROW;
				//	Save the current search direction
				m_LastSearchDirection = direction;
			}
			//	Sets nStartRow to the Row Serial number of the start row
			//	Set nLastFoundRow to the Row serial number where the search ended
			//	in previous invocation or for if this is the first invocation of this 
			//	search is set to m_oGrid.SelectedRows[0].Index
			if (INVALID_ROW != m_nStartRow)
			{
				//	This is a 'Find Next'
				int nSelectedRow = GetSelectedRowIndex();

				// If the user moved the selection since the last hit, the search restarts from the
				// newly selected row.
				if (INVALID_ROW != m_nLastFoundRow)
				{
					//	Check for selection change bw two succesive search
					if (nSelectedRow != m_nLastFoundRow)
					{
						//	Save new StartRow
						m_nStartRow = nSelectedRow;
						//	Start search from there, i.e. new Start row
						m_nLastFoundRow = INVALID_ROW;
					}
				}
			}
			else
			{
				// Uses the selected row, else the selected cell's row, else the current cell's row.
				int nSelectedRow = GetSelectedRowIndex();
				//	This is a new search
				//	Save current row selection as start
				m_nStartRow = nSelectedRow;
				m_nLastFoundRow = INVALID_ROW;
			}

			//	Prepare for the actual search
			//	START
			int nRowToCheck;
			bool bFound;
			// On a fresh search the start row itself is checked first, so a match in the selected
			// row is found before the scan moves on.
			if (INVALID_ROW == m_nLastFoundRow)
			{
				bFound = IsContainedInRow(m_nStartRow, sFindWhat);
				nRowToCheck = GetNextRowIndex(m_nStartRow, direction);
			}
			else
			{
				//	This is a find next and there was a previous find as well
				//	so get which row to start from, based on the search direction
				nRowToCheck = GetNextRowIndex(m_nLastFoundRow, direction);
				//	Reset the found flag
				bFound = false;
			}

			//	This is the row index we will try to select
			int nFoundRow = m_nStartRow;
			//	A typical forward search
			if (false == bFound)
			{
				//	We have to do search
				nFoundRow = nRowToCheck;
				//	Loop till we are back in the starting point
				while (nFoundRow != m_nStartRow)
				{
					//	Check the string in that row
					bFound = IsContainedInRow(nFoundRow, sFindWhat);
					// The loop ends at the start row, so every row is checked at most once per
					// call.
					if (bFound)
					{
						//	Stop searching
						break;
					}
					//	This will emulate the wrapping around of search
					nFoundRow = GetNextRowIndex(nFoundRow, direction);
				}
			}

			//	Finally DO the Select
			if (bFound)
			{
				//	Clear previous selection
				m_Grid.ClearSelection();
				// Selecting the first visible cell moves the current cell onto the found row.
				m_Grid.Rows[nFoundRow].Selected = true;
                for (int nCol = 0; nCol < m_Grid.Columns.Count; nCol++)
                {
                    if (m_Grid.Columns[nCol].Visible)
                    {
                        m_Grid.CurrentCell = m_Grid.Rows[nFoundRow].Cells[nCol];
                        m_Grid.Rows[nFoundRow].Cells[nCol].Selected = true;
                        break;
                    }
                }
				//	This row is found and selected
				m_nLastFoundRow = nFoundRow;

				// Keeps the search form from covering the row that was just found.
				MoveSearchFormAway(nFoundRow);
			}
			else
			{
                // A failed search keeps the remembered rows, so the next call scans the same cycle
                // again.
                MessageBox.Show("Find reached the starting point of search", m_oSearchForm.Text);
			}

			//END
		}
		//----------------------------------------------------------------------
		private int GetSelectedRowIndex()
		{
			if (m_Grid.SelectedRows.Count > 0)
			{
				return m_Grid.SelectedRows[0].Index;
			}
			if (m_Grid.SelectedCells.Count > 0)
			{
				return m_Grid.SelectedCells[0].RowIndex;
			}
			if (m_Grid.CurrentCell != null)
			{
				return m_Grid.CurrentCell.RowIndex;
			}
			return 0;
		}
		//----------------------------------------------------------------------
		private bool IsContainedInRow(int nRowIndex, string sFindWhat)
		{
			//	For a particular row, loop thru all cells to check if find matches
			for (int nColIndex = 0; nColIndex < m_Grid.Columns.Count; nColIndex++)
			{
                if (ContainedInCell(nRowIndex, nColIndex, sFindWhat))
                {
                    return true;
                }
			}
			return (false);
		}
		
		//----------------------------------------------------------------------
		private int GetNextRowIndex(int lastFoundRow, Direction direction)
		{
			//	This function emulates exact Excel search mechanism
			//	bw rows, once end of row is reached search get wrapped
			//	around to the other end
			//	Get where to start search from
			switch (direction)
			{
				default:
					throw new ArgumentException("unknown: " + direction);
				case Direction.Down:
					// Wraps around: with 10 rows, Down from 9 gives 0 and Up from 0 gives 9.
					if (lastFoundRow >= m_Grid.Rows.Count - 1)
					{
						return (0);
					}
					else
					{
						return (lastFoundRow + 1);
					}
				case Direction.Up:
					if (lastFoundRow <= 0)
					{
						return (m_Grid.Rows.Count - 1);
					}
					else
					{
						return (lastFoundRow - 1);
					}
				
			}			
		}
		//----------------------------------------------------------------------
		private void MoveSearchFormAway(int foundRow)
		{
			//	get the rectangle of the row that is found
			//	This is in a relative coordinate system of our form
			Rectangle oRow = m_Grid.GetCellDisplayRectangle(0, foundRow, false);
			//	Convert to screen coordinate
			oRow = m_Grid.RectangleToScreen(oRow);
			//	Make the cell rectangle full width of the grid
			oRow.Width = m_Grid.Width;
			//	Check if they intersect
			if (oRow.IntersectsWith(SearchForm.DesktopBounds))
			{
				//	Now calculate a new point to move the form to
				//	Form will open UNDER the row that has been found, provided it fits
				//	in the screen
				int nNewTop = oRow.Top + oRow.Height * 2;
				//	Check if this goes out of the screen bottom
				if ((nNewTop + SearchForm.DesktopBounds.Height  + 10) <
					Screen.FromControl(SearchForm).Bounds.Height)
				{
					//	Form fits, so no other change required
					SearchForm.Top = nNewTop;
				}
				else
				{
					//	Form length is bigger than available screen.
					//	Move the form above the row that has been found
					SearchForm.Top = oRow.Top - SearchForm.DesktopBounds.Height - 5;
				}
			}
		}
		//----------------------------------------------------------------------
		//	This gets the 'Find What' from FindString dialog box
		private string GetFindWhat()
		{
			//	Trim it
            string sFindWhat = m_oSearchForm.FindWhat.Trim();
            // The search text gets the same case folding as the cell text, so the comparison is
            // case-insensitive unless the checkbox is set.
            MakeEqual(ref sFindWhat);
            return (sFindWhat);
		}

        private DataGridViewSearchForm SearchForm
        {
            get
            {
                if (null == m_oSearchForm)
                {
                    m_oSearchForm = new DataGridViewSearchForm();
                    //	Intialize Find with
                    //	register a callback on the form for the events it expses
                    m_oSearchForm.btnFindNext.Click += btnFindNext_Click;
                    //	standard windows procedure to register for keyevent in sub-form
                    m_oSearchForm.KeyPreview = true;

                    //	finally register callback on the FindString form for
                    //	other keystroke events
                    m_oSearchForm.KeyDown += m_oFindStringForm_KeyDown;
                    // Owning the form keeps it above the grid's window.
                    m_oSearchForm.Owner = m_Grid.FindForm();
                }
                return m_oSearchForm;
            }

        }

        private void MakeEqual(ref string sInGrid)
        {
            if (!SearchForm.chkCaseSensitive.Checked)
            {
                sInGrid = sInGrid.ToLower();
            }
        }

        private bool ContainedInCell(int nRowIndex, int nColIndex, string sFindWhat)
        {
            string sOriginalInGrid;
            if (IsInThisCell(nRowIndex, nColIndex, sFindWhat, out sOriginalInGrid))
            {
                return true;
            }
            return false;
        }

        private bool IsInThisCell(int nRowIndex, int nColIndex, string sFindWhat, out string sOriginal)
        {
            sOriginal = string.Empty;

            if (!m_Grid.Columns[nColIndex].Visible)
            {
                return false;
            }

            // A null Value reads as an empty string.
            sOriginal = Convert.ToString(m_Grid.Rows[nRowIndex].Cells[nColIndex].Value);

            string TempSource = sOriginal;
            MakeEqual(ref TempSource);

            // Plain substring match; with case sensitivity off both sides are lowercased.
            if (-1 != TempSource.IndexOf(sFindWhat))
            {
                return true;
            }
            return false;
        }
	}
}
