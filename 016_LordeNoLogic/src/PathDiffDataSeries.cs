/*
 * Computes a path-difference result per data point from a list of source series in the same point,
 * using a mean, absolute or relative measure chosen by the definition's type. With exactly two
 * sources, the absolute and relative forms are a plain difference and the difference relative to
 * the pair's mean. With any other count, they become the population standard deviation of the
 * sources and that deviation as a percentage of their mean. Any invalid source state makes the
 * result invalid with a NaN value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    internal class PathDiffDataSeries : DerivedDataSeriesBase
    {
        private readonly List<Int32> m_SourceSeriesIDs;
        private readonly Boolean m_TwoSourceSeries;
        private readonly Definitions.EPathDifferenceType m_PathDiffType;

        public PathDiffDataSeries(ILogicDataSet dataSet, Int32 id, LordeNo.Contracts.DataSource.IChannel channel, Definitions.SPathDifferenceDefinition pathDiffDef, List<Int32> sourceSeriesIDs)
            : base(dataSet)
        {
            Id = id;
            Channel = channel;
            LoggerColId = pathDiffDef.PathDiffLoggerCol;
            GPP = Definitions.ColConversions.GetGPPIdFromRID(Definitions.ColConversions.GetRIDFromLoggerCol(LoggerColId));
            NameExtension = LordeNo.Contracts.Common.ESeriesNameExtension.None;
            m_PathDiffType = pathDiffDef.Type;
            m_SourceSeriesIDs = sourceSeriesIDs;
            // Fixed at construction, so the choice between the two-source and the N-source
            // formulas never changes for this series.
            m_TwoSourceSeries = m_SourceSeriesIDs.Count == 2;
        }

        public override void Calculate(LordeNo.Contracts.DataSource.IDataPoint point)
        {
            if (m_TwoSourceSeries)
                Calculate2(point);
            else
                CalculateN(point);
        }

        private void Calculate2(LordeNo.Contracts.DataSource.IDataPoint point)
        {
            var state1 = point.States[m_SourceSeriesIDs[0]];
            var state2 = point.States[m_SourceSeriesIDs[1]];
            if (state1 != LordeNo.Contracts.DataSource.ELogValueState.Valid ||
                state2 != LordeNo.Contracts.DataSource.ELogValueState.Valid)
            {
                // The first source's invalid state takes precedence; the second's is used only
                // when the first is valid.
                if (state1 != LordeNo.Contracts.DataSource.ELogValueState.Valid)
                    point.States[Id] = state1;
                else
                    point.States[Id] = state2;
                point.Values[Id] = Double.NaN;
                return;
            }
            point.States[Id] = state1;
            var value1 = point.Values[m_SourceSeriesIDs[0]];
            var value2 = point.Values[m_SourceSeriesIDs[1]];
            switch (m_PathDiffType)
            {
                case Definitions.EPathDifferenceType.Mean:
                    point.Values[Id] = (value1 + value2) / 2.0;
                    break;

                case Definitions.EPathDifferenceType.Absolute:
                    point.Values[Id] = value1 - value2;
                    break;

                case Definitions.EPathDifferenceType.Relative:
                    // A factor of 200 relates the difference to the mean of the two values in
                    // percent. For example, 11 and 9 give 2 / 20 * 200 = 20, and a sum of exactly
                    // 0 yields 0 instead of a division.
                    if (value1 + value2 == 0.0 )
                        point.Values[Id] = 0.0;
                    else
                        point.Values[Id] = (value1 - value2) / (value1 + value2) * 200.0;
                    break;

                default:
                    // An unrecognised type yields NaN while the state already written stays valid.
                    point.Values[Id] = Double.NaN;
                    break;
            }
        }

        private void CalculateN(LordeNo.Contracts.DataSource.IDataPoint point)
        {
            LordeNo.Contracts.DataSource.ELogValueState state;
            foreach (var id in m_SourceSeriesIDs)
            {
                // The first invalid source in list order decides the state copied to this series.
                state = point.States[id];
                if (state != LordeNo.Contracts.DataSource.ELogValueState.Valid)
                {
                    point.States[Id] = state;
                    point.Values[Id] = Double.NaN;
                    return;
                }
            }
            point.States[Id] = LordeNo.Contracts.DataSource.ELogValueState.Valid;
            point.Values[Id] = 0.0;
            // Deferred query; it reads the source slots of the point whenever it is enumerated.
            var values = m_SourceSeriesIDs.Select(id => point.Values[id]);

            if (m_PathDiffType == Definitions.EPathDifferenceType.Mean)
            {
                point.Values[Id] = values.Average();
                return;
            }

            if (m_PathDiffType == Definitions.EPathDifferenceType.Absolute
            || m_PathDiffType == Definitions.EPathDifferenceType.Relative)
            {
                // Enumerated into an array so that the mean and the squared deviations are taken
                // over the same values.
                var valueArray = values as double[] ?? values.ToArray();
                double Xm = valueArray.Average();
                double S = 0.0;
                foreach (var v in valueArray)
                {
                    var diff = v - Xm;
                    var square = diff * diff;
                    S = S + square;
                }
                // Dividing by the count gives the population variance. For 1, 2 and 3, the mean is
                // 2, S is 2, S2 is 2/3 and S3 is about 0.816, so the relative result is 0.816 / 2
                // * 100, about 40.8.
                double S2 = S / m_SourceSeriesIDs.Count;
                var S3 = System.Math.Sqrt(S2);
                if (m_PathDiffType == Definitions.EPathDifferenceType.Absolute)
                {
                    point.Values[Id] = S3;
                }
                else
                {
                    point.Values[Id] = S3 / Xm * 100.0;
                }
                return;
            }
            point.Values[Id] = Double.NaN;
        }
    }
}
