/*
 * Exposes simulation playback to the logic layer by forwarding start, pause, stop, speed and state
 * queries to the wrapped simulation control. It keeps no playback state of its own, so everything
 * read here reflects the wrapped object at the time of the call.
 */
using System;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    internal class SimulationControl : ILogicSimulationControl
    {
        private readonly ISimulationControl m_Simulation;
        private readonly ILogicDeviceData m_DeviceData;

        public SimulationControl(ISimulationControl simulation, ILogicDeviceData deviceData)
        {
            m_Simulation = simulation;
            m_DeviceData = deviceData;
        }

        public void Start()
        {
            m_Simulation.Start();
        }

        public void Pause()
        {
            m_Simulation.Pause();
        }

        public void Stop()
        {
            m_Simulation.Stop();
        }

        public void SetSpeed(double playBackSpeed)
        {
            m_Simulation.SetSpeed(playBackSpeed);
        }

        public ESimulationState SimulationState
        {
            get { return m_Simulation.SimulationState; }
        }

        public event EventHandler<SimulationStateEventArgs> SimulationStateChanged
        {
            // Handlers are attached directly to the wrapped simulation's event, so adding and
            // removing through this wrapper act on that event's handler list.
            add { m_Simulation.SimulationStateChanged += value; }
            remove { m_Simulation.SimulationStateChanged -= value; }
        }
    }
}
