/*
 * Shows a Statistics object as four read-only grids on tab pages: counts per source and event
 * type, per time slot and type, per time slot and source, and per source and time slot. Fill
 * stores the statistics and rebuilds every grid from scratch. Each grid gets an "<All>" totals row
 * first, then one row per source or time slot. The last column of the source-and-type grid has no
 * values; a CellPainting handler draws it as a small bar chart of per-slot counts, reading the
 * statistics that Fill stored. Errors while filling are shown in a message box, and errors while
 * painting are written to Trace.
 */
#region
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#endregion
namespace GardeVik.Tools.TraceLog {
    public class StatisticsForm : Form {
        public StatisticsForm() {
            InitializeComponent();
            // The lambda reads the stats field each time a cell paints. It therefore sees whatever
            // the latest Fill stored, not the null value the field holds at construction.
            this.gridSourceAndType.CellPainting += ( sender, e ) => CellPaintingPerSource( e, stats, gridSourceAndType );
		}

        #region button event handlers
        /// <summary>
        /// The designer also sets DialogResult.OK on this button, so a modal ShowDialog returns OK
        /// when it is clicked.
        /// </summary>
        void btnOk_Click( object sender, EventArgs e ) {
            Close();
		}
        #endregion
        #region methods
        /// <summary>
        /// Stats is stored before the grids are rebuilt, so any painting triggered by the rebuild
        /// uses the new data. Any exception is caught and its full text is shown instead of being
        /// thrown. Grids filled before the failure keep their new content.
        /// </summary>
        public void Fill( Statistics stats ) {
            try {
                this.stats = stats;
                FillStatisticsPerSource( stats, this.gridSourceAndType );
                FillStatisticsTypePerTimeSlot( stats, this.gridTimeAndType );
                FillStatisticsSourcePerTimeSlot( stats, this.gridTimeAndSource );
                FillStatisticsSourceAndTime( stats, this.gridSourceAndTime );
                this.lblTimeRange.Text = "Time Slot Size: " + stats.TimeRange.DisplayName;
            } catch ( Exception exc ) {
                MessageBox.Show( exc.ToString() );
            }
        }

        /// <summary>
        /// Columns are Source, "&lt;All&gt;", one per event type in GetTraceEventTypesSorted order,
        /// then Time. Time gets no values because CellPaintingPerSource draws it. Row 0 is the
        /// totals row; the painting code relies on that position.
        /// </summary>
        private static void FillStatisticsPerSource( Statistics stats, DataGridView grid ) {
            grid.Columns.Clear();
            grid.Rows.Clear();
            // This one cell instance serves as the CellTemplate of every column added below.
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            AddColumn( grid, cell, "Source" );
            AddColumn( grid, cell, "<All>" );
            var types = GetTraceEventTypesSorted();
            foreach ( TraceEventType type in types )
            {
                DataGridViewColumn column = AddColumn( grid, cell, type.ToString() );
                column.DefaultCellStyle.ForeColor = GetColorForType( type );
                column.DefaultCellStyle.SelectionForeColor = Color.Red;
            }
            DataGridViewColumn timeColumn = AddColumn( grid, cell, "Time" );
            // AddColumn set AllCells. NotSet makes this column inherit the grid's mode instead of
            // sizing to its cells, which stay empty.
            timeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells( grid );
            int i = 0;
            row.Cells[ i++ ].Value = "<All>";
            // The totals row shows raw ints, so zeros appear here. The per-source rows go through
            // CountToString and leave zero cells blank.
            row.Cells[ i++ ].Value = stats.GetCount();
            foreach ( TraceEventType type in types ) {
                row.Cells[ i++ ].Value = stats.GetCountForType( type );
            }
            // A row style overrides column styles, so the totals row is drawn in the grid's plain
            // color instead of the per-type colors.
            row.DefaultCellStyle.ForeColor = grid.ForeColor;
            grid.Rows.Add( row );
            foreach ( StatisticsPerSource statsForThisSource in stats.GetSourceStatistics() ) {
                row = new DataGridViewRow();
                row.CreateCells( grid );
                i = 0;
                row.Cells[ i++ ].Value = statsForThisSource.GetSource();
                row.Cells[ i++ ].Value = statsForThisSource.GetCount();
                foreach ( TraceEventType type in types ) {
                    row.Cells[ i++ ].Value = CountToString( statsForThisSource.GetCountForType( type ) );
                }
                grid.Rows.Add( row );
            }
            grid.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.AllCells );
		}

