using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;



namespace LordeNo.DataProvider
{
	/// <summary>
	/// Simulates a data source by playing a data set as a data provider. 
	/// </summary>
	public class SimulationControl : ISimulationControl, IDisposable
	{
		/// <summary>
		/// Creates a new simulation control object. 
		/// </summary>
		/// <param name="dataSet">Data set used for simulation.</param>
		public SimulationControl(IDataSet dataSet)
			: this(dataSet, new System.TimeSpan(0, 0, 0, 0, 200))
		{
		}

		/// <summary>
		/// Creates a new simulation control object. 
		/// </summary>
		/// <param name="dataSet">Data set used for simulation.</param>
		/// <param name="minDeliverTimeSpan">Minimum simulation interval.</param>
		public SimulationControl(IDataSet dataSet, System.TimeSpan minDeliverTimeSpan)
		{
			// Configuration
			SetState(ESimulationState.Stopped);

			// Properties
			m_DataSet = dataSet;
			m_SimulationTime = System.DateTime.MinValue;
			m_DeliverTimeSpan = System.TimeSpan.MinValue;
			m_AdvanceTimeSpan = System.TimeSpan.MinValue;
			m_MinDeliverTimeSpan = minDeliverTimeSpan;
			m_PlaybackSpeed = 1.0;

			// Internals
			m_Timer = null;
		}

		/// <summary>
		/// Start the simulation.
		/// </summary>
		public void Start()
		{
			switch (SimulationState)
			{
				case ESimulationState.Running:
					break;

				case ESimulationState.Paused:
					s_Log.LogInformation("Start - Resume simulation.");
					SetState(ESimulationState.Running);
					break;

				case ESimulationState.Stopped:
					// The interval needs two points. With fewer, the state stays Stopped and no
					// timer is created.
					if (m_DataSet.Points.Count() < 2)
					{
						s_Log.LogInformation(string.Format("Start - Cannot simulate DataSet with only {0} points.", m_DataSet.Points.Count()));
						break;
					}

					// The copy is taken before the data set is cleared below. Points then return
					// to the data set as they are delivered, and Stop returns the undelivered
					// ones.
					m_PointsToDeliver = new List<IDataPoint>(m_DataSet.Points);
					m_SimulationTime = m_PointsToDeliver.First().DateTime;

					// Start Timer. 
					CalculateTimeSpans();
					// Fractions of a millisecond are dropped by the cast.
					long m_DeliverTimeSpanInMs = (long)m_DeliverTimeSpan.TotalMilliseconds;
					m_Timer = new System.Threading.Timer(this.TimerCallback, null, m_DeliverTimeSpanInMs, m_DeliverTimeSpanInMs);

					s_Log.LogInformation("Start - Start simulation.");
					SetState(ESimulationState.Running);

					// Remove samples in data set for simulation.
					m_DataSet.ClearPoints();
					break;
			}
		}

		/// <summary>
		/// Pause the simulation.
		/// </summary>
		public void Pause()
		{
			switch (SimulationState)
			{
				case ESimulationState.Running:
					// The timer keeps running while paused. Its callbacks return without
					// delivering, so resuming continues from the same simulation time.
					SetState(ESimulationState.Paused);
					s_Log.LogInformation("Pause - Pause simulation.");
					break;
			}
		}

		/// <summary>
		/// Stop the simulation.
		/// </summary>
		public void Stop()
		{
			switch (SimulationState)
			{
				case ESimulationState.Running:
				case ESimulationState.Paused:
					m_Timer.Dispose();
					m_Timer = null;

					// Return unused samples to the data set
					ReturnUndeliveredPoints();

					SetState(ESimulationState.Stopped);
					s_Log.LogInformation("Stop - Stop simulation.");
					break;
			}
		}

		/// <summary>
		/// Sets the playback speed. 
		/// </summary>
		/// <param name="playBackSpeed">Playback speed as a factor of real time.</param>
		public void SetSpeed(double playBackSpeed)
		{
			// When stopped, the speed is only stored and is applied by the next Start.
			m_PlaybackSpeed = playBackSpeed;

			if (SimulationState != ESimulationState.Running && SimulationState != ESimulationState.Paused)
			{
				return;
			}
			
			// Change Timer Interval.
			CalculateTimeSpans();
			long m_DeliverTimeSpanInMs = (long)m_DeliverTimeSpan.TotalMilliseconds;
			// The first tick after a speed change comes one full new interval later.
			m_Timer.Change(m_DeliverTimeSpanInMs, m_DeliverTimeSpanInMs);
		}

		/// <summary>
		/// Get the state of the simulation. 
		/// </summary>
		public ESimulationState SimulationState
		{
			get;
			private set;
		}

		/// <summary>
		/// Event for change of simulation state. 
		/// </summary>
		public event EventHandler<SimulationStateEventArgs> SimulationStateChanged;

		#region Helper Functions

		/// <summary>
		/// Sets the current simulation state.
		/// </summary>
		/// <param name="newState">New Simulation State</param>
		private void SetState(ESimulationState newState)
		{
			SimulationState = newState;

			// Raised synchronously on every call, even when the state does not change.
			if (this.SimulationStateChanged != null)
			{
				SimulationStateChanged(this, new SimulationStateEventArgs(SimulationState));
			}
		}

