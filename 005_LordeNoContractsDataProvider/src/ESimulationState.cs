/*
 * States that a playback simulation reports through ISimulationControl and its state-changed
 * event.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.DataProvider
{
    public enum ESimulationState
    {
        Running,
        Paused,
        Stopped
    }
}
