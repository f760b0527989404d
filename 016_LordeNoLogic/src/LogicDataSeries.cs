/*
 * Adapts a data-source series to the logic layer, passing most properties through and choosing the
 * unit and the display texts. The series' own unit is kept unless it is a default unit for a GPP
 * other than the user value, in which case the data set's unit is used. Descriptions depend on
 * whether a temperature complement lacks its matching pressure series, whether the column is a
 * common input or a general-purpose physical quantity, and otherwise use the localized RID text.
 * The complement check queries the data set's tasks and series on each read, so the texts follow
 * the current setup.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.Logic
{
    internal class LogicDataSeries : ILogicDataSeries
    {
        private readonly ILogicDataSet m_DataSet;
        private readonly IDataSeries m_DataSeries;

        public LogicDataSeries(ILogicDataSet dataSet, IDataSeries series)
        {
            m_DataSet = dataSet;
            m_DataSeries = series;
        }

        public int Id { get { return m_DataSeries.Id; } }
        public IChannel Channel { get { return m_DataSeries.Channel; } }
        public ELoggerCol LoggerColId { get { return m_DataSeries.LoggerColId; } }
        public GPP GPP { get { return m_DataSeries.Unit.GPP; } }
        public bool IsDifferenceSeries { get { return false; } }

        public IUnit Unit
        {
            get
            {
                // A user-value GPP, or any unit that is not the default, is returned as is; only a
                // default unit is replaced by the data set's unit for this GPP and channel.
                if (GPP.UserValue == GPP)
                    return m_DataSeries.Unit;
                if (!m_DataSeries.Unit.IsDefaultUnit)
                    return m_DataSeries.Unit;
                return m_DataSet.GetLordeNoUnit(GPP, Channel.ChannelID);
            }
        }

        public ESeriesNameExtension NameExtension { get { return m_DataSeries.NameExtension; } }

        public string Description
        {
            get
            {
                bool temperatureOrPressureComplementMissing = IsTemperatureOrPressureComplementMissing();
                // When the complement is missing, the text is looked up without the name
                // extension, so no complement qualifier appears.
                if (temperatureOrPressureComplementMissing)
                {
                    string rid = ColConversions.GetRIDFromLoggerCol(LoggerColId);
                    return Localizator.GetDescriptionFromRID(rid);
                }
                // Common input columns get the linked input's name in parentheses after the base
                // text; GetInputName throws for a non-physical channel.
                if (ColConversions.IsCommonInput(LoggerColId))
                {
                    string ridBasicName = Localizator.GetDescriptionFromRID(RID, NameExtension);
                    string inputName = GetInputName();
                    string description = string.Format("{0} ({1})", ridBasicName, inputName);
                    return description;
                }
                if (LoggerColId == ELoggerCol.GenPurpPhysicalQuantityName)
                {
                    // A user-defined quantity has no localized name, so the unit's unlocalized
                    // name is shown instead.
                    if (Unit.GPP != GPP.UserValue)
                        return Localizator.GetGPP(Unit.GPP);
                    return Unit.UnlocalizedGPPName;
                }
                return Localizator.GetDescriptionFromRID(RID, NameExtension);
            }
        }

        public string LongDescription
        {
            get
            {
                bool temperatureOrPressureComplementMissing = IsTemperatureOrPressureComplementMissing();
                if (temperatureOrPressureComplementMissing)
                {
                    string rid = ColConversions.GetRIDFromLoggerCol(LoggerColId);
                    return Localizator.GetLongDescriptionFromRID(rid);
                }
                if (ColConversions.IsCommonInput(LoggerColId))
                {
                    string ridBasicName = Localizator.GetLongDescriptionFromRID(RID, NameExtension);
                    string inputName = GetInputName();
                    string description = string.Format("{0} ({1})", ridBasicName, inputName);
                    return description;
                }
                if (LoggerColId == ELoggerCol.GenPurpPhysicalQuantityName)
                {
                    // Produces the user-value label followed by the quantity in parentheses. The
                    // quantity is the unit's own name for a user-defined quantity and the
                    // localized GPP name otherwise.
                    string name = string.Format("{0} ({1})", Localizator.GetGPP(GPP.UserValue),
                        Unit.GPP == GPP.UserValue ? Unit.UnlocalizedGPPName : Localizator.GetGPP(Unit.GPP));
                    return name;
                }
                return Localizator.GetLongDescriptionFromRID(RID, NameExtension);
            }
        }

        private string RID
        {
            get
            {
                // Without a logger column there is no RID to convert, so a fixed placeholder key
                // goes to the localizer instead.
                if (LoggerColId == ELoggerCol.NoCol)
                    return "?RID";
                return ColConversions.GetRIDFromLoggerCol(LoggerColId);
            }
        }

        private string GetInputName()
        {
            if (Channel.ChannelType != EChannelType.Physical)
                throw new ArgumentException("The input name must be of a physical channel");
            var physChannel = (IPhysicalChannel)Channel;
            // Each of the four common input columns maps to the matching input linkage of the
            // physical channel; any other column yields an empty name.
            switch (LoggerColId)
            {
                case ELoggerCol.CommonInput1:
                    return physChannel.InputLinkageCommon1.MeasuredBy.Value;
                case ELoggerCol.CommonInput2:
                    return physChannel.InputLinkageCommon2.MeasuredBy.Value;
                case ELoggerCol.CommonInput3:
                    return physChannel.InputLinkageCommon3.MeasuredBy.Value;
                case ELoggerCol.CommonInput4:
                    return physChannel.InputLinkageCommon4.MeasuredBy.Value;
                default:
                    return string.Empty;
            }
        }

        private bool IsTemperatureOrPressureComplementMissing()
        {
            // A task of the MuPulsProf type with a measurement point that uses this channel,
            // either as a physical channel or as its calculation channel, makes the check return
            // false before the complement rules are applied.
            if (m_DataSet.LogicSetup.MeasurementTasks.MeasurementTasks.Any(task => task.MeasurementPoints.Any(point => point.UsedPhysicalChannels.Contains(Channel.ChannelID) || point.CalculationChannel != null && point.CalculationChannel.ChannelId == Channel.ChannelID)
                                && task.PrimaryMeasurementTaskType.Value == EPrimaryMeasurementTaskType.MuPulsProf)) 
                return false;
            // A fluid temperature complement counts as missing only when no series in the data set
            // logs fluid pressure on the same channel ID; the auxiliary case below applies the
            // same rule with the auxiliary columns.
            if (LoggerColId == ELoggerCol.TemperatureFluid && m_DataSeries.NameExtension == ESeriesNameExtension.Complement)
            {
                if (!m_DataSet.Series.Any(s =>
                    s.LoggerColId == ELoggerCol.PressureFluid &&
                    s.Channel.ChannelID == Channel.ChannelID
                ))
                {
                    return true;
                }
            }
            if (LoggerColId == ELoggerCol.TemperatureAux && m_DataSeries.NameExtension == ESeriesNameExtension.Complement)
            {
                if (!m_DataSet.Series.Any(s =>
                    s.LoggerColId == ELoggerCol.PressureAux &&
                    s.Channel.ChannelID == Channel.ChannelID
                ))
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return Channel.ChannelID+" "+LoggerColId;
        }
    }
}
