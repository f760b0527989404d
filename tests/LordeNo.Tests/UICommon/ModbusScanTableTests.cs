/*
 * Tests ModbusColumnsToScanViewModel on an in-memory columns configuration. ReadFromConfiguration
 * turns each stored channel and logger column pair into a checked cell in the row of that quantity
 * and the column of that channel. Each row, each column and the whole table have a ScanAll state.
 * It is true when all their cells are checked, false when none are, and null when they are mixed.
 * Setting ScanAll writes that state to the cells it covers.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.UI.Common;
using Xunit;

namespace LordeNo.Tests.UICommon
{
    /// <summary>
    /// The Modbus quantities table of the connection settings: which quantity of which channel is
    /// read, as stored in the Modbus columns configuration.
    /// </summary>
    public class ModbusScanTableTests
    {
        private class Column : IModbusColumnConfig
        {
            public string Channel { get; set; }
            public uint LoggerCol { get; set; }
            public void Initialize(IModbusColumnConfig master) { }
        }

        /// <summary>
        /// An in-memory configuration backed by a list: AddNewModbusColumn appends a fresh Column,
        /// and the master passed in is ignored.
        /// </summary>
        private class Columns : IModbusColumnsConfig
        {
            public IList<IModbusColumnConfig> ModbusColumns { get; } = new List<IModbusColumnConfig>();
            public IModbusColumnConfig AddNewModbusColumn() { var c = new Column(); ModbusColumns.Add(c); return c; }
            public IModbusColumnConfig AddNewModbusColumn(IModbusColumnConfig master) { return AddNewModbusColumn(); }
            public bool DeleteModbusColumn(IModbusColumnConfig column) { return ModbusColumns.Remove(column); }
            public void ClearModbusColumns() { ModbusColumns.Clear(); }
            public void Initialize(IModbusColumnsConfig master) { }
        }

        /// <summary>
        /// Stores the pairs before the table is built, then calls ReadFromConfiguration, because
        /// every test expects the cells to reflect them.
        /// </summary>
        private static ModbusColumnsToScanViewModel TableWith(params (string channel, ELoggerCol col)[] scanned)
        {
            var config = new Columns();
            foreach (var s in scanned)
                config.ModbusColumns.Add(new Column { Channel = s.channel, LoggerCol = (uint)s.col });
            var table = new ModbusColumnsToScanViewModel(config);
            table.ReadFromConfiguration();
            return table;
        }

        [Fact]
        public void ReadFromConfiguration_ChecksTheStoredCells_AndTheRowAndColumnStates()
        {
            var table = TableWith(("A", ELoggerCol.FlowVelocity));
            // The column index is looked up by channel name rather than assumed.
            var a = System.Array.IndexOf(table.ChannelNames, "A");
            var flowRow = table.Rows.Single(r => r.LoggerCol == ELoggerCol.FlowVelocity);

            Assert.True(flowRow.PerChannel[a].Scan);
            // Exactly one cell in the whole table is checked.
            Assert.Equal(1, table.Rows.SelectMany(r => r.PerChannel).Count(c => c.Scan));
            // With only A checked, the row, column A and the table are all mixed, so each is null.
            Assert.Null(flowRow.ScanAll);
            Assert.Null(table.Columns[a].ScanAll);
            Assert.Null(table.ScanAll);
        }

        [Fact]
        public void CheckingAColumn_ChecksThatChannelInEveryRow_Only()
        {
            var table = TableWith();
            var b = System.Array.IndexOf(table.ChannelNames, "B");

            // Checking column B must touch only B: the count of checked cells equals the number of
            // rows, and the table stays mixed.
            table.Columns[b].ScanAll = true;

            Assert.All(table.Rows, r => Assert.True(r.PerChannel[b].Scan));
            Assert.Equal(table.Rows.Count(), table.Rows.SelectMany(r => r.PerChannel).Count(c => c.Scan));
            Assert.True(table.Columns[b].ScanAll);
            Assert.Null(table.ScanAll);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void ScanAll_SetsEveryCell(bool value, bool expected)
        {
            var table = TableWith(("C", ELoggerCol.SoundSpeed));

            // False also clears the cell for C that was stored as checked.
            table.ScanAll = value;

            Assert.All(table.Rows.SelectMany(r => r.PerChannel), c => Assert.Equal(expected, c.Scan));
            Assert.Equal(expected, table.ScanAll);
        }

        [Fact]
        public void ScanAll_SetToNull_TogglesAUniformTable_AndLeavesAMixedOneAlone()
        {
            var table = TableWith();
            table.ScanAll = true;
            // Null on a table with every cell checked flips it to none.
            table.ScanAll = null;
            Assert.False(table.ScanAll);

            table = TableWith(("A", ELoggerCol.FlowVelocity));
            // On a mixed table, null leaves the single checked cell as it was.
            table.ScanAll = null;
            Assert.Equal(1, table.Rows.SelectMany(r => r.PerChannel).Count(c => c.Scan));
        }
    }
}
