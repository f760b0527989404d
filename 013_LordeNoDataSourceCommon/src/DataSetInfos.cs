/*
 * Exposes one MeasuringSet record as IDataSetInfos and reads and writes its fields in place. Start
 * and end times are kept in the record as OLE Automation date doubles and converted on every
 * access. MonitoringRate works out the average spacing between points from those times and the
 * point count.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DataSetInfos : ModelBase, IDataSetInfos
    {
        private MeasuringSet m_MeasuringSet;

        public DataSetInfos(MeasuringSet measuringSet, DataChangedHandler dataChangedHandler) :
            base(dataChangedHandler)
        {
            m_MeasuringSet = measuringSet;
            HasFastFoodPoints = false;
            // Copied once from the record, and the setter is private, so a later change to the
            // record's flag does not show up here.
            HasBeenMonitored = measuringSet.hasBeenMonitored;
        }

        public uint PointCount
        {
            get { return m_MeasuringSet.PointsCount; }
            // Assigned directly, as are the two times and IsPointsBinary; only Comment and
            // RetriggerCount writes go through SetValue.
            set { m_MeasuringSet.PointsCount = value; }
        }

        public DateTime StartTime
        {
            get { return DateTime.FromOADate(m_MeasuringSet.StartDT); }
            set { m_MeasuringSet.StartDT = value.ToOADate(); }
        }

        public DateTime EndTime
        {
            get { return DateTime.FromOADate(m_MeasuringSet.EndeDT); }
            set { m_MeasuringSet.EndeDT = value.ToOADate(); }
        }

        public string Comment
        {
            get { return m_MeasuringSet.Comment; }
            set { SetValue(ref m_MeasuringSet.Comment, value); }
        }

        public bool IsPointsBinary
        {
            get { return m_MeasuringSet.isPointsAsBinary; }
            set { m_MeasuringSet.isPointsAsBinary = value; }
        }

        public uint RetriggerCount {
            get { return m_MeasuringSet.RegtriggerCount; }
            set { SetValue(ref m_MeasuringSet.RegtriggerCount, value); }
        }

        public bool HasFastFoodPoints { get; set; }
        public bool HasBeenMonitored { get; private set; }

        public TimeSpan MonitoringRate
        {
            get {
                // With zero or one point there is no interval. This guard also stops PointCount -
                // 1 from wrapping around as a uint when the count is 0.
                if (PointCount <= 1)
                {
                    return TimeSpan.Zero;
                }
                // Example: 10 s between start and end with 11 points gives 10000 / 10 = 1000 ms.
                return TimeSpan.FromMilliseconds((EndTime - StartTime).TotalMilliseconds / (PointCount - 1));
            }
        }
    }
}
