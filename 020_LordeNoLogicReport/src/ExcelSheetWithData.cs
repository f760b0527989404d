/*
 * Lays out a report sheet as a table: a block of columns for the property label, a block for the
 * unit, and one block per active channel, with one parameter written per row. Each Write… method
 * writes the label and an empty unit cell, then walks the channel sequences (calculation,
 * physical, ultrasonic, refractometer) to fill each channel's cell with a value, a centered text
 * or the N/A marker. It then advances the caller's row by reference. The sequences compute each
 * channel's column from the start column, the three widths given to the constructor and the
 * channel's index, so the cells of every row line up. Value text and units are resolved through
 * the edit-state value provider and the data set's unit mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Definitions;

using LordeNo.Localization;
using static LordeNo.Localization.Report.Report;
using static LordeNo.Localization.Setup.Setup;
using LordeNo.Definitions;

namespace LordeNo.Logic.Report
{
    internal abstract class ExcelSheetWithData : ExcelSheet
    {
        #region private members

        /// <summary>
        /// Turns edit-state values into display text; used for plain values, usage states and cut
        /// off values.
        /// </summary>
        private readonly IEditStateValueProvider m_ValueProvider;

        #endregion

        #region protected members

        /// <summary>
        /// Widths in sheet columns of the property label block, each channel block and the unit
        /// block; together they fix every cell position on a row.
        /// </summary>
        protected readonly int m_PropWidth;
        protected readonly int m_ChanWidth;
        protected readonly int m_UnitWidth;

        protected ExcelSheetWithData(string sheet, NPOIWorkbook workbook, IEditStateValueProvider valueProvider,
            int propertyWidth, int channelWidth, int unitWidth)
            : base(sheet, workbook)
        {
            m_ValueProvider = valueProvider;

            m_PropWidth = propertyWidth;
            m_ChanWidth = channelWidth;
            m_UnitWidth = unitWidth;
        }

        /// <summary>
        /// Writes one row of text values, one per calculation channel and then one per physical
        /// channel, with no difference highlighting. Physical channels are the active channels that
        /// are not calculation channels, so each active channel gets exactly one cell.
        /// </summary>
        protected void WriteChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicChannel, string> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            foreach (var calcChannel in CalcChannels(startCol))
                WriteTablePropertyCentered(row, calcChannel.Col, m_ChanWidth, funcToValue(calcChannel.Channel), false);

            foreach (var physChannel in PhysChannels(startCol))
                WriteTablePropertyCentered(row, physChannel.Col, m_ChanWidth, funcToValue(physChannel.Point), false);

            row++;
        }

        /// <summary>
        /// Same row layout, but the selector also receives the channel id so it can pick a
        /// per-channel value; a null or irrelevant result shows N/A instead of the edit-state text.
        /// </summary>
        protected void WriteChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicChannel, string, ITransmitterValueBase> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            foreach (var calcChannel in CalcChannels(startCol))
            {
                var calcValue = funcToValue(calcChannel.Channel, calcChannel.ChanId);

                if (calcValue == null || calcValue.IsIrrelevant)
                {
                    WriteNa(row, 1, calcChannel.Col);
                }
                else
                {
                    WriteTablePropertyEditState(row, calcChannel.Col, m_ChanWidth, calcValue);
                }
            }

            foreach (var physChannel in PhysChannels(startCol))
            {
                var physValue = funcToValue(physChannel.Point, physChannel.ChanId);

                if (physValue == null || physValue.IsIrrelevant)
                {
                    WriteNa(row, 1, physChannel.Col);
                }
                else
                {
                    WriteTablePropertyEditState(row, physChannel.Col, m_ChanWidth, physValue);
                }
            }
            row++;
        }

        /// <summary>
        /// Writes each channel's measure setting in AllMeasures order; the selector must not return
        /// null, since the edit-state writer reads the state's HasDifferences.
        /// </summary>
        protected void WriteMeasureParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicChannelMeasure, IEditState> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            foreach (var measure in AllMeasures(startCol))
                WriteTablePropertyEditState(row, measure.Col, m_ChanWidth, funcToValue(measure.Measure));

            row++;
        }

        /// <summary>
        /// Every measure writes the unit cell at startCol + m_PropWidth, so the unit left on the
        /// sheet is the one of the last measure enumerated.
        /// </summary>
        protected void WriteMeasureParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicChannelMeasure, ITransmitterValue> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            foreach (var measure in AllMeasures(startCol))
                WriteTableUnitAndNumberCell(row, (Col)((int)startCol + m_PropWidth), m_UnitWidth, measure.Col, m_ChanWidth,
                    funcToValue(measure.Measure));
            
            row++;
        }

        /// <summary>
        /// Adapts a selector that ignores the channel id to the two-argument overload below.
        /// </summary>
        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, ITransmitterValue> funcToValue)
        {
            WriteUltrasonicChannelParameter(ref row, startCol, parameterName, (mp, channelid) => funcToValue(mp));
        }

        /// <summary>
        /// Calculation and refractometer cells get N/A. Ultrasonic cells get the number, and each
        /// ultrasonic channel with a relevant value rewrites the shared unit cell. Physical
        /// channels of other kinds are left untouched on this row.
        /// </summary>
        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, string, ITransmitterValue> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);
            WriteNaForRefractometerChannels(row, startCol);

            foreach (var usChannel in UsChannels(startCol))
            {
                var value = funcToValue(usChannel.Point, usChannel.ChanId);

                if (value == null || value.IsIrrelevant)
                    WriteNa(row, 1, usChannel.Col);
                else
                {
                    WriteTableUnitAndNumberCell(row, (Col)((int)startCol + m_PropWidth), m_UnitWidth, usChannel.Col,
                        m_ChanWidth, value);
                }
            }

            row++;
        }

        /// <summary>
        /// Wraps a raw double selector that ignores the channel id; unit is used to convert the
        /// stored default-unit value for display.
        /// </summary>
        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, double?> funcToValue, IUnit unit)
        {
            WriteUltrasonicChannelParameter(ref row, startCol, parameterName,
                (mp, channelId) => funcToValue(mp), unit);
        }

        /// <summary>
        /// A null result writes N/A. Otherwise the value is converted with unit.FromDefaultValue
        /// and written as a centered number without difference highlighting, and the unit column
        /// shows the localized name of the given unit.
        /// </summary>
        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, string, double?> funcToValue, IUnit unit)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);
            WriteNaForRefractometerChannels(row, startCol);

            foreach (var usChannel in UsChannels(startCol))
            {
                var value = funcToValue(usChannel.Point, usChannel.ChanId);

                if (value != null)
                {
                    WriteTableNumberCell(row, usChannel.Col, m_ChanWidth, unit.FromDefaultValue(value.Value), unit,
                        QualityColor.None, false, TableNumberStyle.Centered);

                    WriteTablePropertyCentered(row, (Col)((int)startCol + m_PropWidth), m_UnitWidth,
                        Localizator.GetGPPUnit(unit), false);
                }
                else WriteNa(row, 1, usChannel.Col);
            }

            row++;
        }

        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, ITransmitterValueBase> funcToValue)
        {
            WriteUltrasonicChannelParameter(ref row, startCol, parameterName, (mp, channelid) => funcToValue(mp));
        }

        /// <summary>
        /// Edit-state text variant: non-null, relevant values are written through their edit state,
        /// while calculation and refractometer channels show N/A.
        /// </summary>
        protected void WriteUltrasonicChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicUltraSonicMeasurementPoint, string, ITransmitterValueBase> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);
            WriteNaForRefractometerChannels(row, startCol);

            foreach (var usChannel in UsChannels(startCol))
            {
                var value = funcToValue(usChannel.Point, usChannel.ChanId);

                if (value == null || value.IsIrrelevant)
                {
                    WriteNa(row, 1, usChannel.Col);
                }
                else
                {
                    WriteTablePropertyEditState(row, usChannel.Col, m_ChanWidth, value);
                }
            }

            row++;
        }

        /// <summary>
        /// Fills only calculation channels with values. Refractometer and ultrasonic channels get
        /// N/A, and the remaining physical channels stay blank on this row.
        /// </summary>
        protected void WriteCalculationChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicCalculationChannel, ITransmitterValue<string>> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            foreach (var calcChannel in CalcChannels(startCol))
            {
                var value = funcToValue(calcChannel.Channel);

                if (value == null || value.IsIrrelevant)
                {
                    WriteNa(row, 1, calcChannel.Col);
                }
                else
                {
                    WriteTablePropertyEditState(row, calcChannel.Col, m_ChanWidth, funcToValue(calcChannel.Channel));
                }
            }

            WriteNaForRefractometerChannels(row, startCol);
            WriteNaForUltrasonicChannels(row, startCol);

            row++;
        }

        /// <summary>
        /// Calculation channels get N/A. Every other channel, including ultrasonic and
        /// refractometer points, counts as physical and gets a number cell, and each channel with a
        /// relevant value writes the unit cell again.
        /// </summary>
        protected void WritePhysicalChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicMeasurementPoint, ITransmitterValue> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);

            foreach (var physChannel in PhysChannels(startCol))
            {
                var value = funcToValue(physChannel.Point);

                if (value == null || value.IsIrrelevant)
                {
                    WriteNa(row, 1, physChannel.Col);
                }
                else
                {
                    WriteTableUnitAndNumberCell(row, (Col)((int)startCol + m_PropWidth), m_UnitWidth, physChannel.Col,
                        m_ChanWidth, value);
                }
            }

            row++;
        }

        /// <summary>
        /// Edit-state text variant of the method above; null or irrelevant values show N/A.
        /// </summary>
        protected void WritePhysicalChannelParameter(ref int row, Col startCol, string parameterName,
            Func<ILogicMeasurementPoint, ITransmitterValueBase> funcToValue)
        {
            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, parameterName, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);

            foreach (var physChannel in PhysChannels(startCol))
            {
                var value = funcToValue(physChannel.Point);

                if (value == null || value.IsIrrelevant)
                {
                    WriteNa(row, 1, physChannel.Col);
                }
                else
                {
                    WriteTablePropertyEditState(row, physChannel.Col, m_ChanWidth, value);
                }
            }

            row++;
        }

        /// <summary>
        /// numberOfRows lets one call fill a block of rows, such as the two cut off rows written by
        /// WriteLowerFlowLimits.
        /// </summary>
        protected void WriteNaForUltrasonicChannels(int row, Col startCol, int numberOfRows = 1)
        {
            foreach (var usChannel in UsChannels(startCol))
                WriteNa(row, numberOfRows, usChannel.Col);
        }

        protected void WriteNaForCalcChannels(int row, Col startCol, int numberOfRows = 1)
        {
            foreach (var calcChannel in CalcChannels(startCol))
                WriteNa(row, numberOfRows, calcChannel.Col);
        }

        protected void WriteNaForRefractometerChannels(int row, Col startCol, int numberOfRows = 1)
        {
            foreach (var rfmChannel in RfmChannels(startCol))
                WriteNa(row, numberOfRows, rfmChannel.Col);
        }

        /// <summary>
        /// Writes ReportNA into numberOfRows consecutive rows starting at firstRow, and a count of
        /// zero or less writes nothing. length overrides the channel width, as when an irrelevant
        /// number cell spans a custom width.
        /// </summary>
        protected void WriteNa(int firstRow, int numberOfRows, Col channelCol, int? length = null)
        {
            for (var row = firstRow; row < firstRow + numberOfRows; row++)
                WriteTablePropertyCentered(row, channelCol, length ?? m_ChanWidth, ReportNA);
        }

        /// <summary>
        /// Pairs a calculation channel with its id and its computed sheet column, so callers need
        /// not recompute positions.
        /// </summary>
        protected class CalcChannelAndId
        {
            public CalcChannelAndId(ILogicCalculationChannel channel, string chanId, Col col)
            {
                Channel = channel;
                ChanId = chanId;
                Col = col;
            }

            public ILogicCalculationChannel Channel { get; private set; }

            /// <summary>
            /// Channel number of Id. For example "1.1"
            /// </summary>
            public string ChanId { get; private set; }
            /// <summary>
            /// Left-most sheet column of this channel's block.
            /// </summary>
            public Col Col { get; private set; }
        }

        /// <summary>
        /// Same pairing for a measurement point.
        /// </summary>
        protected class MeasPointAndId
        {
            public MeasPointAndId(ILogicMeasurementPoint point, string chanId, Col col)
            {
                Point = point;
                ChanId = chanId;
                Col = col;
            }

            public ILogicMeasurementPoint Point { get; private set; }

            /// <summary>
            /// Channel number of Id. For example "1.1"
            /// </summary>
            public string ChanId { get; private set; }
            public Col Col { get; private set; }
        }

        /// <summary>
        /// Re-declares Point with the refractometer type. The constructor sets both the hidden base
        /// property and this one to the same object, so either view returns the same point.
        /// </summary>
        protected class RfmMeasPointAndId : MeasPointAndId
        {
            public RfmMeasPointAndId(ILogicRefractometerMeasurementPoint point, string chanId, Col col) :
                base(point, chanId, col)
            {
                Point = point;
            }

            public new ILogicRefractometerMeasurementPoint Point { get; private set; }
        }

        /// <summary>
        /// Ultrasonic counterpart of RfmMeasPointAndId, with the same double assignment of Point.
        /// </summary>
        protected class UsMeasPointAndId : MeasPointAndId
        {
            public UsMeasPointAndId(ILogicUltraSonicMeasurementPoint point, string chanId, Col col) :
                base(point, chanId, col)
            {
                Point = point;
            }

            public new ILogicUltraSonicMeasurementPoint Point { get; private set; }
        }

        /// <summary>
        /// Same pairing for a channel measure.
        /// </summary>
        protected class MeasureAndId
        {
            public MeasureAndId(ILogicChannelMeasure measure, string chanId, Col col)
            {
                Measure = measure;
                ChanId = chanId;
                Col = col;
            }

            public ILogicChannelMeasure Measure { get; private set; }

            /// <summary>
            /// Channel number of Id. For example "1.1"
            /// </summary>
            public string ChanId { get; private set; }
            public Col Col { get; private set; }
        }

        /// <summary>
        /// Yields one entry per active channel in AllActiveChannelsNames order. The measure comes
        /// from the calculation channel for calculation ids and from the measurement point
        /// otherwise. Column example: startingCol 2, m_PropWidth 3, m_UnitWidth 1, m_ChanWidth 2
        /// and channel index 2 give 2 + 3 + 1 + 2 * 2 = 10.
        /// </summary>
        protected IEnumerable<MeasureAndId> AllMeasures(Col startingCol)
        {
            foreach (var chanId in LogicSetup.AllActiveChannelsNames)
            {
                if (IsCalcChannel(chanId))
                {
                    var measure = LogicSetup.GetLogicCalculationChannel(chanId).Measure;

                    yield return new MeasureAndId(measure, chanId, (Col)((int)startingCol +
                        m_PropWidth + m_UnitWidth + (ChannelIndexes[chanId] * m_ChanWidth)));
                }
                else
                {
                    var measure = LogicSetup.GetMeasurementPointForChannel(chanId).Measure;

                    yield return new MeasureAndId(measure, chanId, (Col)((int)startingCol +
                        m_PropWidth + m_UnitWidth + (ChannelIndexes[chanId] * m_ChanWidth)));
                }
            }
        }

        /// <summary>
        /// Lazy iterator: each enumeration re-reads LogicSetup, so every loop sees the current set
        /// of active channels.
        /// </summary>
        protected IEnumerable<CalcChannelAndId> CalcChannels(Col startingCol)
        {
            foreach (var chanId in LogicSetup.AllActiveChannelsNames.Where(IsCalcChannel))
            {
                yield return new CalcChannelAndId(LogicSetup.GetLogicCalculationChannel(chanId), chanId,
                    (Col)((int)startingCol + m_PropWidth + m_UnitWidth + (ChannelIndexes[chanId] * m_ChanWidth)));
            }
        }

        /// <summary>
        /// Membership tests against LogicSetup's active channel lists; an id that is not a
        /// calculation channel counts as physical via IsPhysChannel.
        /// </summary>
        protected bool IsCalcChannel(string channelId)
        {
            return LogicSetup.AllActiveCalculationChannelsNames.Contains(channelId);
        }

        protected bool IsUsChannel(string channelId)
        {
            return LogicSetup.AllActiveUltraSonicChannelsNames.Contains(channelId);
        }

        protected bool IsRfmChannel(string channelId)
        {
            return LogicSetup.AllActiveRefractometerChannelsNames.Contains(channelId);
        }

        /// <summary>
        /// Only active ultrasonic channels, ordered as in AllActiveChannelsNames.
        /// </summary>
        protected IEnumerable<UsMeasPointAndId> UsChannels(Col startingCol)
        {
            foreach (var chanId in LogicSetup.AllActiveChannelsNames.Where(IsUsChannel))
            {
                yield return new UsMeasPointAndId(LogicSetup.GetUltraSonicMeasurementPointForChannel(chanId),
                    chanId, (Col)((int)startingCol + m_PropWidth + m_UnitWidth +
                    (ChannelIndexes[chanId] * m_ChanWidth)));
            }
        }

        protected IEnumerable<RfmMeasPointAndId> RfmChannels(Col startingCol)
        {
            foreach (var chanId in LogicSetup.AllActiveChannelsNames.Where(IsRfmChannel))
            {
                yield return new RfmMeasPointAndId(LogicSetup.GetRefractometerMeasurementPointForChannel(chanId),
                    chanId, (Col)((int)startingCol + m_PropWidth + m_UnitWidth +
                    (ChannelIndexes[chanId] * m_ChanWidth)));
            }
        }

        /// <summary>
        /// Every active channel not in the calculation list, which includes ultrasonic and
        /// refractometer channels.
        /// </summary>
        protected IEnumerable<MeasPointAndId> PhysChannels(Col startingCol)
        {
            foreach (var chanId in LogicSetup.AllActiveChannelsNames.Where(IsPhysChannel))
            {
                yield return new MeasPointAndId(LogicSetup.GetMeasurementPointForChannel(chanId), chanId,
                    (Col) ((int) startingCol + m_PropWidth + m_UnitWidth + (ChannelIndexes[chanId]*m_ChanWidth)));
            }
        }

        private bool IsPhysChannel(string channelId) => !IsCalcChannel(channelId);

        /// <summary>
        /// Returns false and writes nothing when the usage is active. Otherwise it writes the
        /// usage's display text, highlighted if it differs, and returns true so the caller skips
        /// the channel's value.
        /// </summary>
        protected bool IsOffThenWriteUsage(int row, Col col, ITransmitterValue<EUsage> usage)
        {
            if (usage.IsActive())
                return false;

            WriteTablePropertyCentered(row, col, m_ChanWidth, m_ValueProvider.GetValueText(usage, null), usage.HasDifferences);

            return true;
        }

        /// <summary>
        /// col is passed by reference to the base writer, but only this method's copy changes, so
        /// the caller's column is not advanced.
        /// </summary>
        protected void WriteTableProperty(int row, Col col, int length, string property, IEditState editStateForDifferences,
            TablePropertyStyle propertyStyle = TablePropertyStyle.Normal)
        {
            WriteTableProperty(row, ref col, length, property, editStateForDifferences.HasDifferences, propertyStyle);
        }

        /// <summary>
        /// Booleans are formatted with GetFormatedString, and every other state goes through the
        /// value provider with no source unit. The cell is always centered and highlighted from the
        /// state's own differences.
        /// </summary>
        protected void WriteTablePropertyEditState(int row, Col col, int length, IEditState state)
        {
            var boolState = state as ITransmitterValue<bool>;

            if (boolState == null)
                WriteTableProperty(row, ref col, length, m_ValueProvider.GetValueText(state, null), state.HasDifferences, TablePropertyStyle.Centered);
            else
                WriteTableProperty(row, ref col, length, GetFormatedString(boolState.Value), boolState.HasDifferences, TablePropertyStyle.Centered);
        }

        /// <summary>
        /// Splits the channel block: the number takes length - 1 columns and the last column holds
        /// the linkage's measured-by input. For example, col 8 with length 3 puts the number in 8
        /// and 9 and the linkage in 10. A null linkage writes an empty linkage cell with no
        /// highlight. When channel is given, the unit is resolved per channel.
        /// </summary>
        protected void WriteTableUnitAndNumberCellWithLinkage(int row, Col unitCol, int unitLength, Col col, int length,
            ITransmitterValue transmitterValue, ILogicInputLinkage linkage, string channel = null)
        {
            var unit = GetLordeNoUnit(transmitterValue, transmitterValue.Unit.GPP, channel);

            WriteTablePropertyCentered(row, unitCol, unitLength, Localizator.GetGPPUnit(unit), false);

            WriteTableNumberCell(row, col, length - 1, transmitterValue);

            var value = linkage != null ? linkage.MeasuredByInput.Value : string.Empty;
            var hasDifferences = linkage != null && linkage.MeasuredByInput.HasDifferences;
            WriteTableLinkageCell(row, (Col)((int)col + length - 1), value, hasDifferences);
        }

        /// <summary>
        /// Passes the value's own GPP, so GetLordeNoUnit takes the explicit-GPP path for the unit
        /// label. The number itself is converted with the unit that WriteTableNumberCell resolves.
        /// </summary>
        protected void WriteTableUnitAndNumberCell(int row, Col unitCol, int unitLength, Col col, int length,
            ITransmitterValue transmitterValue)
        {
            var unit = GetLordeNoUnit(transmitterValue, transmitterValue.Unit.GPP);

            WriteTablePropertyCentered(row, unitCol, unitLength, Localizator.GetGPPUnit(unit), false);

            WriteTableNumberCell(row, col, length, transmitterValue);
        }

        /// <summary>
        /// The display unit is chosen without an explicit GPP. The value is converted from the
        /// default unit before the irrelevance check, and an irrelevant value writes N/A across the
        /// full length.
        /// </summary>
        protected void WriteTableNumberCell(int row, Col col, int length,
            ITransmitterValue transmitterValue)
        {
            var unit = GetLordeNoUnit(transmitterValue);

            var value = unit.FromDefaultValue(transmitterValue.ValueInDefaultUnit);

            if (transmitterValue.IsIrrelevant)
            {
                WriteNa(row, 1, col, length);
            }
            else
            {
                WriteTableNumberCell(row, col, length, value, unit, QualityColor.None, transmitterValue.HasDifferences,
                    TableNumberStyle.Centered);
            }
        }

        /// <summary>
        /// With no gpp, the value's own unit is kept when its GPP is Undef, and otherwise the data
        /// set maps the unit. With an explicit gpp of Undef the own unit is kept; otherwise the
        /// data set maps by GPP, per channel when a channel id is given.
        /// </summary>
        private IUnit GetLordeNoUnit(ITransmitterValue transmitterValue,
            GPP? gpp = null, string channel = null)
        {
            if (gpp == null)
            {
                return transmitterValue.Unit.GPP == GPP.Undef
                           ? transmitterValue.Unit
                           : DataSet.GetLordeNoUnit(transmitterValue.Unit);
            }

            if (gpp == GPP.Undef || gpp == GPP.Undef)
                return transmitterValue.Unit;

            return string.IsNullOrEmpty(channel)
                ? DataSet.GetLordeNoUnit(gpp.Value)
                : DataSet.GetLordeNoUnit(gpp.Value, channel);
        }

        /// <summary>
        /// Chaining variant: after writing, col is moved past the cell, so col 5 with length 2
        /// leaves col at 7.
        /// </summary>
        protected void WriteTableNumberCell(int row, ref Col col, int length,
            ITransmitterValue transmitterValue)
        {
            WriteTableNumberCell(row, col, length, transmitterValue);

            col = (Col)((int)col + length);
        }

        /// <summary>
        /// value must be an ITransmitterValue&lt;double&gt;, or the cast throws. The source unit is
        /// mapped per channel when channelId is non-empty.
        /// </summary>
        protected string GetDefaultValueText(ITransmitterValue value, string channelId)
        {
            var sourceUnit = string.IsNullOrEmpty(channelId)
                ? DataSet.GetLordeNoUnit(value.Unit)
                : DataSet.GetLordeNoUnit(value.Unit, channelId);

            return m_ValueProvider.GetDefaultValueText((ITransmitterValue<double>)value, sourceUnit);
        }

        /// <summary>
        /// Same unit mapping as GetDefaultValueText, but it returns the current value text and
        /// accepts any transmitter value.
        /// </summary>
        protected string GetValueText(ITransmitterValue value, string channelId)
        {
            var sourceUnit = string.IsNullOrEmpty(channelId)
                ? DataSet.GetLordeNoUnit(value.Unit)
                : DataSet.GetLordeNoUnit(value.Unit, channelId);

            return m_ValueProvider.GetValueText(value, sourceUnit);
        }

        /// <summary>
        /// Determines which output options are configured and returns the corresponding result string from transmitter.
        /// </summary>
        /// <param name="measure">A measuring channel object</param>
        /// <returns>string to be written in report for the value of total.</returns>
        protected static string GetTotalUnitStringFromOutputOptions(ILogicChannelMeasure measure)
        {
            var totUnit = measure.CurrentMeasureResultTotalUnitId;

            // A total unit id of 0 means no unit is selected, so the text is prefixed with a unit
            // derived from the primary measure result.
            if (totUnit.Value == 0)
            {
                //although this is not device default, the device has no selected value and we show the best guess
                var logCol = ColConversions.GetLoggerColFromPrimaryMeasureResult(measure.PrimaryMeasureResult.Value);
                // Chain: the primary measure result gives a logger column, the logger column gives
                // a GPP id, and the GPP id plus the current result unit id give a flow unit, from
                // which the matching total unit is taken.
                var gppUnit = ColConversions.GetGPPIdFromLoggerCol(logCol);
                var unit = measure.CurrentMeasureResultUnitId;
                var flow = Units.GetGPPUnit(gppUnit, (int)unit.Value);
                var tUnit = Units.GetTotalUnit(flow);

                return $"{Localizator.GetGPPUnit(tUnit)} {totUnit.LocalizedValue}";
            }
            else
            {
                return totUnit.LocalizedValue;
            }
        }

        /// <summary>
        /// Writes nothing and leaves row unchanged when delta T calibration is inactive. Otherwise
        /// each physical channel shows the first offset calibration whose ChannelId matches, and a
        /// channel with no match gets null and thus N/A.
        /// </summary>
        protected void WriteDtCalibration(ref int row, Col startCol)
        {
            if (IsDtCalibrationActive())
            {
                WritePhysicalChannelParameter(ref row, startCol, ReportSummaryDtCalibration, channel =>
                {
                    var dtCal = LogicSetup.GlobalSettings.MeasureSettings.Miscellaneous.OffsetDeltaTCalibrations.FirstOrDefault(oc => oc.ChannelId == channel.ChannelId);

                    return dtCal?.DeltaTCalibration;
                });
            }
        }

        /// <summary>
        /// Chooses which storage rate to show in one cell block. The flag becomes true when any
        /// data point inside the selected range has no FastFoodChannel. Without fast food points
        /// only the normal rate is shown, and with fast food points but no such in-range point only
        /// the fast food rate is shown. Otherwise both rates appear side by side.
        /// </summary>
        protected void WriteStorageRates(int row, Col col, int channelWidth)
        {
            var firstFastFoodTimePointIsAfterSelectedTimeRange = false;

            foreach (var dataPoint in DataSet.Points)
            {
                if (dataPoint.DateTime >= DataSet.SelectedRangeStartTime &&
                    dataPoint.DateTime <= DataSet.SelectedRangeEndTime &&
                    dataPoint.FastFoodChannel == null)
                {
                    firstFastFoodTimePointIsAfterSelectedTimeRange = true;

                    break;
                }
            }

            var rAA = LogicSetup.GlobalSettings.LoggerSettings.Logger.RateAndActivation;
            var storageRate = rAA.StorageRate;
            var secUnit = Units.Time.Seconds3Prec;

            // Returns without writing any cell when the three-precision seconds unit is
            // unavailable.
            if (secUnit == null)
                return;

            var ffStorageRate = rAA.FastFoodStorageRate;

            if (!DataSet.Infos.HasFastFoodPoints)
            {
                WriteTableNumberCell(row, col, channelWidth, storageRate);
            }
            else if (DataSet.Infos.HasFastFoodPoints && !firstFastFoodTimePointIsAfterSelectedTimeRange)
            {
                WriteTableNumberCell(row, col, channelWidth, ffStorageRate);
            }
            else
            {
                // With a 3-column block, the two one-column rates sit at col and col + 2 and the
                // middle column stays empty; other widths put them in adjacent columns col and col
                // + 1.
                if (channelWidth == 3)
                {
                    WriteTableNumberCell(row, col, 1, storageRate);

                    WriteTableNumberCell(row, (Col)((int)col + 2), 1, ffStorageRate);
                }
                else
                {
                    WriteTableNumberCell(row, col, 1, storageRate);

                    WriteTableNumberCell(row, (Col)((int)col + 1), 1, ffStorageRate);
                }
            }
        }

        /// <summary>
        /// Row advances only when the calibration is active; calculation and refractometer channels
        /// get N/A.
        /// </summary>
        protected void WriteSoundspeedCalibration(ref int row, Col startCol)
        {
            if (!IsSoundspeedCalibrationActive())
                return;

            WriteTablePropertyAndEmptyUnit(row, startCol, m_PropWidth, ReportSummarySoundspeedCalibration_Short, m_UnitWidth);

            WriteNaForCalcChannels(row, startCol);
            WriteNaForRefractometerChannels(row, startCol);

            foreach (var usChannel in UsChannels(startCol))
            {
                // An inactive analytics correction writes its usage text in place of the
                // coefficients.
                if (IsOffThenWriteUsage(row, usChannel.Col, usChannel.Point.FurtherSettings.FieldCalibration.AnalyticsCorrection.Usage))
                    continue;

                // Single requires exactly one offset entry and one slope entry for the channel id,
                // and it throws on none or several.
                var soundspeedOffset = usChannel.Point.FurtherSettings.FieldCalibration.AnalyticsCorrection.SoundspeedOffsets.Single(so => so.ChannelId == usChannel.ChanId);
                var c0 = GetSoundspeedCoeffString(soundspeedOffset.Value, soundspeedOffset.Value.Unit, "C0");

                var soundspeedSlope = usChannel.Point.FurtherSettings.FieldCalibration.AnalyticsCorrection.SoundspeedSlopes.Single(so => so.ChannelId == usChannel.ChanId);
                var c1 = GetSoundspeedCoeffString(soundspeedSlope.Value, soundspeedSlope.Value.Unit, "C1");

                // Both coefficients share one cell separated by "; ". The cell is highlighted if
                // either coefficient differs, and the unit column takes the offset's unit.
                var str = $"{c0}; {c1}";

                WriteTablePropertyCentered(row, (Col)((int)startCol + m_PropWidth), m_UnitWidth, Localizator.GetGPPUnit(soundspeedOffset.Value.Unit), false);
                WriteTablePropertyCentered(row, usChannel.Col, m_ChanWidth, str, soundspeedOffset.HasDifferences || soundspeedSlope.HasDifferences);
            }
            row++;
        }

        /// <summary>
        /// Writes two rows, positive cut off then negative, and always advances row by 2.
        /// Refractometer channels get N/A in both rows, and physical channels that are neither
        /// ultrasonic nor refractometer stay blank.
        /// </summary>
        protected void WriteLowerFlowLimits(ref int row, Col col)
        {
            WriteTablePropertyAndEmptyUnit(row, col, m_PropWidth, ReportCutOff + " +", m_UnitWidth);
            WriteTablePropertyAndEmptyUnit(row + 1, col, m_PropWidth, ReportCutOff + " -", m_UnitWidth);

            WriteNaForRefractometerChannels(row, col, 2); // two rows

            foreach (var calcChannel in CalcChannels(col))
            {
                var lowCutValues = calcChannel.Channel.Calculation.LowCutValues;

                // An irrelevant calculation cut off is shown as Off in default style rather than
                // as a value.
                if (lowCutValues.PositiveValues.IsIrrelevant)
                    WriteDefaultValueCentered(row, calcChannel.Col, m_ChanWidth, Off, lowCutValues.PositiveValues.HasDifferences);
                else
                    WriteTablePropertyCentered(row, calcChannel.Col, m_ChanWidth, GetValueText(lowCutValues.PositiveValues, calcChannel.ChanId), lowCutValues.PositiveValues.HasDifferences);

                if (lowCutValues.NegativeValues.IsIrrelevant)
                    WriteDefaultValueCentered(row + 1, calcChannel.Col, m_ChanWidth, Off, lowCutValues.NegativeValues.HasDifferences);
                else
                    WriteTablePropertyCentered(row + 1, calcChannel.Col, m_ChanWidth, GetValueText(lowCutValues.NegativeValues, calcChannel.ChanId), lowCutValues.NegativeValues.HasDifferences);
            }

            foreach (var usChannel in UsChannels(col))
            {
                var flowVelocityLowCut = usChannel.Point.FurtherSettings.FieldCalibration.Limits.FlowVelocityLowCut;

                // When the usage is off, the first call writes its text on the positive row, the
                // second writes it on the negative row, and the channel is skipped. When the usage
                // is active, the first call returns false and the second is not evaluated.
                if (IsOffThenWriteUsage(row, usChannel.Col, flowVelocityLowCut.Usage)
                    && IsOffThenWriteUsage(row + 1, usChannel.Col, flowVelocityLowCut.Usage))
                    continue;

                // A default usage shows the default values in default style; any other active
                // usage shows the configured values.
                if (flowVelocityLowCut.Usage.IsDefault())
                    WriteDefaultValueCentered(row, usChannel.Col, m_ChanWidth, GetDefaultValueText(flowVelocityLowCut.PositiveValues, usChannel.ChanId), flowVelocityLowCut.PositiveValues.HasDifferences);
                else
                    WriteTablePropertyCentered(row, usChannel.Col, m_ChanWidth, GetValueText(flowVelocityLowCut.PositiveValues, usChannel.ChanId), flowVelocityLowCut.PositiveValues.HasDifferences);
                    
                if (flowVelocityLowCut.Usage.IsDefault())
                    WriteDefaultValueCentered(row + 1, usChannel.Col, m_ChanWidth, GetDefaultValueText(flowVelocityLowCut.NegativeValues, usChannel.ChanId), flowVelocityLowCut.NegativeValues.HasDifferences);
                else
                    WriteTablePropertyCentered(row + 1, usChannel.Col, m_ChanWidth, GetValueText(flowVelocityLowCut.NegativeValues, usChannel.ChanId), flowVelocityLowCut.NegativeValues.HasDifferences);
            }

            row += 2;
        }
        #endregion
    }
}
