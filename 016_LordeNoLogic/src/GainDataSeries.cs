/*
 * Derives a gain value per data point from an amplitude series in the same point, scaling the
 * overall maximum gain by how far the source value falls below 100.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    internal class GainDataSeries : DerivedDataSeriesBase
    {
        private readonly int m_SourceAmplitudeSeriesId;
        private readonly double m_OverAllMaxGainDB;

        public GainDataSeries(ILogicDataSet dataSet, int id, IChannel channel, int sourceAmplitudeSeriesId, double overAllMaxGainDB )
            : base(dataSet)
        {
            Id = id;
            Channel = channel;
            LoggerColId = ELoggerCol.Gain;
            GPP = Definitions.ColConversions.GetGPPIdFromRID(Definitions.ColConversions.GetRIDFromLoggerCol(LoggerColId));
            NameExtension = ESeriesNameExtension.None;
            m_SourceAmplitudeSeriesId = sourceAmplitudeSeriesId;
            m_OverAllMaxGainDB = overAllMaxGainDB;
        }

        public override void Calculate(IDataPoint point)
        {
            LordeNo.Contracts.DataSource.ELogValueState state = point.States[m_SourceAmplitudeSeriesId];
            // Copies the source state, so an invalid amplitude yields an invalid gain whose value
            // is NaN.
            point.States[Id] = state;
            if (state != ELogValueState.Valid)
            {
                point.Values[Id] = Double.NaN;
                return;
            }
            double mu = point.Values[m_SourceAmplitudeSeriesId];
            // For example, an overall maximum of 60 and a source value of 25 give 60 * (1 - 0.25)
            // = 45, and a source value of 100 gives 0.
            point.Values[Id] = m_OverAllMaxGainDB * (1.0 - (mu / 100.0));
        }
    }
}
