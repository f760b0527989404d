using System;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.RS232
{
	public class RS232Statistics : LordeNo.Contracts.DataProvider.IMonitoringStatistics
	{
		private static readonly Source s_Log = new Source("DataProvider.RS232.RS232Statistics");

		/// <summary>
		/// Raised whenever one of the counters changes
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Adds some count of read data points to the total counter
		/// </summary>
		/// <param name="addThis">Total count of read values</param>
		public void AddReadDataPoints(uint addThis)
		{
			// The counters are unsigned and unchecked by default, so adding past uint.MaxValue
			// wraps to a small value instead of throwing; an addThis of zero still raises Changed.
			ReadDataPoints += addThis;
			FireChanged();
		}

		/// <summary>
		/// Adds some count of read errors to the total counter
		/// </summary>
		/// <param name="addThis">Total count of read errors</param>
		public void AddReadErrors(uint addThis)
		{
			ReadErrors += addThis;
			FireChanged();
		}

		/// <summary>
		/// Adds some count of retriggers of time scan
		/// </summary>
		/// <param name="addThis">Total count of time scan retriggers</param>
		public void AddRetriggers(uint addThis)
		{
			Retriggers += addThis;
			FireChanged();
		}

		/// <summary>
		/// Count of read data points
		/// </summary>
		public uint ReadDataPoints { get; private set; }

		/// <summary>
		/// This statistic is not supported by this device
		/// </summary>
		public uint FakedDataPoints { get; private set; }


		/// <summary>
		/// This statistic is not supported
		/// </summary>
		public bool IsFakedDataPointsSupported
		{
			// Consumers should check this before reading FakedDataPoints, which is never set here
			// and stays zero.
			get { return false; }
		}


		/// <summary>
		/// Count of read errors
		/// </summary>
		public uint ReadErrors { get; private set; }


		/// <summary>
		/// This statistic is not supported by this device
		/// </summary>
		public uint LastScanElapsed { get; private set; }


		/// <summary>
		/// This statistic is not supported
		/// </summary>
		public bool IsLastScanElapsedSupported
		{
			// LastScanElapsed is never set here, so it always reads zero.
			get { return false; }
		}

		/// <summary>
		/// Count of time scan retriggers
		/// </summary>
		public uint Retriggers { get; private set; }


		private void FireChanged()
		{
			// Copying the delegate first means a handler removed on another thread between the
			// null check and the call cannot cause a null reference; handlers see the snapshot
			// taken here.
			var localCopy = Changed;

			if (localCopy != null)
				localCopy(this, EventArgs.Empty);
		}
	}
}
