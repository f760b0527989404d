/*
 * Checks the static definition tables that tie logger columns (ELoggerCol) to RID codes, GPP
 * quantities and units. ColConversions maps between columns, RIDs and GPPs in both directions.
 * LoggerCols lists the columns a device and the path differences provide, PathDifferences and
 * Totals name the columns they read and write, and Units holds the units of each GPP with one
 * default among them. The tests walk these tables against each other, so a value added to one
 * table without matching entries in the others fails here.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using Xunit;

namespace LordeNo.Tests.Definitions
{
    public class DefinitionsTablesTests
    {
        [Theory]
        [InlineData(ELoggerCol.SoundSpeed, "CFLU", GPP.SoundSpeed)]
        [InlineData(ELoggerCol.FlowVelocity, "FSTR", GPP.FlowVelocity)]
        [InlineData(ELoggerCol.VolumePos, "QVP_", GPP.VolumeTotal)]
        [InlineData(ELoggerCol.TemperatureFluid, "PTF_", GPP.Temperature)]
        [InlineData(ELoggerCol.Density, "PROH", GPP.Density)]
        [InlineData(ELoggerCol.isR1, "R1__", GPP.Bit)]
        [InlineData(ELoggerCol.PMVelocity, "PDMVC", GPP.FlowVelocity)]
        public void LoggerColumn_ToRidToGpp_AndBack(ELoggerCol col, string rid, GPP gpp)
        {
            // All four lookups must agree for each row: column to RID, RID to GPP, column to GPP
            // directly, and RID back to column.
            Assert.Equal(rid, ColConversions.GetRIDFromLoggerCol(col));
            Assert.Equal(gpp, ColConversions.GetGPPIdFromRID(rid));
            Assert.Equal(gpp, ColConversions.GetGPPIdFromLoggerCol(col));
            Assert.Equal(col, ColConversions.GetLoggerColFromRID(rid));
        }

        [Theory]
        [InlineData("?RID")]    // shared by several columns
        [InlineData("QVD_")]    // a code no column uses
        [InlineData("")]
        public void GetLoggerColFromRID_WithoutASingleColumn_GivesNoCol(string rid)
        {
            // A RID maps back to a column only when exactly one column uses it; shared, unknown
            // and empty codes all give NoCol.
            Assert.Equal(ELoggerCol.NoCol, ColConversions.GetLoggerColFromRID(rid));
        }

        [Fact]
        public void EveryListedLoggerColumn_HasARid_AndAGppWithADefaultUnit()
        {
            foreach (var col in LoggerCols.DeviceLoggerColumns.Concat(LoggerCols.PathDifferenceLoggerColumns))
            {
                // The column name is passed as the failure message, so a failing entry is named in
                // the test output.
                Assert.False(string.IsNullOrEmpty(ColConversions.GetRIDFromLoggerCol(col)), col.ToString());
                Assert.NotNull(Units.GetDefaultGPPUnit(ColConversions.GetGPPIdFromLoggerCol(col)));
            }
        }

        [Fact]
        public void PathDifferencesAndTotals_UseTheListedColumns()
        {
            foreach (var def in PathDifferences.AvailablePathDifferences)
            {
                // Each path difference reads a column from the device list and writes one from the
                // path difference list.
                Assert.Contains(def.SourceLoggerCol, LoggerCols.DeviceLoggerColumns);
                Assert.Contains(def.PathDiffLoggerCol, LoggerCols.PathDifferenceLoggerColumns);
            }
            foreach (var total in Totals.AvailableTotals)
            {
                GPP totalGpp = ColConversions.GetGPPIdFromLoggerCol(total.PositivLoggerCol);
                // The positive and negative counters of a total must share one GPP, and the flow
                // column's GPP must be the one Units derives from that total GPP.
                Assert.Equal(totalGpp, ColConversions.GetGPPIdFromLoggerCol(total.NegativeLoggerCol));
                Assert.Equal(ColConversions.GetGPPIdFromLoggerCol(total.FlowLoggerCol), Units.GetFlowGppFromTotalGpp(totalGpp));
            }
        }

        [Theory]
        [InlineData(ELoggerCol.isNoiseTrek, false)]
        [InlineData(ELoggerCol.ChannelInfoBits, false)]
        [InlineData(ELoggerCol.HpiDetectedFluid, false)]
        [InlineData(ELoggerCol.Amplitude, true)]
        public void ValidForDiagnostics_LeavesOutStateBitAndFluidColumns(ELoggerCol col, bool valid)
        {
            Assert.Equal(valid, ColConversions.ValidForDiagnostics(col));
        }

        [Theory]
        [InlineData("DSN", "SSN_")]
        [InlineData("DSC", "SSC_")]
        [InlineData("DVA", "SVA_")]
        [InlineData("DDR", "SDDR")]
        public void DiagnosticsChunk_MapsToTheColumnOfItsLetters(string chunkId, string rid)
        {
            // The chunk id is checked through the column's RID, so the chunk table and the RID
            // table must both hold the entry.
            Assert.Equal(rid, ColConversions.GetRIDFromLoggerCol(ColConversions.GetLoggerColFromModbusChunkId(chunkId)));
        }

        [Fact]
        public void EveryGpp_HasExactlyOneDefaultUnit()
        {
            foreach (GPP gpp in Enum.GetValues(typeof(GPP)))
            {
                // Every enum value is walked, so a GPP with no default unit, or with two, fails
                // Assert.Single.
                Assert.Single(Units.GetGPPUnits(gpp), u => u.IsDefaultUnit);
            }
        }

        [Theory]
        [InlineData(GPP.Temperature, "°C")]
        [InlineData(GPP.VolumeFlow, "m3/s")]
        [InlineData(GPP.FractionMol, "frac")]
        [InlineData(GPP.Length, "m")]
        [InlineData(GPP.ViscosityDYN, "mPa*s")]
        public void DefaultUnit_PerGpp_ComesFromTheTemplates(GPP gpp, string name)
        {
            IUnit unit = Units.GetDefaultGPPUnit(gpp);

            Assert.Equal(gpp, unit.GPP);
            Assert.Equal(name, unit.UnlocalizedName);
        }

        [Theory]
        [InlineData(GPP.HeatTotal, "GWd", 8.64E13, 1.0)]     // 1 GW for a day, in J
        [InlineData(GPP.Pressure, "psi(g)", 1.01325, 0.0)]   // one atmosphere, in bar(a)
        public void UnitConversion_GivesTheValueInThatUnit(GPP gpp, string name, double defaultValue, double expected)
        {
            IUnit unit = Units.GetGPPUnits(gpp).Single(u => u.UnlocalizedName == name);

            // The precision argument rounds both values to three decimals before comparing; for
            // psi(g) the gauge unit takes one atmosphere off the absolute value, which gives zero.
            Assert.Equal(expected, unit.FromDefaultValue(defaultValue), 3);
        }

        [Fact]
        public void GetGPPUnit_WithAnUnknownId_GivesTheDefaultUnit()
        {
            // Assert.Same requires the very default instance, not an equal copy; the id 999 is
            // treated as unknown for the Temperature units.
            Assert.Same(Units.GetDefaultGPPUnit(GPP.Temperature), Units.GetGPPUnit(GPP.Temperature, 999));
        }
    }
}
