/*
 * Playback control returned by IDataProvider, with start, pause, stop and speed; state changes are
 * reported through an event.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public interface ISimulationControl
    {
        void Start();
        void Pause();
        void Stop();
        void SetSpeed(double playBackSpeed);

        ESimulationState SimulationState { get; }

        event EventHandler<SimulationStateEventArgs> SimulationStateChanged;
    }
}
