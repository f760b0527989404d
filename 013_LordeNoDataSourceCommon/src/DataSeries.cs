/*
 * Describes one logged column of a measuring set: its channel, its position, its logged value
 * type, its unit and an optional supply/return name extension. The constructor first checks the
 * generated column against the given channel and the expected position. It then takes the unit
 * from the column's GPP and lets the logger column id replace or check it. Id is the column's Idx,
 * which DataPoint uses as an index into its values.
 */
using System.Data;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LordeNo.DataSource.Common.Generated;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
    internal class DataSeries : ModelBase, IDataSeries
    {
        #region Fields

        private static readonly Source s_Log = new Source("DataSource.Common.DataSeries");

        private readonly global::LordeNo.DataSource.Common.Generated.MeasuringSetCol m_Col;

        #endregion



        #region Constructor

        /// <summary>
        /// A column whose channel or Idx does not match throws a DataException, which keeps Id
        /// equal to the position the caller expects.
        /// </summary>
        public DataSeries(int expectedID, LordeNo.DataSource.Common.Generated.MeasuringSetCol measuringSetCol, IChannel channel)
        {
            if (measuringSetCol.Chan != channel.ChannelID)
            {
                throw new DataException("DataSeries - Unexpected Channel Id: " + channel.ChannelID + ". Expected: " + measuringSetCol.Chan);
            }

            if (expectedID != measuringSetCol.Idx)
            {
                throw new DataException("DataSeries - Unexpected Idx: " + measuringSetCol.Idx + ". Expected: " + expectedID);
            }

            m_Col = measuringSetCol;

            GPP gpp = (GPP)m_Col.GPP_ENUM;
            Type = (ELogValType)measuringSetCol.LogValType_ENUM;
            Channel = channel;
            // m_Col and Channel must already be set here, because GetNameExtension reads
            // LoggerColId from m_Col and the channel type from Channel.
            NameExtension = GetNameExtension();



            // For a user value, the unit is built from the column's own Int2Akt unit string, FAK,
            // OFS and NK; any other GPP maps to its default unit. This unit stands unless the
            // switch below replaces it.
            Unit = gpp == GPP.UserValue ?
                GPPUnit.CreateUserUnit(m_Col.Int2Akt.UnitStr, m_Col.Int2Akt.FAK, m_Col.Int2Akt.OFS, (int)m_Col.Int2Akt.NK) :
                Definitions.Units.GetDefaultGPPUnit(gpp);


            switch (LoggerColId)
            {
                case ELoggerCol.TimeMeasured:
                case ELoggerCol.TimeFluid:
                case ELoggerCol.TimeDifference:
                    // Time columns get this unit whatever GPP was stored.
                    Unit = Definitions.Units.Time.MicroSeconds3Prec;
                    break;
                case ELoggerCol.Analytics:
                    // A calculation channel resolves to the first channel it is based on; if there
                    // is none, a warning is logged and the GPP-based unit stays.
                    var cc = channel as IPhysicalChannel ??
                             ((CalculationChannel)channel).BasedOn.FirstOrDefault();
                    if (cc == null)
                    {
                        s_Log.LogWarning("The provided channel is no Physical channel and no Calculation " +
                                         "channel with based on physical channels.");
                        return;
                    }
                    var analytics = cc.SelectedAnalytics;
                    if (analytics == null)
                    {
                        s_Log.LogWarning("GPP indicates 'AnalyticsUndef' but analytic Fluid could not be found");
                        return;
                    }
                    var newGPP = Definitions.Units.GetAnalyticsGPP(analytics.Result);
                    // The analytics result decides the unit: a UserValue result takes the
                    // analytics default unit, and any other GPP takes its default unit.
                    Unit = newGPP == GPP.UserValue
                        ? analytics.DefaultUnit
                        : Definitions.Units.GetDefaultGPPUnit(newGPP);
                    return;
                case ELoggerCol.ReynoldsCorrection:
                case ELoggerCol.MachNoCorrection:
                case ELoggerCol.QualityCorrection:
                case ELoggerCol.MachNumeralCorrection:
                case ELoggerCol.MachNumberCorrection:
                    //Cannot define unit
                    break;
                default:
                    var xGpp = Definitions.ColConversions.GetGPPIdFromLoggerCol(LoggerColId);
                    // A mismatch between the stored and the expected GPP is only logged, and the
                    // unit keeps what the stored GPP gave; a UserValue GPP is never reported.
                    if (gpp != GPP.UserValue && gpp != xGpp)
                    {
                        s_Log.LogWarning(string.Format("DataSeries - Unexpected GPP of {0}. Logger Col is {1} so we " +
                                                       "expect GPP {2}", measuringSetCol.GPP_ENUM, LoggerColId, xGpp));
                    }
                    break;
            }
        }

        #endregion



        #region Public Properties

        public IChannel Channel { get; private set; }

        public ELogValType Type { get; private set; }

        public ESeriesNameExtension NameExtension { get; private set; }

        public IUnit Unit { get; private set; }

        public short Id
        {
            get { return (short)m_Col.Idx; }
        }

        public ELoggerCol LoggerColId
        {
            get { return (ELoggerCol)m_Col.ColID; }
        }

        #endregion



        #region Non-Public Methods

        private ESeriesNameExtension GetNameExtension()
        {
            // Only these four logger columns can get an extension, and only on a physical channel.
            if (LoggerColId != ELoggerCol.ReynoldsNumber &&
                LoggerColId != ELoggerCol.TemperatureEvaluation &&
                LoggerColId != ELoggerCol.RunningHoursThermal &&
                LoggerColId != ELoggerCol.TransducerDynamics)
            {
                return ESeriesNameExtension.None;
            }


            if (Channel.ChannelType != EChannelType.Physical)
            {
                return ESeriesNameExtension.None;
            }

            IPhysicalChannel pChannel = (IPhysicalChannel)Channel;


            // Reynolds number and temperature evaluation follow the transducer side: at supply
            // gives TempPressureSupply, otherwise TempPressureReturn.
            if (LoggerColId == ELoggerCol.ReynoldsNumber ||
                LoggerColId == ELoggerCol.TemperatureEvaluation)
            {
                if (!pChannel.Btu.IsTransducerAtSupply.Value)
                {
                    return ESeriesNameExtension.TempPressureReturn;
                }

                return ESeriesNameExtension.TempPressureSupply;
            }


            // Running hours thermal and transducer dynamics map the other way: a transducer at
            // supply gives TempPressureReturn.
            if (pChannel.Btu.IsTransducerAtSupply.Value)
            {
                return ESeriesNameExtension.TempPressureReturn;
            }

            return ESeriesNameExtension.TempPressureSupply;
        }

        #endregion

    }
}
