/*
 * Builds a grid of check boxes that picks which logger columns (rows) are scanned for which device
 * channels (columns) over Modbus, and copies it to and from an IModbusColumnsConfig. The grid view
 * model keeps only channels and logger columns that have a Modbus address or offset, and builds
 * one row per logger column with one cell per channel. Each cell edit calls back into its row and
 * then into the grid, which refreshes the tri-state ScanAll at both levels and every column view
 * model. ReadFromConfiguration fills the cells with bulk setters and raises notifications once at
 * the end. WriteToConfiguration rebuilds the configuration from the checked cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Column index i means the same channel in ChannelNames[i], Columns[i] and each row's
    /// PerChannel[i], so these arrays must stay in the same order.
    /// </summary>
    public class ModbusColumnsToScanViewModel : ViewModelBase
    {
        private IModbusColumnsConfig m_Columns;

        public string[] ChannelNames { get; private set; }

        public ModbusChannelColumnViewModel[] Columns { get; private set; }

        public IEnumerable<ModbusSingleRowViewModel> Rows { get; private set; }

        /// <summary>
        /// Tri-state: true or false only when every cell of every row agrees, null when they are
        /// mixed or when there are no rows.
        /// </summary>
        public bool? ScanAll
        {
            get
            {
                return CalcScanAll();
            }
            set
            {
                SetScanAll(value);
            }
        }

        public ModbusColumnsToScanViewModel(IModbusColumnsConfig columns)
            : base("")
        {
            m_Columns = columns;

            // A start address of -1 marks a channel without Modbus mapping. The order kept here
            // sets the column index used everywhere else.
            ChannelNames = Channels.DeviceChannels.Where(channelId =>
                                                         {
                                                             var stAddress = Modbus.GetChannelStartAddress(channelId);
                                                             return (-1 != stAddress);
                                                         }).ToArray();

            // Create the columns like header
            Columns = new ModbusChannelColumnViewModel[ChannelNames.Length];
            for (int index=0; index < Columns.Length; index++)
            {
                Columns[index] = new ModbusChannelColumnViewModel(index, this);
            }

            // Create the rows
            var rows = new List<ModbusSingleRowViewModel>();
            // Logger columns whose quantity offset is -1 have no Modbus register and get no row.
            foreach (var loggerCol in LoggerCols.DeviceLoggerColumns.Where( colId =>
                                                                                        {
                                                                                            var offset = Modbus.GetQuantityOffsetFromLoggerCol(colId);
                                                                                            return (-1 != offset);
                                                                                        }))
            {
                // Each row receives the full channel list, so its cells line up with Columns, and
                // UserChangedData as the callback for edits.
                rows.Add(new ModbusSingleRowViewModel(loggerCol, ChannelNames, UserChangedData));
            }
            Rows = rows;
        }

        /// <summary>
        /// A null value toggles the current computed state: all checked becomes all cleared and all
        /// cleared becomes all checked. When the grid is already mixed, nothing changes. A real
        /// value sets or clears every cell directly.
        /// </summary>
        private void SetScanAll(bool? value)
        {
            // null is not a user action, so only react on real values
            if (!value.HasValue)
            {
                if (ScanAll == null)
                {
                    return;
                }

                if (ScanAll.Value)
                {
                    // previous state was true - toggle the columns to false
                    DoClearAll();
                }
                else
                {
                    // previous state was false - toggle the columns to true
                    DoSetAll();
                }
                UserChangedData();
                return;
            }

            if (value.Value)
            {
                DoSetAll();
            }
            else
            {
                DoClearAll();
            }
            UserChangedData();
        }

        /// <summary>
        /// Stops at the first mixed row or the first row that differs from the earlier ones. For
        /// rows true, true, false the result is null at the third row. With rows true, true it is
        /// true.
        /// </summary>
        private bool? CalcScanAll()
        {
            bool? result = null;

            foreach (ModbusSingleRowViewModel row in Rows)
            {
                bool? val = row.ScanAll;
                if (val == null)
                {
                    return null;
                }

                if (result == null)
                {
                    result = val;
                }
                else if (result != val)
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Only delegates to the rows. The caller must call UserChangedData so that the grid and
        /// column notifications follow.
        /// </summary>
        internal void DoClearAll()
        {
            foreach (var row in Rows)
            {
                row.DoClearAll();
            }
        }

        internal void DoSetAll()
        {
            foreach (var row in Rows)
            {
                row.DoSetAll();
            }
        }

        /// <summary>
        /// Runs after any edit, whether one cell from a row callback or a bulk change from
        /// SetScanAll.
        /// </summary>
        private void UserChangedData()
        {
            OnPropertyChanged(() => ScanAll);

            // Inform all children on change - currently this method is the only
            // way to tell that someone changes something. Otherwise the parent
            // would not be informed
            foreach (var col in Columns)
            {
                col.UserChangedData();
            }
        }

        /// <summary>
        /// A cell becomes true only if the configuration holds an entry with both the same logger
        /// column and the same channel name.
        /// </summary>
        public void ReadFromConfiguration()
        {
            foreach (var row in Rows)
            {
                for (int i = 0; i < ChannelNames.Length; ++i)
                {
                    bool value = m_Columns.ModbusColumns.Any(c => c.LoggerCol == (uint) row.LoggerCol &&
                                                                  c.Channel == ChannelNames[i]);
                    // using the Set...Method not to invoke the command update at every cell
                    row.PerChannel[i].SetDataFromBulkChange(value);
                }
                // The bulk setter is used above, so the row's ScanAll notification is raised here,
                // once per row.
                row.RecalculateScanAll();
            }

            foreach (var col in Columns)
            {
                col.UserChangedData();
            }
            OnPropertyChanged(() => ScanAll);
        }

        /// <summary>
        /// The configuration is rebuilt from nothing, so each checked cell gives exactly one entry
        /// and each unchecked cell none.
        /// </summary>
        public void WriteToConfiguration()
        {
            // The suspender is disposed in the finally block even if writing throws. A null
            // suspender is tolerated.
            IChangeNotificationSuspender suspender = ConfigManager.SuspendChangeNotifications(false);
            try
            {
                m_Columns.ClearModbusColumns();
                foreach (var row in Rows)
                {
                    for (int i = 0; i < ChannelNames.Length; i++)
                    {
                        if (row.PerChannel[i].Scan)
                        {
                            var col = m_Columns.AddNewModbusColumn();
                            col.Channel = ChannelNames[i];
                            col.LoggerCol = (uint)row.LoggerCol;
                        }
                    }
                }
            }
            finally
            {
                if(suspender!=null)
                    suspender.Dispose();
            }
        }
    }

    /// <summary>
    /// One logger column across all Modbus channels, with one cell per channel and a tri-state
    /// summary.
    /// </summary>
    public class ModbusSingleRowViewModel : ViewModelBase
    {
        private Action m_userChangedData;

        public ELoggerCol LoggerCol { get; private set; }

        public ModbusSingleCellViewModel[] PerChannel { get; private set; }

        public string Name { get; private set; }

        public string LongName { get; private set; }

        public bool? ScanAll
        {
            get { return CalcScanAll(); }
            set { SetScanAll(value); }
        }

        /// <summary>
        /// Each cell's callback first refreshes this row's ScanAll and then calls the parent
        /// callback, so a single click reaches the grid.
        /// </summary>
        public ModbusSingleRowViewModel(ELoggerCol loggerCol, string[] channels, Action userChangedData)
            :base("")
        {
            int channelCount = channels.Length;
            LoggerCol = loggerCol;
            PerChannel = new ModbusSingleCellViewModel[channelCount];
            m_userChangedData = userChangedData;
            for (int index = 0; index < PerChannel.Length; index++)
            {
                PerChannel[index] = new ModbusSingleCellViewModel(loggerCol, channels[index], () =>
                                                                                              {
                                                                                                  OnPropertyChanged(() => ScanAll);
                                                                                                  m_userChangedData();
                                                                                              });
            }

            // The same RID lookup is repeated in LanguageChanged to refresh the texts after a
            // language switch.
            string rid = ColConversions.GetRIDFromLoggerCol(loggerCol);
            Name = Localization.Localizator.GetDescriptionFromRID(rid);
            LongName = Localization.Localizator.GetLongDescriptionFromRID(rid);
        }

        public void LanguageChanged()
        {
            string rid = ColConversions.GetRIDFromLoggerCol(LoggerCol);
            Name = Localization.Localizator.GetDescriptionFromRID(rid);
            LongName = Localization.Localizator.GetLongDescriptionFromRID(rid);
            OnPropertyChanged(() => Name);
            OnPropertyChanged(() => LongName);
        }

        /// <summary>
        /// Same toggle rules as the grid: null flips the current uniform state and does nothing
        /// when the row is mixed. Both paths end by calling the parent callback.
        /// </summary>
        private void SetScanAll(bool? value)
        {
            // null is not a user action, so only react on real values
            if (!value.HasValue)
            {
                if ( ScanAll == null )
                {
                    return;
                }

                if (ScanAll.Value)
                {
                    // previous state was true - toggle the columns to false
                    DoClearAll();
                }
                else
                {
                    // previous state was false - toggle the columns to true
                    DoSetAll();
                }
                m_userChangedData();
                return;
            }

            if ( value.Value)
            {
                DoSetAll();
            }
            else
            {
                DoClearAll();
            }
            m_userChangedData();
        }

        /// <summary>
        /// Cells are plain booleans, so null comes only from disagreement or an empty row. Cells
        /// false, false give false. Cells false, true give null.
        /// </summary>
        private bool? CalcScanAll()
        {
            bool? result = null;

            foreach (ModbusSingleCellViewModel element in PerChannel)
            {
                bool val = element.Scan;

                if(result==null)
                {
                    result = val;
                }
                else if (result.Value != val)
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Clears every cell with the bulk setter, then raises the row's ScanAll notification once.
        /// The parent callback is not called here.
        /// </summary>
        public void DoClearAll()
        {
            foreach (var element in PerChannel)
            {
                element.SetDataFromBulkChange(false);
            }
            OnPropertyChanged(() => ScanAll);
        }

        public void DoSetAll()
        {
            foreach (var element in PerChannel)
            {
                element.SetDataFromBulkChange(true);
            }
            OnPropertyChanged(() => ScanAll);
        }

        /// <summary>
        /// ScanAll is computed on each read, so only the notification is needed after cells were
        /// changed through the bulk setter.
        /// </summary>
        public void RecalculateScanAll()
        {
            OnPropertyChanged(() => ScanAll);
        }
    }
}
