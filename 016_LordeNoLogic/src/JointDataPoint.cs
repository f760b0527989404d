/*
 * Wraps a data point from the data provider and extends its States and Values with extra slots for
 * derived series, so those series can write results at Ids following the provider's own entries.
 * The time, trigger flag and channel are read through from the wrapped point.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using ELogValueState = LordeNo.Contracts.DataSource.ELogValueState;

namespace LordeNo.Logic
{
    internal class JointDataPoint : IDataPoint
    {
        private readonly IDataPoint m_DataProviderPoint;

        public JointDataPoint(IDataPoint dataProviderPoint, int additionalSeriesCount)
        {
            m_DataProviderPoint = dataProviderPoint;
            var states = new ELogValueState[additionalSeriesCount];
            var values = new Double[additionalSeriesCount];
            // With n provider entries, slot n+i of the combined lists is element i of these
            // fixed-length arrays, so writes there leave the provider's lists untouched.
            States = new CombinedList<ELogValueState>(m_DataProviderPoint.States, states);
            Values = new CombinedList<Double>(m_DataProviderPoint.Values, values);
        }

        public DateTime DateTime { get { return m_DataProviderPoint.DateTime; } }
        public bool IsTrigger { get { return m_DataProviderPoint.IsTrigger; } }
        public IChannel FastFoodChannel { get { return m_DataProviderPoint.FastFoodChannel; } }

        public IList<ELogValueState> States { get; private set; }
        public IList<Double> Values { get; private set; }
    }
}
