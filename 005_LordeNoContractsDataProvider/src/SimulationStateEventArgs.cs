/*
 * Payload for ISimulationControl.SimulationStateChanged, carrying the new simulation state, which
 * is fixed at construction.
 */
using System;

namespace LordeNo.Contracts.DataProvider
{
    public class SimulationStateEventArgs : EventArgs
    {
        public SimulationStateEventArgs(ESimulationState simulationState)
        {
            SimulationState = simulationState;
        }

        public ESimulationState SimulationState { get; private set; }
    }
}
