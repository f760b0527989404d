/*
 * Shows trace events in a virtual-mode DataGridView, one row per entry of the assigned list's
 * FilteredEvents, with a status bar of counts and a context menu for details, search, save, copy,
 * statistics, clear and column visibility. Assigning Content unhooks the previous list, reloads
 * the grid and subscribes to five FilteredEvents notifications. Those handlers move to the UI
 * thread with BeginInvoke before touching the grid or status bar, and resize RowCount under a lock
 * on the grid. Cell text and color are pulled on demand by grid_CellValueNeeded and
 * grid_CellFormatting, which index FilteredEvents by row number. m_Selected is kept current by
 * grid_SelectionChanged so that a reload can reselect the same event after rows shift.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using GardeVik.Tools.TraceLog.Properties;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// A UserControl that owns its grid, context menu and status strip, and draws its rows from the
    /// TraceEventList passed through Content instead of storing them in the grid.
    /// </summary>
    internal class TraceEventListGui : UserControl
    {
        #region Enums

        // grid column indices
        private const int c_idxNumber   = 0;
        /// <summary>
        /// These indices must match the order of the columns passed to grid.Columns.AddRange in
        /// InitializeComponent, because every switch on a column index and every Columns[...]
        /// lookup relies on that position.
        /// </summary>
        private const int c_idxDate     = 1;
        private const int c_idxTime     = 2;
        private const int c_idxDelta    = 3;
        /// <summary>
        /// The Relative column is hidden by the designer, and Content does not apply a setting to
        /// it or give it a menu entry.
        /// </summary>
        private const int c_idxRelative = 4;
        private const int c_idxSource   = 5;
        private const int c_idxProcess  = 6;
        private const int c_idxThread   = 7;
        private const int c_idxType     = 8;
        private const int c_idxId       = 9;
        private const int c_idxMessage  = 10;

        #endregion

        #region Member variables

        // event colors
        internal static readonly Color UnknownColor  = Color.Gray;
        /// <summary>
        /// Severity colors picked by GetColorForTraceEvent and applied as both normal and selected
        /// text color.
        /// </summary>
        internal static readonly Color CriticalColor = Color.Magenta;
        internal static readonly Color ErrorColor    = Color.FromArgb(  /*a=*/ 255, /*r=*/255, /*g=*/ 0,  /*b=*/ 40);
        internal static readonly Color WarningColor  = Color.FromArgb(  /*a=*/ 255, /*r=*/230, /*g=*/120, /*b=*/ 0);
        internal static readonly Color InfoColor     = Color.Green;
        internal static readonly Color VerboseColor  = Color.Blue;
        internal static readonly Color DefaultColor  = Color.Black;

        /// <summary>
        /// The list being shown; null until Content is set, in which case the status bar reads "No
        /// Messages".
        /// </summary>
        private TraceEventList m_events;
        /// <summary>
        /// Created once per control and bound to the grid; it is shown from the Find menu item and
        /// hidden when this control becomes invisible.
        /// </summary>
        private readonly DataGridViewSearch m_SearchForm;
        /// <summary>
        /// The event behind the currently selected row, used by FilteredEvents_Reloaded to find the
        /// same event again by its EventNumber.
        /// </summary>
        private TraceEvent m_Selected;

        #endregion

        #region Constructors

        public TraceEventListGui()
        {
            InitializeComponent();

            // Called before the grid is put into virtual mode so that repaints during fast updates
            // are double buffered.
            MakeGridFast(this.grid);

            m_events = null;
            m_SearchForm = new DataGridViewSearch(grid);

            // m_events is still null here, so this shows "No Messages".
            UpdateStatusBar();

            // enable virtual mode
            this.grid.VirtualMode = true;
            // In virtual mode the grid stores no cell values; it raises CellValueNeeded for each
            // visible cell and the handler fetches the value from FilteredEvents.
            this.grid.CellValueNeeded += grid_CellValueNeeded;
            this.grid.CellFormatting += grid_CellFormatting;
        }

        /// <summary>
        /// DoubleBuffered is protected on Control, so it is set through reflection; GetProperty
        /// with NonPublic finds it on the DataGridView type.
        /// </summary>
        private static void MakeGridFast(DataGridView grd)
        {
            System.Type dgvType = grd.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(grd, true, null);
        }
        #endregion

        #region Properties

        public TraceEventList Content
        {
            get { return m_events; }
            // Order matters: handlers are removed from the old list before the field is replaced,
            // the grid is reloaded from the new list, and only then are handlers attached, so no
            // notification arrives for a list the grid has not yet been sized for.
            set
            {
                // Reassigning the same list does nothing, which avoids double subscription of the
                // handlers below.
                if (m_events == value)
                {
                    return;
                }

                if (m_events != null)
                {
                    m_events.FilteredEvents.Cleared        -= FilteredEvents_Cleared;
                    m_events.FilteredEvents.LastEventAdded -= FilteredEvents_LastAdded;
                    m_events.FilteredEvents.FirstEventRemoved -= FilteredEvents_FirstRemoved;
                    m_events.FilteredEvents.Reloaded          -= FilteredEvents_Reloaded;
                    m_events.FilteredEvents.EventRejected     -= FilteredEvents_Rejected;
                }

                m_events = value;

                if (m_events != null)
                {
                    // Reuses the reload handler to size the grid to the new list and refresh the
                    // status bar; the event argument is not used by that handler.
                    FilteredEvents_Reloaded(null);
                }
                else
                {
                    this.grid.RowCount = 0;
                    UpdateStatusBar();
                }

                if (m_events != null)
                {
                    m_events.FilteredEvents.Cleared           += FilteredEvents_Cleared;
                    m_events.FilteredEvents.LastEventAdded    += FilteredEvents_LastAdded;
                    m_events.FilteredEvents.FirstEventRemoved += FilteredEvents_FirstRemoved;
                    m_events.FilteredEvents.Reloaded          += FilteredEvents_Reloaded;
                    m_events.FilteredEvents.EventRejected     += FilteredEvents_Rejected;

                    // Column visibility comes from the list's General settings and is copied both
                    // to the grid and to the checked state of the column menu items, so the two
                    // agree until the user toggles an item.
                    GeneralSettings se = m_events.Settings.General;

                    // set grid columns visible
                    this.grid.Columns[c_idxNumber ].Visible = se.NumberColumnVisible;
                    this.grid.Columns[c_idxDate   ].Visible = se.DateColumnVisible;
                    this.grid.Columns[c_idxTime   ].Visible = se.TimeColumnVisible;
                    this.grid.Columns[c_idxDelta  ].Visible = se.DeltaColumnVisible;
                    this.grid.Columns[c_idxSource ].Visible = se.SourceColumnVisible;
                    this.grid.Columns[c_idxProcess].Visible = se.ProcessColumnVisible;
                    this.grid.Columns[c_idxThread ].Visible = se.ThreadColumnVisible;
                    this.grid.Columns[c_idxType   ].Visible = se.TypeColumnVisible;
                    this.grid.Columns[c_idxId     ].Visible = se.IdColumnVisible;
                    this.grid.Columns[c_idxMessage].Visible = se.MessageColumnVisible;

                    // reflect column visibility in the context menu
                    this.numberToolStripMenuItem.Checked = se.NumberColumnVisible;
                    this.dateToolStripMenuItem.Checked = se.DateColumnVisible;
                    this.timeToolStripMenuItem.Checked = se.TimeColumnVisible;
                    this.deltaToolStripMenuItem.Checked = se.DeltaColumnVisible;
                    this.sourceToolStripMenuItem.Checked = se.SourceColumnVisible;
                    this.processToolStripMenuItem.Checked = se.ProcessColumnVisible;
                    this.threadToolStripMenuItem.Checked = se.ThreadColumnVisible;
                    this.typeToolStripMenuItem.Checked = se.TypeColumnVisible;
                    this.idToolStripMenuItem.Checked = se.IdColumnVisible;
                    this.messageToolStripMenuItem.Checked = se.MessageColumnVisible;
                }
            }
        }

        #endregion

        #region Eventlist events

        private void FilteredEvents_Cleared(TraceEvent ev)
        {
            // Notifications may be raised on a non-UI thread; the call is requeued on the UI
            // thread with BeginInvoke and this invocation returns at once.
            if (this.InvokeRequired)
            {
                MethodInvoker delegator = delegate
                {
                    FilteredEvents_Cleared(ev);
                };
                this.BeginInvoke(delegator);
                return;
            }

            // After a clear the grid only needs the new row count; selection is not restored.
            lock (this.grid)
            {
                this.grid.RowCount = m_events.FilteredEvents.Count;
                UpdateStatusBar();
            }
        }

        private void FilteredEvents_LastAdded(TraceEvent newEvent)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker delegator = delegate
                {
                    FilteredEvents_LastAdded(newEvent);
                };
                this.BeginInvoke(delegator);
                return;
            }

            lock (this.grid)
            {
                // Read before RowCount changes, since growing the grid would make the previously
                // last row no longer last.
                bool lastRowSelected = IsLastRowSelected();

                this.grid.RowCount = m_events.FilteredEvents.Count;

                // Keeps the view following the newest event: if the last row (or nothing, on an
                // empty grid) was selected, the new last row is selected and scrolled into view;
                // otherwise the user's selection is left alone.
                if (lastRowSelected)
                {
                    SelectLastRow();
                }

                // Forces visible cells to be requested again, because values in virtual mode are
                // not cached by index.
                this.grid.Invalidate();
            }

            UpdateStatusBar();
        }

        private void FilteredEvents_FirstRemoved(TraceEvent ev)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker delegator = delegate
                {
                    FilteredEvents_FirstRemoved(ev);
                };
                this.BeginInvoke(delegator);
                return;
            }

            lock (this.grid)
            {
                // When the oldest event is dropped every remaining event moves up one row; for
                // example, with row 5 selected the same event is at row 4 afterwards, hence the
                // minus one below.
                int selectedRowIndex = GetSelectedRowIndex();
                bool lastRowSelected = IsLastRowSelected();

                this.grid.RowCount = m_events.FilteredEvents.Count;

                if (lastRowSelected)
                {
                    SelectLastRow();
                }
                else
                {
                    // If row 0 was selected its event is gone, index becomes -1, and
                    // SelectRowWithIndex ignores it.
                    SelectRowWithIndex(selectedRowIndex - 1);
                }

                this.grid.Invalidate();
            }

            UpdateStatusBar();
        }

        private void FilteredEvents_Reloaded(TraceEvent ev)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker delegator = delegate
                {
                    FilteredEvents_Reloaded(ev);
                };
                this.BeginInvoke(delegator);
                return;
            }

            // Shown while the grid reloads; UpdateStatusBar at the end replaces it with the
            // counts.
            this.toolStripStatusLabelMessages.Text = "Loading Messages ...";
            this.grid.SuspendLayout();

            lock (this.grid)
            {
                // Both values are captured before the row count changes: whether the view was at
                // the end, and which event (by number, not row) was selected.
                bool lastRowSelected = IsLastRowSelected();
                int selectedEventNumber = GetSelectedEventNumber();

                // Holding the list's lock keeps its count and contents stable while the grid is
                // resized and the selection is searched for.
                lock (m_events.FilteredEvents)
                {
                    // Rows are cleared first only when the list shrank, so the grid drops the
                    // surplus rows before RowCount is reduced.
                    if (this.grid.RowCount > m_events.FilteredEvents.Count)
                    {
                        this.grid.Rows.Clear();
                    }

                    this.grid.RowCount = m_events.FilteredEvents.Count;

                    if (lastRowSelected)
                    {
                        SelectLastRow();
                    }
                    else
                    {
                        // The event is located by its EventNumber because filtering may have moved
                        // it to another row; a result outside 0..RowCount-1 leaves the selection
                        // unchanged.
                        int newRowIndex = m_events.FilteredEvents.GetIndexFromEventNumber(selectedEventNumber);
                        SelectRowWithIndex(newRowIndex);
                    }
                }

                this.grid.Invalidate();
            }

            this.grid.ResumeLayout();

            UpdateStatusBar();
        }

        /// <summary>
        /// Does nothing on an empty grid; otherwise selects the final row and scrolls so it is the
        /// first displayed row.
        /// </summary>
        private void SelectLastRow()
        {
            if (this.grid.RowCount != 0)
            {
                this.grid.Rows[this.grid.RowCount - 1].Selected = true;
                this.grid.FirstDisplayedScrollingRowIndex = this.grid.RowCount - 1;
            }
        }

        /// <summary>
        /// Indexes outside the current rows, such as -1 for "no selection", are ignored rather than
        /// thrown on.
        /// </summary>
        private void SelectRowWithIndex(int selectedRowIndex)
        {
            if (selectedRowIndex < 0)
            {
                return;
            }

            if (selectedRowIndex >= this.grid.RowCount)
            {

                return;
            }

            this.grid.Rows[selectedRowIndex].Selected = true;
        }

        /// <summary>
        /// Uses the first selected row because MultiSelect is off and SelectionMode is
        /// FullRowSelect; returns -1 when nothing is selected.
        /// </summary>
        private int GetSelectedRowIndex()
        {
            int selectedRowIndex;
            if (this.grid.SelectedRows.Count != 0)
            {
                selectedRowIndex = this.grid.SelectedRows[0].Index;
            }
            else
            {
                selectedRowIndex = -1;
            }

            return selectedRowIndex;
        }

        /// <summary>
        /// Also true for an empty grid, so the first events added to an empty view start the
        /// follow-the-end behaviour in FilteredEvents_LastAdded.
        /// </summary>
        private bool IsLastRowSelected()
        {
            int selectedRowIndex = GetSelectedRowIndex();
            return selectedRowIndex == this.grid.RowCount - 1 || this.grid.RowCount == 0;
        }

        /// <summary>
        /// -1 stands for "no selected event" and is passed to GetIndexFromEventNumber during a
        /// reload.
        /// </summary>
        private int GetSelectedEventNumber()
        {
            if (m_Selected == null)
            {
                return -1;
            }

            return m_Selected.EventNumber;
        }

        /// <summary>
        /// A rejected event changes no rows, only the counts in the status bar.
        /// </summary>
        private void FilteredEvents_Rejected(TraceEvent ev)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker delegator = delegate
                {
                    FilteredEvents_Rejected(ev);
                };
                this.BeginInvoke(delegator);
                return;
            }

            UpdateStatusBar();
        }

        /// <summary>
        /// Removed is derived as all minus filtered; for example 100 events with 60 kept shows
        /// "Filter Removed 40   Filter Kept 60". The out-of-scope counts are appended only when
        /// AllEvents reports removals.
        /// </summary>
        private void UpdateStatusBar()
        {
            if (m_events != null)
            {
                this.toolStripStatusLabelMessages.Text =
                       "Message Count " + m_events.AllEvents.Count +
                       "   Filter Removed " + (m_events.AllEvents.Count - m_events.FilteredEvents.Count) +
                       "   Filter Kept " + m_events.FilteredEvents.Count +
                       "   Grid Displays " + grid.Rows.Count;
                if (m_events.AllEvents.RemovedCount > 0)
                {
                    this.toolStripStatusLabelMessages.Text +=
                       "  Out Of Scope " + m_events.AllEvents.RemovedCount +
                       "  Out Of Scope Filtered " + m_events.FilteredEvents.RemovedCount;
                }
            }
            else
            {
                this.toolStripStatusLabelMessages.Text = "No Messages";
            }
        }

        /// <summary>
        /// Writes one ToXmlEntry line per filtered event; an empty list or a cancelled dialog
        /// returns before any file is created.
        /// </summary>
        private void SaveFilteredMessagesToFile()
        {
            if (this.m_events.FilteredEvents.Count == 0)
            {
                MessageBox.Show("Nothing to save: 0 filtered messages.", "Save Filtered Messages");
                return;
            }

            if (DialogResult.OK != this.saveFileDialog.ShowDialog())
            {
                return;
            }

            EventList eventList = this.m_events.FilteredEvents;
            string eventListFilename = this.saveFileDialog.FileName;
            try
            {
                int filteredLength = 0;
                // The list is locked for the whole write so new or removed events cannot change it
                // during the enumeration; the count shown afterwards is the number of lines
                // written.
                lock (eventList)
                {
                    StreamWriter s = File.CreateText(eventListFilename);
                    using (s)
                    {
                        foreach (TraceEvent e in eventList)
                        {
                            s.WriteLine(e.ToXmlEntry());
                            ++filteredLength;
                        }
                    }
                }//lock

                MessageBox.Show("Saved " + filteredLength + " trace events to " + Environment.NewLine + Environment.NewLine + eventListFilename,
                                "Save Filtered Messages");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to save " + eventListFilename + Environment.NewLine + Environment.NewLine + ex,
                                "Save Filtered Messages");
            }
        }

        /// <summary>
        /// Builds the clipboard text under the list's lock, then sets the clipboard after the lock
        /// is released; failures are shown in a message box.
        /// </summary>
        private void CopyFilteredMessagesToClipboard()
        {
            EventList eventList = this.m_events.FilteredEvents;

            try
            {
                int filteredLength = 0;
                StringBuilder stringBuilder = new StringBuilder();

                lock (eventList)
                {
                    foreach (TraceEvent e in eventList)
                    {
                        stringBuilder.AppendLine(e.RenderStringForClipboard());
                        ++filteredLength;
                    }
                }

                Clipboard.SetText(stringBuilder.ToString());
                MessageBox.Show("Copied " + filteredLength + " trace events to clipboard",
                                "Copy Filtered Messages");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to copy trace events to clipboard" + Environment.NewLine + Environment.NewLine + ex,
                                "Copy Filtered Messages");
            }
        }

        #endregion

        #region Grid Formatting

        /// <summary>
        /// Maps the event type to a color; Verbose events whose Source is exactly "?" are drawn
        /// gray instead of blue, and types not listed fall back to black.
        /// </summary>
        private static Color GetColorForTraceEvent(TraceEvent traceEvent)
        {
            switch (traceEvent.Type)
            {
                case System.Diagnostics.TraceEventType.Critical:
                    return CriticalColor;
                case System.Diagnostics.TraceEventType.Error:
                    return ErrorColor;
                case System.Diagnostics.TraceEventType.Warning:
                    return WarningColor;
                case System.Diagnostics.TraceEventType.Information:
                    return InfoColor;
                case System.Diagnostics.TraceEventType.Verbose:
                    return ("?" == traceEvent.Source) ? UnknownColor : VerboseColor;
                default:
                    return DefaultColor;
            }
        }

        /// <summary>
        /// Applies the event's color to the whole row; SelectionForeColor is set too so selected
        /// rows keep their severity color on the gold selection background.
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            TraceEvent trcEvt = this.m_events.FilteredEvents[e.RowIndex];
            if (trcEvt == null)
            {
                return;
            }

            Color clr = GetColorForTraceEvent(trcEvt);
            e.CellStyle.ForeColor = clr;
            e.CellStyle.SelectionForeColor = clr;
        }

        /// <summary>
        /// Virtual-mode value provider: fetches the event at the row index from FilteredEvents and
        /// returns the field for the requested column; negative row indexes, such as the header,
        /// are skipped.
        /// </summary>
        private void grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0)

            {
                return;
            }

            TraceEvent traceEvent = this.m_events.FilteredEvents[e.RowIndex];
            if (traceEvent == null)
            {
                return;
            }

            switch (e.ColumnIndex)
            {
                case c_idxNumber:
                    e.Value = traceEvent.EventNumber;
                    break;
                case c_idxDate:
                    e.Value = traceEvent.Time.ToString("yyyy-MM-dd");
                    break;
                case c_idxTime:
                    // Milliseconds are appended separately with three digits; for example 14:05:09
                    // and 7 ms gives "14:05:09.007".
                    e.Value = traceEvent.Time.ToString("HH:mm:ss.") + traceEvent.Time.Millisecond.ToString("000");
                    break;
                case c_idxDelta:
                // Delta and Relative share one computation: the time since the event in the
                // previous row, or zero for the first row.
                case c_idxRelative:
                    {
                        TraceEvent prevEvent = null;
                        if (e.RowIndex > 0)
                        {
                            prevEvent = this.m_events.FilteredEvents[e.RowIndex - 1];
                        }
                        TimeSpan deltaOrRelSpan = (prevEvent != null) ? traceEvent.Time - prevEvent.Time : TimeSpan.Zero;
                        // A negative span gets 24 hours added; for example a previous event at
                        // 10:00:05 and this one at 10:00:02 gives -3 s, shown as 23:59:57.000.
                        deltaOrRelSpan = (deltaOrRelSpan >= TimeSpan.Zero) ? deltaOrRelSpan : deltaOrRelSpan.Add(new TimeSpan(24, 0, 0)); // fix delta times (possibly blown by one day) in log files due to wrong system time in the past

                        e.Value = SpanToString(deltaOrRelSpan);
                        break;
                    }
                case c_idxSource:
                    e.Value = traceEvent.Source;
                    break;
                case c_idxProcess:
                    e.Value = traceEvent.Process;
                    break;
                case c_idxThread:
                    e.Value = traceEvent.Thread;
                    break;
                case c_idxType:
                    e.Value = traceEvent.Type.ToString();
                    break;
                case c_idxId:
                    e.Value = traceEvent.Id;
                    break;
                case c_idxMessage:
                    e.Value = traceEvent.Message;
                    break;
            }
        }

        /// <summary>
        /// Formats hours, minutes, seconds and milliseconds only; whole days are not shown, so 1
        /// day 2 h 3 min 4 s 5 ms becomes "02:03:04.005".
        /// </summary>
        private static string SpanToString(TimeSpan span)
        {
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00") + "." + span.Milliseconds.ToString("000");
        }

        /// <summary>
        /// Supplies custom comparisons for the Number, Date and Time columns using the events
        /// stored in the rows' Tag; other columns are left to the grid's default comparison because
        /// Handled stays false.
        /// </summary>
        private void grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            TraceEvent ev1 = (TraceEvent)this.grid.Rows[e.RowIndex1].Tag;
            TraceEvent ev2 = (TraceEvent)this.grid.Rows[e.RowIndex2].Tag;

            switch (e.Column.Index)
            {
                case c_idxNumber:
                    e.SortResult = TraceEvent.CompareByRunningIndex(ev1, ev2);
                    e.Handled = true;
                    break;

                case c_idxDate:
                    e.SortResult = TraceEvent.CompareByDateTime(ev1, ev2);
                    e.Handled = true;
                    break;

                case c_idxTime:
                    e.SortResult = TraceEvent.CompareByDateTime(ev1, ev2);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Date and Time sort by the same full timestamp, so after sorting on either one both
        /// headers show the same glyph; sorting on any other column clears both.
        /// </summary>
        private void grid_Sorted(object sender, EventArgs e)
        {
            int colIndex = this.grid.SortedColumn.Index;
            if (c_idxDate != colIndex && c_idxTime != colIndex)

            {
                this.grid.Columns[c_idxDate].HeaderCell.SortGlyphDirection = SortOrder.None;
                this.grid.Columns[c_idxTime].HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            else
            {
                SortOrder currOrder = this.grid.SortOrder;
                this.grid.Columns[c_idxDate].HeaderCell.SortGlyphDirection = currOrder;
                this.grid.Columns[c_idxTime].HeaderCell.SortGlyphDirection = currOrder;
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click runs, so Checked is the new state;
        /// it is applied to the column and stored back into the list's settings, as in each handler
        /// below.
        /// </summary>
        private void numberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxNumber ].Visible = this.numberToolStripMenuItem.Checked;
            m_events.Settings.General.NumberColumnVisible = this.numberToolStripMenuItem.Checked;
        }

        private void dateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxDate ].Visible = this.dateToolStripMenuItem.Checked;
            m_events.Settings.General.DateColumnVisible = this.dateToolStripMenuItem.Checked;
        }

        private void timeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxTime ].Visible = this.timeToolStripMenuItem.Checked;
            m_events.Settings.General.TimeColumnVisible = this.timeToolStripMenuItem.Checked;
        }

        private void deltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxDelta ].Visible = this.deltaToolStripMenuItem.Checked;
            m_events.Settings.General.DeltaColumnVisible = this.deltaToolStripMenuItem.Checked;
        }

        private void sourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxSource ].Visible = this.sourceToolStripMenuItem.Checked;
            m_events.Settings.General.SourceColumnVisible = this.sourceToolStripMenuItem.Checked;
        }

        private void processToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxProcess].Visible = this.processToolStripMenuItem.Checked;
            m_events.Settings.General.ProcessColumnVisible = this.processToolStripMenuItem.Checked;
        }

        private void threadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxThread ].Visible = this.threadToolStripMenuItem.Checked;
            m_events.Settings.General.ThreadColumnVisible = this.threadToolStripMenuItem.Checked;
        }

        private void typeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxType ].Visible = this.typeToolStripMenuItem.Checked;
            m_events.Settings.General.TypeColumnVisible = this.typeToolStripMenuItem.Checked;
        }

        private void idToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxId ].Visible = this.idToolStripMenuItem.Checked;
            m_events.Settings.General.IdColumnVisible = this.idToolStripMenuItem.Checked;
        }

        private void messageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.grid.Columns[c_idxMessage].Visible = this.messageToolStripMenuItem.Checked;
            m_events.Settings.General.MessageColumnVisible = this.messageToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Clears the list itself; the grid then follows through the list's Cleared notification.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Content.Clear();
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ShowMessageDetails(e.RowIndex);
        }

        /// <summary>
        /// Opens a modal details dialog for the event at the row; negative indexes, such as a
        /// header double-click, are ignored.
        /// </summary>
        private void ShowMessageDetails(int rowIndex)

        {
            if (0 > rowIndex)

            {
                return;
            }

            TraceEvent traceEvent = this.m_events.FilteredEvents[rowIndex];
            MessageDetailsForm form = new MessageDetailsForm(traceEvent);
            form.ShowDialog();
        }

        /// <summary>
        /// Hides the search window together with this control so it is not left floating.
        /// </summary>
        private void TraceEventListGui_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                m_SearchForm.Hide();
            }
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_SearchForm.Show();
        }

        /// <summary>
        /// Uses the first selected cell's row, and does nothing when no cell is selected.
        /// </summary>
        private void messageDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (0 < this.grid.SelectedCells.Count)
            {
                ShowMessageDetails(this.grid.SelectedCells[0].RowIndex);
            }
        }

        /// <summary>
        /// Details, Clear and Save are disabled while the grid has no rows.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.messageDetailsToolStripMenuItem.Enabled = grid.Rows.Count > 0;
            this.clearToolStripMenuItem.Enabled = grid.Rows.Count > 0;
            this.saveDisplayedMessagesToolStripMenuItem.Enabled = grid.Rows.Count > 0;
        }

        private void saveDisplayedMessagesToolStripMenuItem_Click(object sender, EventArgs e)

        {
            SaveFilteredMessagesToFile();
        }

        /// <summary>
        /// Remembers the selected event rather than its row, since rows shift when events are
        /// added, removed or refiltered.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (grid.SelectedRows.Count > 0)
            {
                m_Selected = m_events.FilteredEvents[grid.SelectedRows[0].Index];
            }
            else
            {
                m_Selected = null;
            }
        }

        private void copyDisplayedMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyFilteredMessagesToClipboard();
        }

        /// <summary>
        /// Scrolls the selected row to the top of the visible area and gives the grid keyboard
        /// focus.
        /// </summary>
        private void scrollToCurrentRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (0 < this.grid.SelectedRows.Count)
            {
                this.grid.FirstDisplayedScrollingRowIndex = this.grid.SelectedRows[0].Index;
                this.grid.Focus();
            }
        }

        /// <summary>
        /// Statistics are built while the filtered list is locked; on any exception the message is
        /// shown and no form is opened.
        /// </summary>
        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Statistics statistics = new Statistics();
            try
            {
                lock (m_events.FilteredEvents)
                {
                    statistics.Build(m_events.FilteredEvents);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return;
            }

            StatisticsForm form = new StatisticsForm();
            form.Fill(statistics);
            form.Show();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-created controls; the column fields correspond, in AddRange order, to the c_idx
        /// constants at the top of the class.
        /// </summary>
        private IContainer components;
        private DataGridView grid;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem columnsToolStripMenuItem;
        private ToolStripMenuItem numberToolStripMenuItem;
        private ToolStripMenuItem dateToolStripMenuItem;
        private ToolStripMenuItem timeToolStripMenuItem;
        private ToolStripMenuItem sourceToolStripMenuItem;
        private ToolStripMenuItem processToolStripMenuItem;
        private ToolStripMenuItem threadToolStripMenuItem;
        private ToolStripMenuItem typeToolStripMenuItem;
        private ToolStripMenuItem idToolStripMenuItem;
        private ToolStripMenuItem messageToolStripMenuItem;
        private StatusStrip statusStripMessages;
        private ToolStripStatusLabel toolStripStatusLabelMessages;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem messageDetailsToolStripMenuItem;
        private ToolStripMenuItem saveDisplayedMessagesToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem deltaToolStripMenuItem;
        private ToolStripMenuItem copyDisplayedMessagesToolStripMenuItem;
        private ToolStripMenuItem scrollToCurrentRowToolStripMenuItem;
        private DataGridViewTextBoxColumn colNumber;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colDelta;
        private DataGridViewTextBoxColumn colRelative;
        private DataGridViewTextBoxColumn colSource;
        private DataGridViewTextBoxColumn colProcess;
        private DataGridViewTextBoxColumn colThread;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colEventId;
        private DataGridViewTextBoxColumn colMessage;
        private ToolStripMenuItem statisticsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;

        /// <summary>
        /// Disposes the designer container, which holds the context menu, before the base class
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the grid with its eleven columns, the context menu with its
        /// column submenu of check-on-click items, the status strip and the save dialog, and wires
        /// their events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.grid = new DataGridView();
            this.colNumber = new DataGridViewTextBoxColumn();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colTime = new DataGridViewTextBoxColumn();
            this.colDelta = new DataGridViewTextBoxColumn();
            this.colRelative = new DataGridViewTextBoxColumn();
            this.colSource = new DataGridViewTextBoxColumn();
            this.colProcess = new DataGridViewTextBoxColumn();
            this.colThread = new DataGridViewTextBoxColumn();
            this.colType = new DataGridViewTextBoxColumn();
            this.colEventId = new DataGridViewTextBoxColumn();
            this.colMessage = new DataGridViewTextBoxColumn();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.messageDetailsToolStripMenuItem = new ToolStripMenuItem();
            this.searchToolStripMenuItem = new ToolStripMenuItem();
            this.saveDisplayedMessagesToolStripMenuItem = new ToolStripMenuItem();
            this.copyDisplayedMessagesToolStripMenuItem = new ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.scrollToCurrentRowToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.columnsToolStripMenuItem = new ToolStripMenuItem();
            this.numberToolStripMenuItem = new ToolStripMenuItem();
            this.dateToolStripMenuItem = new ToolStripMenuItem();
            this.timeToolStripMenuItem = new ToolStripMenuItem();
            this.deltaToolStripMenuItem = new ToolStripMenuItem();
            this.sourceToolStripMenuItem = new ToolStripMenuItem();
            this.processToolStripMenuItem = new ToolStripMenuItem();
            this.threadToolStripMenuItem = new ToolStripMenuItem();
            this.typeToolStripMenuItem = new ToolStripMenuItem();
            this.idToolStripMenuItem = new ToolStripMenuItem();
            this.messageToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.clearToolStripMenuItem = new ToolStripMenuItem();
            this.statusStripMessages = new StatusStrip();
            this.toolStripStatusLabelMessages = new ToolStripStatusLabel();
            this.saveFileDialog = new SaveFileDialog();
            ((ISupportInitialize)(this.grid)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.statusStripMessages.SuspendLayout();
            this.SuspendLayout();
            //
            // grid
            //
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = Color.WhiteSmoke;
            alternatingCellStyle.SelectionBackColor = Color.Gold;
            this.grid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new DataGridViewColumn[] {
                this.colNumber,
                this.colDate,
                this.colTime,
                this.colDelta,
                this.colRelative,
                this.colSource,
                this.colProcess,
                this.colThread,
                this.colType,
                this.colEventId,
                this.colMessage});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.Gold;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.grid.DefaultCellStyle = defaultCellStyle;
            this.grid.Location = new Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(200, 245, 255);
            this.grid.RowTemplate.Height = 18;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new Size(1131, 483);
            this.grid.TabIndex = 0;
            this.grid.SortCompare += new DataGridViewSortCompareEventHandler(this.grid_SortCompare);
            this.grid.Sorted += new EventHandler(this.grid_Sorted);
            this.grid.CellDoubleClick += new DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);
            //
            // colNumber
            //
            this.colNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colNumber.HeaderText = "Number";
            this.colNumber.Name = "colNumber";
            this.colNumber.ReadOnly = true;
            this.colNumber.ToolTipText = "number of the event";
            this.colNumber.Width = 50;
            //
            // colDate
            //
            this.colDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.ToolTipText = "the event date";
            this.colDate.Width = 70;
            //
            // colTime
            //
            this.colTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colTime.HeaderText = "Time";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.ToolTipText = "the event time";
            this.colTime.Width = 80;
            //
            // colDelta
            //
            this.colDelta.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colDelta.HeaderText = "Delta";
            this.colDelta.Name = "colDelta";
            this.colDelta.ReadOnly = true;
            this.colDelta.ToolTipText = "time difference to previous visible event";
            this.colDelta.Width = 78;
            //
            // colRelative
            //
            this.colRelative.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colRelative.HeaderText = "Relative";
            this.colRelative.Name = "colRelative";
            this.colRelative.ReadOnly = true;
            this.colRelative.ToolTipText = "time difference to selected event";
            this.colRelative.Visible = false;
            this.colRelative.Width = 80;
            //
            // colSource
            //
            this.colSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colSource.HeaderText = "Source";
            this.colSource.Name = "colSource";
            this.colSource.ReadOnly = true;
            this.colSource.ToolTipText = "the event source";
            this.colSource.Width = 180;
            //
            // colProcess
            //
            this.colProcess.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colProcess.HeaderText = "Process (Id)";
            this.colProcess.Name = "colProcess";
            this.colProcess.ReadOnly = true;
            this.colProcess.ToolTipText = "the process name (id) of the event";
            this.colProcess.Width = 200;
            //
            // colThread
            //
            this.colThread.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colThread.HeaderText = "Thread (Id)";
            this.colThread.Name = "colThread";
            this.colThread.ReadOnly = true;
            this.colThread.ToolTipText = "the thread name (id) of the event";
            this.colThread.Width = 90;
            //
            // colType
            //
            this.colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.ToolTipText = "type or severity of the event";
            this.colType.Width = 70;
            //
            // colEventId
            //
            this.colEventId.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colEventId.HeaderText = "Id";
            this.colEventId.Name = "colEventId";
            this.colEventId.ReadOnly = true;
            this.colEventId.ToolTipText = "the custom event id";
            this.colEventId.Width = 35;
            //
            // colMessage
            //
            this.colMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colMessage.HeaderText = "Message";
            this.colMessage.Name = "colMessage";
            this.colMessage.ReadOnly = true;
            this.colMessage.ToolTipText = "the event message";
            //
            // contextMenuStrip
            //
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.messageDetailsToolStripMenuItem,
                this.searchToolStripMenuItem,
                this.saveDisplayedMessagesToolStripMenuItem,
                this.copyDisplayedMessagesToolStripMenuItem,
                this.scrollToCurrentRowToolStripMenuItem,
                this.toolStripMenuItem2,
                this.columnsToolStripMenuItem,
                this.toolStripMenuItem3,
                this.statisticsToolStripMenuItem,
                this.toolStripMenuItem1,
                this.clearToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(216, 220);
            this.contextMenuStrip.Opening += new CancelEventHandler(this.contextMenuStrip_Opening);
            //
            // messageDetailsToolStripMenuItem
            //
            this.messageDetailsToolStripMenuItem.Image = Resources.Textbox;
            this.messageDetailsToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.messageDetailsToolStripMenuItem.Name = "messageDetailsToolStripMenuItem";
            this.messageDetailsToolStripMenuItem.Size = new Size(215, 22);
            this.messageDetailsToolStripMenuItem.Text = "Show Message Details...";
            this.messageDetailsToolStripMenuItem.Click += new EventHandler(this.messageDetailsToolStripMenuItem_Click);
            //
            // searchToolStripMenuItem
            //
            this.searchToolStripMenuItem.Image = Resources.Find;
            this.searchToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.searchToolStripMenuItem.Size = new Size(215, 22);
            this.searchToolStripMenuItem.Text = "Find Text...";
            this.searchToolStripMenuItem.Click += new EventHandler(this.searchToolStripMenuItem_Click);
            //
            // saveDisplayedMessagesToolStripMenuItem
            //
            this.saveDisplayedMessagesToolStripMenuItem.Image = Resources.Save;
            this.saveDisplayedMessagesToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.saveDisplayedMessagesToolStripMenuItem.Name = "saveDisplayedMessagesToolStripMenuItem";
            this.saveDisplayedMessagesToolStripMenuItem.Size = new Size(215, 22);
            this.saveDisplayedMessagesToolStripMenuItem.Text = "Save Displayed Messages...";
            this.saveDisplayedMessagesToolStripMenuItem.Click += new EventHandler(this.saveDisplayedMessagesToolStripMenuItem_Click);
            //
            // copyDisplayedMessagesToolStripMenuItem
            //
            this.copyDisplayedMessagesToolStripMenuItem.Image = Resources.CopyHS;
            this.copyDisplayedMessagesToolStripMenuItem.Name = "copyDisplayedMessagesToolStripMenuItem";
            this.copyDisplayedMessagesToolStripMenuItem.Size = new Size(215, 22);
            this.copyDisplayedMessagesToolStripMenuItem.Text = "Copy Displayed Messages";
            this.copyDisplayedMessagesToolStripMenuItem.Click += new EventHandler(this.copyDisplayedMessagesToolStripMenuItem_Click);
            //
            // statisticsToolStripMenuItem
            //
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new Size(215, 22);
            this.statisticsToolStripMenuItem.Text = "Statistics...";
            this.statisticsToolStripMenuItem.Click += new EventHandler(this.statisticsToolStripMenuItem_Click);
            //
            // toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(212, 6);
            //
            // scrollToCurrentRowToolStripMenuItem
            //
            this.scrollToCurrentRowToolStripMenuItem.Name = "scrollToCurrentRowToolStripMenuItem";
            this.scrollToCurrentRowToolStripMenuItem.Size = new Size(215, 22);
            this.scrollToCurrentRowToolStripMenuItem.Text = "Scroll To Selected Row";
            this.scrollToCurrentRowToolStripMenuItem.Click += new EventHandler(this.scrollToCurrentRowToolStripMenuItem_Click);
            //
            // toolStripMenuItem2
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(212, 6);
            //
            // columnsToolStripMenuItem
            //
            this.columnsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.numberToolStripMenuItem,
                this.dateToolStripMenuItem,
                this.timeToolStripMenuItem,
                this.deltaToolStripMenuItem,
                this.sourceToolStripMenuItem,
                this.processToolStripMenuItem,
                this.threadToolStripMenuItem,
                this.typeToolStripMenuItem,
                this.idToolStripMenuItem,
                this.messageToolStripMenuItem});
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Size = new Size(215, 22);
            this.columnsToolStripMenuItem.Text = "Display Columns";
            //
            // numberToolStripMenuItem
            //
            this.numberToolStripMenuItem.Checked = true;
            this.numberToolStripMenuItem.CheckOnClick = true;
            this.numberToolStripMenuItem.CheckState = CheckState.Checked;
            this.numberToolStripMenuItem.Name = "numberToolStripMenuItem";
            this.numberToolStripMenuItem.Size = new Size(120, 22);
            this.numberToolStripMenuItem.Text = "Number";
            this.numberToolStripMenuItem.Click += new EventHandler(this.numberToolStripMenuItem_Click);
            //
            // dateToolStripMenuItem
            //
            this.dateToolStripMenuItem.Checked = true;
            this.dateToolStripMenuItem.CheckOnClick = true;
            this.dateToolStripMenuItem.CheckState = CheckState.Checked;
            this.dateToolStripMenuItem.Name = "dateToolStripMenuItem";
            this.dateToolStripMenuItem.Size = new Size(120, 22);
            this.dateToolStripMenuItem.Text = "Date";
            this.dateToolStripMenuItem.Click += new EventHandler(this.dateToolStripMenuItem_Click);
            //
            // timeToolStripMenuItem
            //
            this.timeToolStripMenuItem.Checked = true;
            this.timeToolStripMenuItem.CheckOnClick = true;
            this.timeToolStripMenuItem.CheckState = CheckState.Checked;
            this.timeToolStripMenuItem.Name = "timeToolStripMenuItem";
            this.timeToolStripMenuItem.Size = new Size(120, 22);
            this.timeToolStripMenuItem.Text = "Time";
            this.timeToolStripMenuItem.Click += new EventHandler(this.timeToolStripMenuItem_Click);
            //
            // deltaToolStripMenuItem
            //
            this.deltaToolStripMenuItem.Checked = true;
            this.deltaToolStripMenuItem.CheckOnClick = true;
            this.deltaToolStripMenuItem.CheckState = CheckState.Checked;
            this.deltaToolStripMenuItem.Name = "deltaToolStripMenuItem";
            this.deltaToolStripMenuItem.Size = new Size(120, 22);
            this.deltaToolStripMenuItem.Text = "Delta";
            this.deltaToolStripMenuItem.Click += new EventHandler(this.deltaToolStripMenuItem_Click);
            //
            // sourceToolStripMenuItem
            //
            this.sourceToolStripMenuItem.Checked = true;
            this.sourceToolStripMenuItem.CheckOnClick = true;
            this.sourceToolStripMenuItem.CheckState = CheckState.Checked;
            this.sourceToolStripMenuItem.Name = "sourceToolStripMenuItem";
            this.sourceToolStripMenuItem.Size = new Size(120, 22);
            this.sourceToolStripMenuItem.Text = "Source";
            this.sourceToolStripMenuItem.Click += new EventHandler(this.sourceToolStripMenuItem_Click);
            //
            // processToolStripMenuItem
            //
            this.processToolStripMenuItem.Checked = true;
            this.processToolStripMenuItem.CheckOnClick = true;
            this.processToolStripMenuItem.CheckState = CheckState.Checked;
            this.processToolStripMenuItem.Name = "processToolStripMenuItem";
            this.processToolStripMenuItem.Size = new Size(120, 22);
            this.processToolStripMenuItem.Text = "Process";
            this.processToolStripMenuItem.Click += new EventHandler(this.processToolStripMenuItem_Click);
            //
            // threadToolStripMenuItem
            //
            this.threadToolStripMenuItem.Checked = true;
            this.threadToolStripMenuItem.CheckOnClick = true;
            this.threadToolStripMenuItem.CheckState = CheckState.Checked;
            this.threadToolStripMenuItem.Name = "threadToolStripMenuItem";
            this.threadToolStripMenuItem.Size = new Size(120, 22);
            this.threadToolStripMenuItem.Text = "Thread";
            this.threadToolStripMenuItem.Click += new EventHandler(this.threadToolStripMenuItem_Click);
            //
            // typeToolStripMenuItem
            //
            this.typeToolStripMenuItem.Checked = true;
            this.typeToolStripMenuItem.CheckOnClick = true;
            this.typeToolStripMenuItem.CheckState = CheckState.Checked;
            this.typeToolStripMenuItem.Name = "typeToolStripMenuItem";
            this.typeToolStripMenuItem.Size = new Size(120, 22);
            this.typeToolStripMenuItem.Text = "Type";
            this.typeToolStripMenuItem.Click += new EventHandler(this.typeToolStripMenuItem_Click);
            //
            // idToolStripMenuItem
            //
            this.idToolStripMenuItem.Checked = true;
            this.idToolStripMenuItem.CheckOnClick = true;
            this.idToolStripMenuItem.CheckState = CheckState.Checked;
            this.idToolStripMenuItem.Name = "idToolStripMenuItem";
            this.idToolStripMenuItem.Size = new Size(120, 22);
            this.idToolStripMenuItem.Text = "Id";
            this.idToolStripMenuItem.Click += new EventHandler(this.idToolStripMenuItem_Click);
            //
            // messageToolStripMenuItem
            //
            this.messageToolStripMenuItem.Checked = true;
            this.messageToolStripMenuItem.CheckOnClick = true;
            this.messageToolStripMenuItem.CheckState = CheckState.Checked;
            this.messageToolStripMenuItem.Name = "messageToolStripMenuItem";
            this.messageToolStripMenuItem.Size = new Size(120, 22);
            this.messageToolStripMenuItem.Text = "Message";
            this.messageToolStripMenuItem.Click += new EventHandler(this.messageToolStripMenuItem_Click);
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(212, 6);
            //
            // clearToolStripMenuItem
            //
            this.clearToolStripMenuItem.Image = Resources.DeleteTable;
            this.clearToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new Size(215, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new EventHandler(this.clearToolStripMenuItem_Click);
            //
            // statusStripMessages
            //
            this.statusStripMessages.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabelMessages});
            this.statusStripMessages.Location = new Point(0, 484);
            this.statusStripMessages.Name = "statusStripMessages";
            this.statusStripMessages.Size = new Size(1131, 22);
            this.statusStripMessages.TabIndex = 1;
            this.statusStripMessages.Text = "statusStrip";
            //
            // toolStripStatusLabelMessages
            //
            this.toolStripStatusLabelMessages.Name = "toolStripStatusLabelMessages";
            this.toolStripStatusLabelMessages.Size = new Size(61, 17);
            this.toolStripStatusLabelMessages.Text = "Messages:";
            //
            // saveFileDialog
            //
            this.saveFileDialog.Filter = "Log files (*.log)|*.log|All files (*.*)|*.*";
            //
            // TraceEventListGui
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.statusStripMessages);
            this.Controls.Add(this.grid);
            this.Name = "TraceEventListGui";
            this.Size = new Size(1131, 506);
            this.VisibleChanged += new EventHandler(this.TraceEventListGui_VisibleChanged);
            ((ISupportInitialize)(this.grid)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.statusStripMessages.ResumeLayout(false);
            this.statusStripMessages.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
