using System;

using LordeNo.Contracts.Common;
namespace LordeNo.Definitions
{
    /// <summary>
    /// Contains helper methods and constants for excel charts.
    /// </summary>
    public static class Excel
    {
        /// <summary>
        /// Width of a single column calculated in the 'amount of representable characters'.
        /// </summary>
        public static readonly int ColumnWidthInCharacters = 6;

        /// <summary>
        /// Height of a single row calculated in the 'amount of representable characters'.
        /// </summary> 
        public static readonly int ColumnHeightInCharacters = 1;

        /// <summary>
        /// How many pixels a character is wide.
        /// </summary>
        public static readonly int PixelPerCharacterWidth = 7;

        /// <summary>
        /// How many pixels a character is high.
        /// </summary>
        public static readonly int PixelPerCharacterHeight = 17;

        /// <summary>
        /// Width in character columns used by the header of excel table
        /// </summary> 
        public static readonly int HeaderWidth = 16;

        /// <summary>
        /// Width in columns of the property section of the diagnostics values table  on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableDiagnosticsPropertyWidth = 2;

        /// <summary>
        /// Width in columns of the unit section of the diagnostics values table on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableDiagnosticsUnitWidth = 1;

        /// <summary>
        /// Width in columns of a channel section of the diagnostics values table on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableDiagnosticsChannelWidth = 1;

        /// <summary>
        /// Width in columns of the property section of the programmed values table on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableProgrammedPropertyWidth = 2;

        /// <summary>
        /// Width in columns of the unit section of the programmed values table on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableProgrammedUnitWidth = 1;

        /// <summary>
        /// Width in columns of a channel section of the programmed values table on the summary tab
        /// </summary>
        public static readonly int SummaryTabTableProgrammedChannelWidth = 2;

        /// <summary>
        /// Amount of rows the programmed values tables actually have on excel screen - overlooking the rows hidden due to lack of space
        /// </summary>
        public static readonly int SummaryTabTableProgrammedRows = 22;

        /// <summary>
        /// List of all loggercol values that represent diagnostic values.
        /// </summary>
        public static readonly System.Collections.Generic.List<ELoggerCol> DiagnosticsValues =
            new System.Collections.Generic.List<ELoggerCol>(new[]
            {
                ELoggerCol.VariAmp,
                ELoggerCol.SCNR,
                ELoggerCol.Amplitude,
                ELoggerCol.Quality,
                ELoggerCol.SNR,
                ELoggerCol.DetectionRate,
                ELoggerCol.VariTime,
                ELoggerCol.SoundspeedDiff,
                ELoggerCol.FlowVelocity
            });

        #region DATA VALUE RANGES

        /// <summary>
        /// Maximum amount of data rows an excel table page can hold.
        /// </summary> 
        public static readonly int MaxDataRows = 65500;

        #endregion

        /// <summary>
        /// Gets pixel width for an amount of columns.
        /// </summary>
        /// <param name="columns">Amount of columns.</param>
        /// <returns>
        /// Pixel width.
        /// </returns>
        public static int GetPixelWidth(int columns)
        {
            // One column spans 6 characters of 7 pixels each, so 3 columns give 3 * 6 * 7 = 126
            // pixels. No check is made on the input, so zero gives 0 and a negative count gives a
            // negative width.
            return columns * ColumnWidthInCharacters * PixelPerCharacterWidth;
        }

        /// <summary>
        /// Gets pixel height for an amount of rows.
        /// </summary>
        /// <param name="rows">Amount of rows.</param>
        /// <returns>
        /// Pixel height.
        /// </returns>
        public static int GetPixelHeight(int rows)
        {
            // One row spans a single character of 17 pixels, so 10 rows give 170 pixels. Zero or
            // negative counts pass straight through.
            return rows*ColumnHeightInCharacters*PixelPerCharacterHeight;
        }

        #region SUMMARY TAB SIZES

        /// <summary>
        /// Number of rows the summary tab chart shall have.
        /// </summary>
        /// 
        public static readonly int SummaryTabChartHeight = 10;

        /// <summary>
        /// Number of snap charts on the summary tab
        /// </summary>
        public static readonly int SummaryTabSnapChartsCount = 1;

