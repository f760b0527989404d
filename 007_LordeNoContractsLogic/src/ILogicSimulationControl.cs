/*
 * Controls a simulation run with start, pause, stop and speed calls, exposing its state and a
 * change event.
 */
using System;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSimulationControl
	{
		void Start();
		void Pause();
		void Stop();
		void SetSpeed(double playBackSpeed);

		ESimulationState SimulationState { get; }

		event EventHandler<SimulationStateEventArgs> SimulationStateChanged;
	}
}
