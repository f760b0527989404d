/*
 * Reports the logger fill state as a remaining-capacity percentage, optionally with the time left
 * until full. The constructor chosen decides whether the time value is valid.
 */
using System;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace LordeNo.DataProvider.ArmFluxus
{
    public class LoggerInfos : ILoggerInfos
    {
        public LoggerInfos(
            float usedCapacity)
        {
            // Without a time span, RemainingTimeToFull stays at its default and ContainsValidTimes
            // tells callers to ignore it.
            ContainsValidTimes = false;
            RemainingCapacityPercent = 100.0f - usedCapacity;
        }

        public LoggerInfos(
            TimeSpan remainingTime,
            float usedCapacity)
        {
            ContainsValidTimes = true;
            // usedCapacity is taken as a percentage, e.g. 37.5 used gives 62.5 remaining.
            RemainingCapacityPercent = (100.0f - usedCapacity);
            RemainingTimeToFull = remainingTime;
        }

        #region ILoggerInfos Members

        public double RemainingCapacityPercent
        {
            get;
            private set;
        }

        public TimeSpan RemainingTimeToFull
        {
            get;
            private set;
        }

        public bool ContainsValidTimes
        {
            get;
            private set;
        }

        #endregion
    }
}