        /// <summary>
        /// Gets the column width of the diagnostics values table on the summary tab
        /// </summary>
        /// 
        /// <returns>
        /// Column width of the diagnostics values table with all its sections combined on the summary tab 
        /// </returns>
        public static int GetSummaryTabTableDiagnosticsWidth(int channelCount, int physicalChannelCount)
        {
            // The channel count is not used here. The diagnostics table reserves one channel
            // column more than the physical channels, so 2 physical channels give 2 + 1 + 3 * 1 =
            // 6 columns.
            int width = SummaryTabTableDiagnosticsPropertyWidth +
                        SummaryTabTableDiagnosticsUnitWidth +
                        (physicalChannelCount + 1)*SummaryTabTableDiagnosticsChannelWidth;

            return width;
        }

        /// <summary>
        /// Gets the column width of the programmed values table with all its sections combined on the summary tab
        /// </summary>
        public static int GetSummaryTabTableProgrammedWidth(int channelCount, int physicalChannelCount)
        {
            // The physical channel count is not used here. Each channel takes two columns, so 3
            // channels give 2 + 1 + 3 * 2 = 9 columns.
            int width = SummaryTabTableProgrammedPropertyWidth +
                        SummaryTabTableProgrammedUnitWidth +
                        channelCount*SummaryTabTableProgrammedChannelWidth;

            return width;
        }

        /// <summary>
        /// Gets the column width of the summary tab.
        /// </summary>        
        /// <returns>
        /// Column width of both the diagnostics values table and the programmed values table combined on the summary tab with an empty column spacing
        /// </returns>
        public static int GetSummaryTabMaxWidth(int channelCount, int physicalChannelCount)
        {
            int diagnosticsWidth = GetSummaryTabTableDiagnosticsWidth(channelCount, physicalChannelCount);
            int programmedWidth = GetSummaryTabTableProgrammedWidth(channelCount, physicalChannelCount);

            // The result is never narrower than the 16-column header. With 2 physical channels and
            // 3 channels this is max(16, 6 + 1 + 9) = 16.
            return Math.Max(HeaderWidth, diagnosticsWidth + 1 + programmedWidth); //one empty column in between diagnostics values and programmed values
        }

        /// <summary>
        /// Gets summary tab chart width in pixels.
        /// </summary>        
        /// <returns>
        /// Width of the complete diagnostics values and programmed values table on the summary tab with an empty column spacing
        /// </returns>
        public static int GetPixelWidthForSummaryTabChart(int channelCount, int physicalChannelCount)
        {
            // The chart spans the whole summary tab, header included, so it is at least 16 * 6 * 7
            // = 672 pixels wide.
            int columns = GetSummaryTabMaxWidth(channelCount, physicalChannelCount);
            return GetPixelWidth(columns);
        }

        /// <summary>
        /// Gets summary tab chart height in pixels.
        /// </summary>
        public static int PixelHeightForSummaryTabChart
        {
            get
            {
                // 10 rows * 17 pixels = 170 pixels.
                return GetPixelHeight(SummaryTabChartHeight);
            }
        }

        /// <summary>
        /// Determine the row height of the snap charts on the summary tab based on the number of diagnostics values
        /// </summary>
        /// 
        /// <param name="diagnosticsValuesCount">Number of diagnostics values</param>
        /// <returns>Row height based on the number of rows required by diagnostics values</returns>
       public static int GetRowHeightForSummaryTabSnapCharts(int diagnosticsValuesCount)
        {
            // The snap charts share the programmed table's 22 visible rows with the diagnostics
            // values. Each snap chart also gives up two rows. With 9 diagnostics values and one
            // chart this leaves 22 - 9 - 2 = 11 rows.
            int programmedAvailableRowsCount = SummaryTabTableProgrammedRows - diagnosticsValuesCount;
            programmedAvailableRowsCount -= SummaryTabSnapChartsCount*2;

            // Integer division drops any leftover rows. More than 20 diagnostics values make the
            // result zero or negative, and nothing clamps it.
            int snapChartHeight = programmedAvailableRowsCount/SummaryTabSnapChartsCount;

            return snapChartHeight;
        }

        /// <summary>
        /// Gets the width of the summary tab snap chart in pixels
        /// </summary>
        /// <returns>
        /// Width of the diagnostics values table on the summary tab
        /// </returns>
        public static int GetPixelWidthForSummaryTabSnapChart(int channelCount, int physicalChannelCount)
        {
            // The snap chart is sized to the diagnostics table alone, without the header minimum
            // and without the programmed table.
            int columns = GetSummaryTabTableDiagnosticsWidth(channelCount, physicalChannelCount);
            return GetPixelWidth(columns);
        }

