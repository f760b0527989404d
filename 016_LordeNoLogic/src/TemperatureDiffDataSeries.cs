/*
 * Derives a temperature difference per data point from a supply series and a return series in the
 * same point, and marks itself as a difference series. When both sources are valid, the result is
 * return minus supply. Otherwise, it takes the first invalid state, checking supply first, and
 * stores NaN as the value.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using Definitions = LordeNo.Definitions;

namespace LordeNo.Logic
{
    internal class TemperatureDiffDataSeries : DerivedDataSeriesBase
    {
        /// <summary>
        /// Exposed as a constant, so the column this series logs is known without an instance.
        /// </summary>
        public const ELoggerCol LoggerCol = ELoggerCol.TemperatureDiff;
        private readonly int m_TemperatureSupplySourceSeriesId;
        private readonly int m_TemperatureReturnSourceSeriesId;

        public TemperatureDiffDataSeries(ILogicDataSet dataSet, int id, IChannel channel,
                                         int supplySourceSeriesId, int returnSourceSeriesId)
            : base(dataSet)
        {
            Id = id;
            Channel = channel;
            LoggerColId = LoggerCol;
            GPP = Definitions.ColConversions.GetGPPIdFromRID(Definitions.ColConversions.GetRIDFromLoggerCol(LoggerColId));
            NameExtension = ESeriesNameExtension.None;
            m_TemperatureSupplySourceSeriesId = supplySourceSeriesId;
            m_TemperatureReturnSourceSeriesId = returnSourceSeriesId;
            IsDifferenceSeries = true;
        }

        public override void Calculate(IDataPoint point)
        {
            ELogValueState stateSupply = point.States[m_TemperatureSupplySourceSeriesId];
            ELogValueState stateReturn = point.States[m_TemperatureReturnSourceSeriesId];
            if (stateSupply != ELogValueState.Valid || stateReturn != ELogValueState.Valid)
            {
                if (stateSupply != ELogValueState.Valid)
                    point.States[Id] = stateSupply;
                else
                    point.States[Id] = stateReturn;
                point.Values[Id] = Double.NaN;
            }
            else
            {
                // Both sources are valid at this point, so taking the supply state records Valid.
                point.States[Id] = stateSupply;
                double temperatureSupply = point.Values[m_TemperatureSupplySourceSeriesId];
                double temperatureReturn = point.Values[m_TemperatureReturnSourceSeriesId];
                // For example, supply 70 and return 50 give -20, so the result is negative
                // whenever the return is colder than the supply.
                point.Values[Id] = temperatureReturn - temperatureSupply;
            }
        }
    }
}
