namespace LordeNo.DataProvider.ArmFluxus
{
	using Contracts;

	/// <summary> Definition of a class to estimate the transfer speed. </summary>
	/// <remarks>
	/// Transfer speed is an emprical value. The very first estimate is using a predefined speed.
	/// The class dynamically updates the estimate for each transfer.
	/// </remarks>
	class TransferSpeedEstimator
	{
		const int FullWeight = 1000;
		const int MeasureWeight = 10;


		public TransferSpeedEstimator(int estimatedSpeed)
		{
			m_Speed = estimatedSpeed;
		}

		public int TransferSpeed { get { return m_Speed; } }

		/// <summary> Estimate the time (in ms) which will be required transfer a data block of the given size. </summary>
		public int EstimateTransferTime(uint size)
		{
			// Milliseconds = size*1000/speed, rounded to nearest by adding half the divisor.
			// Example: 4096 bytes at 2048 B/s gives 2000 ms. A zero speed throws
			// DivideByZeroException.
			var time = (int)(((long)(size * 1000ul) + m_Speed / 2) / m_Speed);
			return time;
		}

		/// <summary> Report progress for the specified state. </summary>
		/// <returns> An estimated remaining time for the whole transfer in ms. </returns>
		public int ReportProgress(ITransferState state, long elapsedMilliseconds)
		{
			// A different state starts a new transfer; counters reset and the speed learned so far
			// carries over.
			if (state != m_State)
			{
				m_State = state;
				m_LastTransferred = 0;
				m_LastTime = elapsedMilliseconds;
				return EstimateTransferTime(m_State.TransferLength); // Initial: The whole length of the transfer.
			}
			UpdateSpeed(elapsedMilliseconds);
			return EstimateTransferTime(m_State.TransferLength - m_State.Transferred);
		}

		/// <summary> Report that progress for the specified state is complete. </summary>
		public void ReportCompletion(ITransferState state, long elapsedMilliseconds)
		{
			// Completion for a state not being tracked is ignored.
			if (state != m_State)
				return;

			UpdateSpeed(elapsedMilliseconds);
			m_State = null;
		}

		void UpdateSpeed(long elapsedMilliseconds)
		{
			var interval = (int)(elapsedMilliseconds - m_LastTime);
			// Two reports at the same time would divide by zero.
			if (interval == 0)
				return; // No weight, no speed.

			// Speed (bytes per second)
			var actualSpeed = (((long)m_State.Transferred - m_LastTransferred) * 1000 + interval / 2) / interval;

			// Update variables for the next iteration.
			m_LastTime = elapsedMilliseconds;
			m_LastTransferred = (int)m_State.Transferred;

			// Calculate a weighted mean.
			var prev = (long)m_Speed;
			// Exponential moving average: each measurement counts 10/1000 (1%), so one outlier
			// barely moves the estimate. Example: prev 50000, measured 150000 gives (50000*990 +
			// 150000*10)/1000 = 51000.
			m_Speed = (int)((prev * (FullWeight - MeasureWeight) + actualSpeed * MeasureWeight) / FullWeight);
		}


		ITransferState m_State;
		long m_LastTime;
		int m_LastTransferred;
		int m_Speed; // Estimated transfer speed in bytes per second.
	}
}