        /// <summary>
        /// Gets the height of the summary tab snap chart in pixels
        /// </summary>
        /// <returns>
        /// Height of the summary tab snap chart based on the number of diagnostics values
        /// </returns>
        public static int GetPixelHeightForSummaryTabSnapChart(int diagnosticsValuesCount)
        {
            int rows = GetRowHeightForSummaryTabSnapCharts(diagnosticsValuesCount);
            // A zero or negative row count from the step above carries through to a zero or
            // negative pixel height.
            return GetPixelHeight(rows);
        }

        #endregion SUMMARY TAB SIZES

        #region PARAMETERS TAB SIZES

        /// <summary>
        /// Width in columns of the property section of the parameters tab tables
        /// </summary>
        public static readonly int ParametersTabTablePropertyWidth = 3;

        /// <summary>
        /// Width in columns of the unit section of the parameters tab tables
        /// </summary>
        public static readonly int ParametersTabTableUnitWidth = 1;

        /// <summary>
        /// Width in columns of a channel section of the parameters tab tables
        /// </summary>
        public static readonly int ParametersTabTableChannelWidth = 3;

        /// <summary>
        /// Gets the column width of the largest table on the parameters tab
        /// </summary>        
        /// <returns>
        /// Column width of the largest table on the parameters tab
        /// </returns>
        public static int GetParametersTabMaxWidth(int channelCount)
        {
            // With 4 channels the width is 3 + 1 + 4 * 3 = 16, which equals the header minimum.
            int width = ParametersTabTablePropertyWidth + 
                        ParametersTabTableUnitWidth + 
                        channelCount * ParametersTabTableChannelWidth;

            return Math.Max(HeaderWidth, width);
        }

        #endregion PARAMETERS TAB SIZES

        #region DIAGNOSTICS TAB SIZES

        /// <summary>
        /// Width in columns of the property section of the diagnostics tab tables
        /// </summary>
        public static readonly int DiagnosticsTabTablePropertyWidth = 3;

        /// <summary>
        /// Width in columns of the unit section of the diagnostics tab tables
        /// </summary>
        public static readonly int DiagnosticsTabTableUnitWidth = 1;

        /// <summary>
        /// Width in columns of the main channel section of the diagnostics tab tables
        /// </summary>
        public static readonly int DiagnosticsTabTableChannelEntryWidth = 1;

        /// <summary>
        /// Width in columns of a channel section of the diagnostics tab tables
        /// </summary>
        public static readonly int DiagnosticsTabTableChannelWidth = 2*DiagnosticsTabTableChannelEntryWidth;

        /// <summary>
        /// Height of the diagnostics tab signal chart in rows
        /// </summary>
        public static readonly int DiagnosticsTabSignalChartHeight = 14;

        /// <summary>
        /// Gets the column width of the largest table on the diagnostics tab
        /// </summary>        
        /// <returns>
        /// Column width of the largest table on the diagnostics tab
        /// </returns>
        public static int GetDiagnosticsTabMaxWidth(int channelCount, int pathDiffChannelCount)
        {
            // Each path difference channel counts as two channels, and each channel takes two
            // columns. With 2 channels and 1 path difference channel the width is 3 + 1 + (2 + 2)
            // * 2 = 12, which the header then raises to 16.
            int width = DiagnosticsTabTablePropertyWidth + 
                        DiagnosticsTabTableUnitWidth + 
                        (channelCount + (pathDiffChannelCount * 2)) * DiagnosticsTabTableChannelWidth;

            return Math.Max(HeaderWidth, width);
        }

        /// <summary>
        /// Gets the width of the diagnostics tab signal chart in pixels
        /// </summary>
        /// <returns>
        /// Width of the diagnostics tab signal chart based on the largest diagnostics tab table
        /// </returns>
        public static int GetPixelWidthForDiagnosticsTabSignalChart(int channelCount, int pathDiffChannelCount)
        {
            // The signal chart matches the widest diagnostics tab table, so it is at least 16 * 6
            // * 7 = 672 pixels wide.
            int columns = GetDiagnosticsTabMaxWidth(channelCount, pathDiffChannelCount);
            return GetPixelWidth(columns);
        }

        /// <summary>
        /// Gets the height of the diagnostics tab signal chart in pixels
        /// </summary>
        public static int PixelHeightForDiagnosticsTabSignalChart
        {
            get
            {
                // 14 rows * 17 pixels = 238 pixels.
                return GetPixelHeight(DiagnosticsTabSignalChartHeight);
            }
        }

        #endregion DIAGNOSTICS TAB SIZES
    }
}
