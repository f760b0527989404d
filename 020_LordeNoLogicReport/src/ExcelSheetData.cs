/*
 * Builds the raw-data worksheet: a legend, a three-row header per displayed series, then one row
 * per data point inside the selected time range. GenerateSheet sizes the columns, adds the sheet
 * and sorts the displayed series once, pairing each with its unit. That sorted array goes to both
 * WriteHeader and WriteData, so header columns and value columns line up from column C. The row
 * counter is passed by ref, so the header must be written before the data. m_thisSheet is assigned
 * in GenerateSheet, and every other method here writes through it.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Logic.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.Definitions;

namespace LordeNo.Logic.Report
{
    internal class ExcelSheetData : ExcelSheet
    {   
        private ISheet m_thisSheet;

        public ExcelSheetData(string sheet, NPOIWorkbook npoi) : base(sheet, npoi)
        {
            // Intentionally left empty
        }

        protected override void GenerateSheet()
        {
            // Columns A (trigger) and B (date) get widths 6 and 20, then one width of 6 per
            // displayed series plus five more; with 3 series the list holds 2 + 8 = 10 widths.
            List<int> colWidth = new List<int>(){6, 20};

            for( int i = 0; i < DataSet.SeriesToShow.Count() + 5; i++ )
                colWidth.Add(6);

            m_thisSheet = Workbook.AddSheet(Sheet, true, colWidth);
            Workbook.CreateFreezePane(Sheet, 2,3);

            // The header uses rows 0 to 2, so data rows start at row 3.
            int row = 0;
            Workbook.SetRowHeight(Sheet, 1, 3);

            DataSeriesComparer cpr = new DataSeriesComparer();

            // Sort displayed series and their units (invalid units are null)
            var seriesAndUnits = DataSet.SeriesToShow.OrderBy(oneElem => oneElem, cpr)
                                    .Select(s => new Tuple<ILogicDataSeries, IUnit>(s, s.Unit)).ToArray();

            // The legend goes in row 1, column B; the header merges rows 1–2 only from column C
            // onward, so the two never overlap.
            WriteLegend();
            WriteHeader(seriesAndUnits, ref row);
            WriteData(seriesAndUnits, ref row);
        }
        
        private void WriteLegend()
        {
            const Col col = Col.B;
            const int row = 1;
            
            ICellStyle style = Workbook.Styles.TableLegend;
            Workbook.SetCell(m_thisSheet, row, col, style, LordeNo.Localization.Report.Report.ReportRawDataTableLegend);
        }
            
        private void WriteHeader(Tuple<ILogicDataSeries,IUnit>[] seriesAndUnits, ref int row)
        {
            // 0.write trigger + style
            ICellStyle colHeaderStyle = Workbook.Styles.TableColHeaderCenter;
            // These captions use the fixed row 2 rather than the row parameter, which matches only
            // because row is still 0 at this call.
            Workbook.SetCell(m_thisSheet, 2, Col.A, colHeaderStyle, UI.DataViewTableHeaderTrigger );
            Workbook.SetCell(m_thisSheet, 2, Col.B, colHeaderStyle, LordeNo.Localization.Report.Report.CommonDate);

            // 2.write channel ID + style
            Col col = Col.C;
            foreach (var oneItem in seriesAndUnits)
            {
                // A unit with a non-empty name is appended in brackets: description "Pressure"
                // with unit name "bar" gives "Pressure [bar]"; a null unit leaves the plain
                // description.
                string prettyDescription = oneItem.Item1.Description;
                if (null != oneItem.Item2)
                {
                    string gppUnit = Localizator.GetGPPUnit(oneItem.Item2);
                    if (!String.IsNullOrEmpty(gppUnit))
                        prettyDescription += " [" + gppUnit + "]";
                }

                // Channel ID goes in the top header row, and the description is merged over the
                // two rows below it.
                Workbook.SetCell(m_thisSheet, row, col, Workbook.Styles.TableColHeaderCenter, oneItem.Item1.Channel.ChannelID);
                Workbook.SetMergedRegionAndCell(m_thisSheet.SheetName, row + 1, row + 2, col, col, 
                    Workbook.Styles.TableColHeaderCenterWrap, prettyDescription);

                // The long description becomes a comment on the header cell; the remaining column
                // and row arguments set where the comment box is placed.
                Workbook.SetCellComment(Sheet, oneItem.Item1.LongDescription, oneItem.Item1.LongDescription,
                    col, row + 1, col + 1, row, col + 6, row + 2);

                col++;
                                
            }
            // 3.first 3 rows are for header title
            row += 3;
        }
        

        private void WriteData(Tuple<ILogicDataSeries,IUnit>[] seriesAndUnits, ref int row)
        {
            int rowCount = 0;
            foreach (IDataPoint point in DataSet.Points)
            {
                // The range bounds are inclusive, and skipped points do not count toward the row
                // limit below.
                if ((point.DateTime < DataSet.SelectedRangeStartTime) ||
                    (point.DateTime > DataSet.SelectedRangeEndTime))
                {
                    continue;
                }

                IRow rowData = NPOIWorkbook.CreateRow(m_thisSheet, row);

                string trigger = string.Empty;
                if (point.IsTrigger)
                {
                    // The trigger label depends on whether the data set has been monitored;
                    // non-trigger points leave column A empty.
                    trigger = DataSet.Infos.HasBeenMonitored ? UI.DataViewTriggerTrigger : UI.DataViewTriggerRestart;
                }
                Workbook.SetCell(rowData, Col.A, Workbook.Styles.TableItemCenter, trigger);
                
                // Points with a non-null FastFoodChannel get a distinct date style.
                ICellStyle dataStyle = (null != point.FastFoodChannel) ? Workbook.Styles.TableItemRawDataDateTimeFf : Workbook.Styles.TableItemRawDataDateTime;
                // The date is written as an OLE Automation serial number, so the cell style
                // formats it as a date.
                Workbook.SetCell(rowData, Col.B, dataStyle, point.DateTime.ToOADate());

                Col col = Col.C;
                foreach (var oneItem in seriesAndUnits)
                {
                    // States and Values are both indexed by the series Id, not by column position.
                    ELogValueState state = point.States[oneItem.Item1.Id];
                    if (ELogValueState.Valid != state)
                    {
                        this.SetInvalidDataCell(rowData, col, state);
                    }
                    else
                    {   // Values are stored in default units...
                        double valueInDefaultUnit = point.Values[oneItem.Item1.Id];
                        // ...at least for display convert to displayed units ...
                        SetValidDataCell(rowData, col, oneItem.Item1, oneItem.Item2, valueInDefaultUnit);
                    }
                    col++;
                }

                row++;
                rowCount++;
                // Writing stops once Excel.MaxDataRows rows have been written.
                if (rowCount == Excel.MaxDataRows)
                    break;
            }
        }


        /// <summary>
        /// Only non-Valid states reach this method; Valid and any unlisted state fall through to a
        /// "?" cell.
        /// </summary>
        private void SetInvalidDataCell(IRow row, Col col, ELogValueState state)
        {
            switch (state)
            {
                case ELogValueState.NeverSet:             Workbook.SetCell(row, col, Workbook.Styles.TableItemNa, LordeNo.Localization.Report.Report.ReportNA); break;
                case ELogValueState.Invalid:         Workbook.SetCell(row, col, Workbook.Styles.TableItemFail, "Fail"); break;
                case ELogValueState.Valid: 
                default:                            Workbook.SetCell(row, col, Workbook.Styles.TableItemNa, "?"); break;
            }
        }

        private void SetValidDataCell(IRow row, Col col, ILogicDataSeries series, IUnit unit, double valueInDefaultUnit)
        {
            // A null unit stands for an invalid unit and gives "?" instead of a converted value.
            if (null == unit)
            {
                Workbook.SetCell(row, col, Workbook.Styles.TableItemNa, "?");
                return;
            }
            // Values are converted from the default unit, with the difference-series flag passed
            // on to the unit.
            double  value = unit.FromDefaultValue(valueInDefaultUnit, series.IsDifferenceSeries);
            
            // by default rounded integer value and no specialized cell style
            ICellStyle style;
            double dispVal = value;
            bool forceScientific;

            //  bit set series (display as integer)
            if (series.GPP == GPP.Bits)
            {   
				// A zero bit-set value returns before any cell is created, so that cell stays
				// blank.
				if( value == 0)
					return;// don't write 0
				style = Workbook.Styles.TableItemGPPBitSet;
            }
            else if(series.LoggerColId == ELoggerCol.DiagErrorBits)
            {   // ...display red only if there is error bit set
                style = ( value != 0) ? Workbook.Styles.TableItemErrorBitsSet : Workbook.Styles.TableItemNumberArray[0];
            }
            else
            {   // all other normal data series
                // DecimalPlaces indexes the style array directly, so it must lie within the
                // array's bounds.
                style = Workbook.Styles.TableItemNumberArray[unit.DecimalPlaces];

                //  percents have dedicated style...
                if (@"%" == unit.UnlocalizedName)
                {
                    style = Workbook.Styles.TableItemPercentArray[unit.DecimalPlaces];
                    // A stored 45 becomes 0.45, which the percent style shows as 45%.
                    dispVal /= 100; // percent values in OOXML format must be divided by 100
                }
                else
                {   // ...for common case, check for rounding field overflow...
                    // The oversize check uses the converted value with the unit's decimal places;
                    // when it triggers, the sign of the value picks the style.
                    forceScientific = CheckForOversizeNumber(value, unit.DecimalPlaces);
                    if (forceScientific)
                    {
                        style = (value >= 0) ? Workbook.Styles.TableItemPositiveOversize : Workbook.Styles.TableItemNegativeOversize;
                           
                    }
                }
            }
            
            // Only dispVal is written; it differs from value only for percent units.
            ICell cell = NPOIWorkbook.CreateCell(row, col);
            Workbook.SetCell(cell, style, dispVal);
        }
    }
}
