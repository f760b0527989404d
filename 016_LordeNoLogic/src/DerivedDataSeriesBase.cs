/*
 * Base for series whose values are computed from other series of the same data point rather than
 * read from a data source. Subclasses fill Id, Channel, logger column, GPP and name extension in
 * their constructors and implement Calculate, which writes the result into the point at Id.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using ELogValueState = LordeNo.Contracts.DataSource.ELogValueState;

namespace LordeNo.Logic
{
    internal abstract class DerivedDataSeriesBase : ILogicDataSeries
    {
        private readonly ILogicDataSet m_DataSet;

        /// <summary>
        /// Called per data point; implementations read the source slots and write both the state
        /// and the value at this series' Id.
        /// </summary>
        public abstract void Calculate(IDataPoint point);

        public DerivedDataSeriesBase(ILogicDataSet dataSet)
        {
            m_DataSet = dataSet;
        }

        public int Id { get; protected set; }
        public IChannel Channel { get; protected set; }
        public ELoggerCol LoggerColId { get; protected set; }
        public GPP GPP { get; protected set; }
        /// <summary>
        /// Looked up from the data set on every read, using the GPP and channel ID the subclass
        /// set, so Channel must be assigned before this is read.
        /// </summary>
        public IUnit Unit { get { return m_DataSet.GetLordeNoUnit(GPP, Channel.ChannelID); } }
        public bool IsDifferenceSeries { get; protected set; }
        public ESeriesNameExtension NameExtension { get; protected set; }

        public string Description
        {
            get
            {
                string rid = ColConversions.GetRIDFromLoggerCol(LoggerColId);
                return Localizator.GetDescriptionFromRID(rid, NameExtension);
            }
        }

        public string LongDescription
        {
            get
            {
                string rid = ColConversions.GetRIDFromLoggerCol(LoggerColId);
                return Localizator.GetLongDescriptionFromRID(rid, NameExtension);
            }
        }
    }
}