		/// <summary>
		/// Calculates the deliver and adjust time span for simulation. 
		/// </summary>
		private void CalculateTimeSpans()
		{
			if (m_PointsToDeliver.Count < 2)
			{
				// Nothing to do. 
				return;
			}

			// Only the gap between the first two remaining points sets the interval, so later
			// points are assumed to be spaced the same way.
			TimeSpan timeBetweenPoints = m_PointsToDeliver[1].DateTime - m_PointsToDeliver[0].DateTime;

			// Calculate deliver time span. 
			m_DeliverTimeSpan = timeBetweenPoints.Divide(m_PlaybackSpeed);

			// Set simulation advance time span. 
			m_AdvanceTimeSpan = timeBetweenPoints;

			// Check minimum deliver time span. 
			if (System.TimeSpan.Compare(m_DeliverTimeSpan, m_MinDeliverTimeSpan) < 0)
			{
				// Interval is too short. So use minimum and adjust simulation time span. 
				double factor = m_MinDeliverTimeSpan.TotalMilliseconds / m_DeliverTimeSpan.TotalMilliseconds;
				// Stretches each simulated step so playback still runs at the chosen speed.
				// Example: points 100 ms apart at speed 2 give a 50 ms interval; with a 200 ms
				// minimum the factor is 4, so the timer fires every 200 ms and simulation time
				// advances 400 ms.
				m_AdvanceTimeSpan = m_AdvanceTimeSpan.Multiply(factor);
				m_DeliverTimeSpan = m_MinDeliverTimeSpan;
			} 
		}

		/// <summary>
		/// Timer Callback Function. 
		/// </summary>
		/// <param name="state">not used</param>
		private void TimerCallback(object state)
		{
			// Threading.Timer can start a new callback on another pool thread before the previous
			// one returns; such an overlapping tick is skipped rather than queued.
			lock (m_Lock)
			{
				if (m_InsideTimerCallback == true)
				{
					return;
				}
				m_InsideTimerCallback = true;
			}

			try
			{
				// Ticks that arrive after a pause or while stopping deliver nothing.
				if (SimulationState != ESimulationState.Running || m_PointsToDeliver.Count == 0)
				{
					return;
				}

				List<IDataPoint> points = new List<IDataPoint>();

				// The first pending point is always delivered. Further points follow while their
				// time is at or before the simulation time, which relies on the points being in
				// time order.
				do
				{
					points.Add(m_PointsToDeliver[0]);
					m_PointsToDeliver.RemoveAt(0);

					if (m_PointsToDeliver.Count == 0)
					{
						// Data Set complete. Update Items before Stop. 
						m_DataSet.AddPoints(points);
						// The last points are handed to the data set before Stop, so Stop finds an
						// empty list and returns nothing twice.
						Stop();
						return; // No more points to deliver, do nothing. 
					}

				} while (m_PointsToDeliver[0].DateTime <= m_SimulationTime);

				m_DataSet.AddPoints(points);

				// Advance Simulation Time. 
				m_SimulationTime = m_SimulationTime.Add(m_AdvanceTimeSpan);
			}
			finally
			{
				lock (m_Lock)
				{
					m_InsideTimerCallback = false;
				}
				// A Stop during this tick left the undelivered points for the tick to return.
				if (m_Timer == null)
				{
					ReturnUndeliveredPoints();
				}
			}
		}

		/// <summary>
		/// Returns the undelivered points to the data set, unless a tick is delivering; that tick
		/// returns them when it ends. The data set is called outside the lock, as its handlers may
		/// wait for the UI thread.
		/// </summary>
		private void ReturnUndeliveredPoints()
		{
			List<IDataPoint> points;
			lock (m_Lock)
			{
				if (m_InsideTimerCallback || m_PointsToDeliver.Count == 0)
				{
					return;
				}
				points = new List<IDataPoint>(m_PointsToDeliver);
				m_PointsToDeliver.Clear();
			}
			m_DataSet.AddPoints(points);
		}

		#endregion

		#region DataSet IDispose Implementation

		/// <summary>
		/// Protected implementation of Dispose pattern. 
		/// </summary>
		/// <param name="disposing">true: safe to free managed resources</param>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free managed objects.
				if (m_Timer != null)
				{
					m_Timer.Dispose();
					m_Timer = null;
				}
			}
		}
		
		/// <summary>
		/// Calls the Dispose method. 
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Member

		/// <summary>
		/// Trace log variable
		/// </summary>
		private static readonly GardeVik.Tools.TraceLog.Source s_Log = new GardeVik.Tools.TraceLog.Source("DataProvider.SimulationControl");

		/// <summary>
		/// Data set used for simulation.
		/// </summary>
		private IDataSet m_DataSet;

		/// <summary>
		/// Simulation Time.
		/// </summary>
		private System.DateTime m_SimulationTime;

		/// <summary>
		/// List of points, which has to be delivered. 
		/// </summary>
		private List<IDataPoint> m_PointsToDeliver;

		/// <summary>
		/// Timespan between delivery of two datasets. 
		/// </summary>
		private System.TimeSpan m_DeliverTimeSpan;

		/// <summary>
		/// Time to advance the simulator time after delivery
		/// </summary>
		private System.TimeSpan m_AdvanceTimeSpan;

		/// <summary>
		/// Minimum delivery interval.
		/// </summary>
		private System.TimeSpan m_MinDeliverTimeSpan;

		/// <summary>
		/// Playback speed as a fraction of real time. 
		/// </summary>
		private double m_PlaybackSpeed;

		/// <summary>
		/// Timer for simulation. 
		/// </summary>
		private System.Threading.Timer m_Timer;

		/// <summary>
		/// true if called from within the TimerEvent
		/// </summary>
		private bool m_InsideTimerCallback;

		/// <summary>
		/// Guards the points to deliver between Stop and the timer callback.
		/// </summary>
		private readonly object m_Lock = new object();

		#endregion
	}

}