        /// <summary>
        /// The first column added to an empty grid is frozen, so it stays visible when the grid
        /// scrolls sideways. Every later column is right-aligned for numbers; callers change that
        /// afterwards where needed.
        /// </summary>
        private static DataGridViewColumn AddColumn( DataGridView grid, DataGridViewCell cellTemplate, string headerText )
        {
            DataGridViewColumn column = new DataGridViewColumn();
            column.HeaderText = headerText;
            column.CellTemplate = cellTemplate;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            if (grid.ColumnCount >= 1) {
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            } else {
                column.Frozen = true;
            }
            grid.Columns.Add( column );
            return column;
        }

        /// <summary>
        /// Acts only on data cells of the last column; the header row has index -1 and is skipped.
        /// Setting Handled stops the default painting, so the background and the bottom and right
        /// grid lines are drawn here by hand.
        /// </summary>
        private static void CellPaintingPerSource( DataGridViewCellPaintingEventArgs e, Statistics stats, DataGridView grid ) {
            if ( e.ColumnIndex == grid.ColumnCount - 1 && e.RowIndex >= 0 ) {
                try {
                    using ( Brush gridLineBrush = new SolidBrush( grid.GridColor ) ) {
                        using ( Brush backgroundBrush = new SolidBrush( e.CellStyle.BackColor ) ) {
                            using ( Pen gridLinePen = new Pen( gridLineBrush ) ) {
                                e.Graphics.FillRectangle( backgroundBrush, e.CellBounds );
                                e.Graphics.DrawLine( gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1 );
                                e.Graphics.DrawLine( gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom );
                                // Column 0 holds the source name. For row 0 it holds "<All>", and
                                // the per-source count is then replaced by the slot total.
                                string sourceForThisRow = grid[ 0, e.RowIndex ].Value.ToString();
                                ICollection<StatisticsPerTimeSlot> collection = stats.GetTimeSlotStatistics();
                                // With one slot or none, no bars are drawn; the cell keeps only
                                // its background and grid lines.
                                if ( collection.Count > 1 ) {
                                    int j = 0;
                                    int highestCount = 0;
                                    bool all = e.RowIndex == 0;
                                    // The first pass finds the largest count for this row, which
                                    // scales every bar.
                                    foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in collection ) {
                                        int currentCount = statsForThisTimeSlot.GetCountForSource( sourceForThisRow );
                                        if ( all ) {
                                            currentCount = statsForThisTimeSlot.GetCount();
                                        }
                                        if ( currentCount > highestCount ) {
                                            highestCount = currentCount;
                                        }
                                    }
                                    // Adds 10% headroom so the tallest bar stays below the top
                                    // edge. For example, a highest count of 50 becomes 55, and
                                    // with a 22 px cell the bar for 50 is 50*22/55 = 20 px. If
                                    // every count is 0, no bar is drawn, so this is never used as
                                    // a divisor.
                                    highestCount += highestCount / 10;
                                    foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in collection ) {
                                        int currentCount = statsForThisTimeSlot.GetCountForSource( sourceForThisRow );
                                        if ( all ) {
                                            currentCount = statsForThisTimeSlot.GetCount();
                                        }
                                        if ( currentCount != 0 ) {
                                            // Math.Max keeps any non-zero count visible as at
                                            // least 1 px.
                                            int height = Math.Max( 1, currentCount * e.CellBounds.Height / highestCount );
                                            // Slot j spans width*j/N to width*(j+1)/N. With width
                                            // 100 and 3 slots the spans are 0-33, 33-66 and
                                            // 66-100. The do-while draws at least one line even
                                            // when a narrow cell makes start equal end.
                                            int start = e.CellBounds.Width * j / collection.Count;
                                            int end = e.CellBounds.Width * ( j + 1 ) / collection.Count;
                                            do {
                                                e.Graphics.DrawLine( gridLinePen,
                                                    new Point( e.CellBounds.Left + start, e.CellBounds.Bottom - 1 ),
                                                    new Point( e.CellBounds.Left + start, e.CellBounds.Bottom - height - 1 ) );
                                                start++;
                                            } while ( start < end );
                                        }
                                        j++;
                                    }
                                }
                                // Handled is set even when no bars were drawn, so the default text
                                // painting never runs for this column.
                                e.Handled = true;
                            }
                        }
                    }
                } catch ( Exception exc ) {
                    // Tracing instead of a message box keeps repeated paint events from opening a
                    // dialog each time.
                    Trace.WriteLine( exc.ToString() );
                }
            }
		}

        /// <summary>
        /// Same type columns as the per-source grid, then Time Range, Date and First Number for
        /// each slot. Only the slot rows fill those three; the totals row leaves them empty.
        /// </summary>
        private static void FillStatisticsTypePerTimeSlot( Statistics stats, DataGridView grid ) {
            grid.Columns.Clear();
            grid.Rows.Clear();
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            AddColumn( grid, cell, "Time Slot" );
            AddColumn( grid, cell, "<All>" );
            var types = GetTraceEventTypesSorted();
            foreach ( TraceEventType type in types ) {
                DataGridViewColumn column = AddColumn( grid, cell, type.ToString() );
                column.DefaultCellStyle.ForeColor = GetColorForType( type );
                column.DefaultCellStyle.SelectionForeColor = Color.Red;
            }
            DataGridViewColumn timeColumn = AddColumn( grid, cell, "Time Range" );
            // This resets the right alignment AddColumn applied, so the text range uses the
            // inherited alignment.
            timeColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.NotSet;
            AddColumn( grid, cell, "Date" );
            AddColumn( grid, cell, "First Number" );
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells( grid );
            int i = 0;
            row.Cells[ i++ ].Value = "<All>";
            row.Cells[ i++ ].Value = stats.GetCount();
            foreach ( TraceEventType type in types )
            {
                row.Cells[ i++ ].Value = stats.GetCountForType( type );
            }
            row.DefaultCellStyle.ForeColor = grid.ForeColor;
            grid.Rows.Add( row );
            foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in stats.GetTimeSlotStatistics() ) {
                row = new DataGridViewRow();
                row.CreateCells( grid );
                i = 0;
                // The slot label is the first event time passed through TimeRange.Bare and
                // formatted with ShortFormat. The same label becomes the column headers in
                // FillStatisticsSourceAndTime.
                row.Cells[ i++ ].Value = stats.TimeRange.Bare(statsForThisTimeSlot.GetTimeOfFirst()).ToString(stats.TimeRange.ShortFormat);
                row.Cells[ i++ ].Value = statsForThisTimeSlot.GetCount();
                foreach ( TraceEventType type in types )
                {
                    row.Cells[ i++ ].Value = CountToString(statsForThisTimeSlot.GetCountForType(type));
                }
                row.Cells[ i++ ].Value = GetTimeRangeDisplay( stats, statsForThisTimeSlot );
                row.Cells[ i++ ].Value = statsForThisTimeSlot.GetTimeOfFirst().ToString(stats.TimeRange.DateFormat);
                row.Cells[ i++ ].Value = statsForThisTimeSlot.GetFirstEventNumber();
                grid.Rows.Add( row );
            }
            grid.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.AllCells );
        }

        /// <summary>
        /// Formats the slot's first and last times with ShortFormat. If both give the same text,
        /// that text alone is returned. Otherwise the result is the first time, "...", then the
        /// last time in ChangingPartFormat.
        /// </summary>
        private static string GetTimeRangeDisplay( Statistics stats, StatisticsPerTimeSlot statsForThisTimeSlot ) {
            TimeRange timeRange = stats.TimeRange;
            DateTime timeOfFirst = statsForThisTimeSlot.GetTimeOfFirst();
            DateTime timeOfLast = statsForThisTimeSlot.GetTimeOfLast();
            string timeFirst = timeOfFirst.ToString( timeRange.ShortFormat );
            string timeLast = timeOfLast.ToString( timeRange.ShortFormat );
            if ( timeFirst == timeLast ) {
                return timeFirst;
            }
            return timeFirst + "..." + timeOfLast.ToString( timeRange.ChangingPartFormat );
        }

        /// <summary>
        /// One column per source, in GetSourceStatistics order. mapSourceToColumn records each
        /// source's column index, so per-slot counts land in the right cell regardless of the order
        /// they arrive in.
        /// </summary>
        private static void FillStatisticsSourcePerTimeSlot( Statistics stats, DataGridView grid ) {
            grid.Columns.Clear();
            grid.Rows.Clear();
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            AddColumn( grid, cell, "Time Slot" );
            AddColumn( grid, cell, "<All>" );
            IDictionary<string, int> mapSourceToColumn = new Dictionary<string, int>();
            // Starts at 2 because columns 0 and 1 are Time Slot and "<All>".
            int col = 2;
            foreach ( StatisticsPerSource statsPerSource in stats.GetSourceStatistics() ) {
                AddColumn( grid, cell, statsPerSource.GetSource() );
                mapSourceToColumn[ statsPerSource.GetSource() ] = col++;
            }
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells( grid );
            row.Cells[ 0 ].Value = "<All>";
            row.Cells[ 1 ].Value = stats.GetCount();
            foreach ( StatisticsPerSource statsPerSource in stats.GetSourceStatistics() ) {
                int column = mapSourceToColumn[ statsPerSource.GetSource() ];
                row.Cells[ column ].Value = statsPerSource.GetCount();
            }
            grid.Rows.Add( row );
            foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in stats.GetTimeSlotStatistics() ) {
                row = new DataGridViewRow();
                row.CreateCells( grid );
                row.Cells[ 0 ].Value = stats.TimeRange.Bare(statsForThisTimeSlot.GetTimeOfFirst()).ToString(stats.TimeRange.ShortFormat);
                row.Cells[ 1 ].Value = statsForThisTimeSlot.GetCount();
                // Only sources reported for this slot are written, so cells for absent sources
                // stay empty. A source missing from the map throws KeyNotFoundException, which
                // Fill catches.
                foreach ( KeyValuePair<string, int> pair in statsForThisTimeSlot.GetCountsPerSource() ) {
                    int column = mapSourceToColumn[ pair.Key ];
                    row.Cells[ column ].Value = pair.Value;
                }
                grid.Rows.Add( row );
            }
            grid.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.AllCells );
        }

        /// <summary>
        /// Returns an empty string for zero so non-zero counts stand out in the grid.
        /// </summary>
        private static string CountToString( int count ) {
            if ( count == 0 ) {
                return string.Empty;
            }
            return count.ToString();
		}

        /// <summary>
        /// Puts Verbose, Information, Warning, Error and Critical first, then appends every other
        /// enum value in Enum.GetValues order. Contains ensures each value appears only once.
        /// </summary>
        private static IEnumerable<TraceEventType> GetTraceEventTypesSorted() {
            List<TraceEventType> result = new List<TraceEventType>();
            result.Add( TraceEventType.Verbose );
            result.Add( TraceEventType.Information );
            result.Add( TraceEventType.Warning );
            result.Add( TraceEventType.Error );
            result.Add( TraceEventType.Critical );
            foreach ( TraceEventType type in Enum.GetValues( typeof( TraceEventType ) ) ) {
                if ( !result.Contains( type ) ) {
                    result.Add(type);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the colors of TraceEventListGui so the grids match the event list. Any type not
        /// named here gets DefaultColor.
        /// </summary>
        private static Color GetColorForType( TraceEventType type ) {
            switch ( type ) {
                case TraceEventType.Critical:
                    return TraceEventListGui.CriticalColor;
                case TraceEventType.Error:
                    return TraceEventListGui.ErrorColor;
                case TraceEventType.Warning:
                    return TraceEventListGui.WarningColor;
                case TraceEventType.Information:
                    return TraceEventListGui.InfoColor;
                case TraceEventType.Verbose:
                    return TraceEventListGui.VerboseColor;
                default:
                    return TraceEventListGui.DefaultColor;
            }
		}

        /// <summary>
        /// This grid is transposed: rows are sources and columns are time slots. All rows are
        /// created first with their totals, then filled one column at a time through
        /// mapSourceToRow.
        /// </summary>
        private void FillStatisticsSourceAndTime( Statistics stats, DataGridView grid ) {
            grid.Columns.Clear();
            grid.Rows.Clear();
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            AddColumn( grid, cell, "Source" );
            AddColumn( grid, cell, "<All>" );
            foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in stats.GetTimeSlotStatistics() ) {
                AddColumn( grid, cell, stats.TimeRange.Bare(statsForThisTimeSlot.GetTimeOfFirst()).ToString(stats.TimeRange.ShortFormat) );
            }
            IDictionary<string, DataGridViewRow> mapSourceToRow = new Dictionary<string, DataGridViewRow>();
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells( grid );
            row.Cells[ 0 ].Value = "<All>";
            row.Cells[ 1 ].Value = stats.GetCount();
            grid.Rows.Add( row );
            // allRow keeps the totals row so each slot's overall count can be written in the same
            // pass.
            DataGridViewRow allRow = row;
            foreach ( StatisticsPerSource statsPerSource in stats.GetSourceStatistics() ) {
                row = new DataGridViewRow();
                row.CreateCells( grid );
                row.Cells[ 0 ].Value = statsPerSource.GetSource();
                row.Cells[ 1 ].Value = statsPerSource.GetCount();
                grid.Rows.Add( row );
                mapSourceToRow[ statsPerSource.GetSource() ] = row;
            }
            // Column c advances once per slot. It relies on GetTimeSlotStatistics yielding slots
            // in the same order as when the headers were added.
            int c = 2;
            foreach ( StatisticsPerTimeSlot statsForThisTimeSlot in stats.GetTimeSlotStatistics() ) {
                foreach ( KeyValuePair<string, int> pair in statsForThisTimeSlot.GetCountsPerSource() ) {
                    row = mapSourceToRow[ pair.Key ];
                    row.Cells[ c ].Value = pair.Value;
                }
                allRow.Cells[ c ].Value = statsForThisTimeSlot.GetCount();
                c++;
            }
            grid.AutoResizeColumns( DataGridViewAutoSizeColumnsMode.AllCells );
        }
        #endregion
        #region dispose/designer
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;
        private DataGridView gridSourceAndType;
        /// <summary>
        /// This designer column, like the three dataGridViewTextBoxColumn fields, is discarded when
        /// Fill clears each grid's columns.
        /// </summary>
        private DataGridViewTextBoxColumn Example;
        private Button btnOk;
        /// <summary>
        /// Set by Fill and read by the cell-painting handler.
        /// </summary>
        private Statistics stats;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridView gridTimeAndType;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private TabPage tabPage3;
        private DataGridView gridTimeAndSource;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Label lblTimeRange;
        private TabPage tabPage4;
        private DataGridView gridSourceAndTime;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        /// <summary>
        /// Designer layout. The tab pages are added in the order 1, 4, 2, 3, so "Source and Time"
        /// appears as the second tab.
        /// </summary>
        private void InitializeComponent() {
            this.gridSourceAndType = new System.Windows.Forms.DataGridView();
            this.Example = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridTimeAndType = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.gridTimeAndSource = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.gridSourceAndTime = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTimeRange = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceAndType)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTimeAndType)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTimeAndSource)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceAndTime)).BeginInit();
            this.SuspendLayout();
            // 
            // gridSourceAndType
            // 
            this.gridSourceAndType.AllowUserToAddRows = false;
            this.gridSourceAndType.AllowUserToDeleteRows = false;
            this.gridSourceAndType.AllowUserToResizeRows = false;
            this.gridSourceAndType.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridSourceAndType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridSourceAndType.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridSourceAndType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSourceAndType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Example});
            this.gridSourceAndType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSourceAndType.Location = new System.Drawing.Point(3, 3);
            this.gridSourceAndType.Name = "gridSourceAndType";
            this.gridSourceAndType.ReadOnly = true;
            this.gridSourceAndType.RowHeadersVisible = false;
            this.gridSourceAndType.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridSourceAndType.Size = new System.Drawing.Size(844, 444);
            this.gridSourceAndType.TabIndex = 0;
            // 
            // Example
            // 
            this.Example.HeaderText = "Column1";
            this.Example.Name = "Example";
            this.Example.ReadOnly = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(795, 494);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Close";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(858, 476);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridSourceAndType);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(850, 450);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Souce and Type";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridTimeAndType);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(850, 450);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Time and Type";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridTimeAndType
            // 
            this.gridTimeAndType.AllowUserToAddRows = false;
            this.gridTimeAndType.AllowUserToDeleteRows = false;
            this.gridTimeAndType.AllowUserToResizeRows = false;
            this.gridTimeAndType.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridTimeAndType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridTimeAndType.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridTimeAndType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTimeAndType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.gridTimeAndType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTimeAndType.Location = new System.Drawing.Point(3, 3);
            this.gridTimeAndType.Name = "gridTimeAndType";
            this.gridTimeAndType.ReadOnly = true;
            this.gridTimeAndType.RowHeadersVisible = false;
            this.gridTimeAndType.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridTimeAndType.Size = new System.Drawing.Size(844, 444);
            this.gridTimeAndType.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.gridTimeAndSource);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(850, 450);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Time and Source";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // gridTimeAndSource
            // 
            this.gridTimeAndSource.AllowUserToAddRows = false;
            this.gridTimeAndSource.AllowUserToDeleteRows = false;
            this.gridTimeAndSource.AllowUserToResizeRows = false;
            this.gridTimeAndSource.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridTimeAndSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridTimeAndSource.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridTimeAndSource.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTimeAndSource.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2});
            this.gridTimeAndSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTimeAndSource.Location = new System.Drawing.Point(3, 3);
            this.gridTimeAndSource.Name = "gridTimeAndSource";
            this.gridTimeAndSource.RowHeadersVisible = false;
            this.gridTimeAndSource.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridTimeAndSource.Size = new System.Drawing.Size(844, 444);
            this.gridTimeAndSource.TabIndex = 2;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.gridSourceAndTime);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(850, 450);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Source and Time";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // gridSourceAndTime
            // 
            this.gridSourceAndTime.AllowUserToAddRows = false;
            this.gridSourceAndTime.AllowUserToDeleteRows = false;
            this.gridSourceAndTime.AllowUserToResizeRows = false;
            this.gridSourceAndTime.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridSourceAndTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridSourceAndTime.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gridSourceAndTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSourceAndTime.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3});
            this.gridSourceAndTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSourceAndTime.Location = new System.Drawing.Point(3, 3);
            this.gridSourceAndTime.Name = "gridSourceAndTime";
            this.gridSourceAndTime.RowHeadersVisible = false;
            this.gridSourceAndTime.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridSourceAndTime.Size = new System.Drawing.Size(844, 444);
            this.gridSourceAndTime.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimeRange.AutoSize = true;
            this.lblTimeRange.Location = new System.Drawing.Point(16, 503);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.Size = new System.Drawing.Size(63, 13);
            this.lblTimeRange.TabIndex = 3;
            this.lblTimeRange.Text = "Time range:";
            // 
            // StatisticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 529);
            this.Controls.Add(this.lblTimeRange);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOk);
            this.MinimumSize = new System.Drawing.Size(569, 294);
            this.Name = "StatisticsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceAndType)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTimeAndType)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTimeAndSource)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceAndTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
