using LordeNo.Contracts.DataProvider;
using GardeVik.Tools.TraceLog;
using System;

namespace LordeNo.DataProvider.Modbus
{
   /// <summary>
   /// Counters for one monitoring session, updated from the connection's worker thread. Changed is
   /// raised on that same thread, so subscribers must marshal to the UI thread themselves.
   /// </summary>
   public class ModbusStatistics : IMonitoringStatistics
   {
      #region member variables
      private static readonly Source s_Log = new Source("DataProvider.Modbus.ModbusStatistics");
      #endregion member variables

      #region implementation of IMonitoringStatistics

      /// <summary>
      /// implementation of <see cref="IMonitoringStatistics.Reset"/>
      /// </summary>
      public void Reset()
      {
         ReadDataPoints = 0;
         FakedDataPoints = 0;
         ReadErrors = 0;
         LastScanElapsed = 0;
         Retriggers = 0;

         // Reset raises Changed once after clearing all counters, not once per counter.
         FireChanged();
      }

      #region Update from our thread

      /// <summary>
      /// Add one data point
      /// </summary>
      public void AddReadDataPoints(uint addThis)
      {
         // The counters are uint and are not synchronised. An overflow wraps to zero, since the
         // code is unchecked by default.
         ReadDataPoints += addThis;

         FireChanged();
      }

      /// <summary>
      /// Add one faked data point
      /// </summary>
      public void AddFakedDataPoints(uint addThis)
      {
         FakedDataPoints += addThis;

         FireChanged();
      }

      /// <summary>
      /// Add one read error
      /// </summary>
      public void AddReadErrors(uint addThis)
      {
         ReadErrors += addThis;

         FireChanged();
      }

      /// <summary>
      /// Add one retrigger
      /// </summary>
      public void AddRetriggers(uint addThis)
      {
         Retriggers += addThis;

         FireChanged();
      }

      /// <summary>
      /// Set the time gone since last scan
      /// </summary>
      public void SetLastScanElapsed(uint elapsed)
      {
         // Does not raise Changed, so subscribers only see the new value with the next counter
         // change.
         LastScanElapsed = elapsed;
      }

      #endregion Update from our thread

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.ReadDataPoints"/>
      /// </summary>
      public uint ReadDataPoints { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.FakedDataPoints"/>
      /// </summary>
      public uint FakedDataPoints { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.IsFakedDataPointsSupported"/>
      /// </summary>
      public bool IsFakedDataPointsSupported
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.ReadErrors"/>
      /// </summary>
      public uint ReadErrors { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.LastScanElapsed"/>
      /// </summary>
      public uint LastScanElapsed { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.IsLastScanElapsedSupported"/>
      /// </summary>
      public bool IsLastScanElapsedSupported
      {
         get
         {
            return true;
         }
      }


      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.Retriggers"/>
      /// </summary>
      public uint Retriggers { get; private set; }

      /// <summary>
      /// Member variable holder for <see cref="IMonitoringStatistics.Changed"/>
      /// </summary>
      public event EventHandler Changed;

      private void FireChanged()
      {
         // Copies the delegate to a local so that an unsubscribe between the null check and the
         // invocation cannot cause a null call.
         EventHandler subscribers = Changed;
         if (null != subscribers)
         {
            subscribers(this, EventArgs.Empty);
         }
      }

      #endregion implementation of IMonitoringStatistics
   }
}
