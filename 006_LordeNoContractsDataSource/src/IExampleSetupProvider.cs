namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides example setups.
    /// </summary>
    public interface IExampleSetupProvider
    {
        /// <summary>
        /// Gets all example setups.
        /// </summary>
        IEnumerable<ISetupInformation> ExampleSetups { get; }

        /// <summary>
        /// Sets the currently active setup of the device from a <see cref="ISetupInformation"/>.
        /// </summary>
        /// <param name="deviceData">The device data to set the example setup.</param>
        /// <param name="exampleSetup">An example setup provided by this instance.</param>
        void SetCurrentSetupFromInfo(IDeviceData deviceData, ISetupInformation exampleSetup);
    }
}
