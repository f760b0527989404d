/*
 * Represents a whole device setup: its device, global setups, user substances, channels grouped by
 * kind in both full and Active sequences, process inputs and outputs, and calibration samples.
 * Beyond reading, it rebuilds the binary stream, updates a fluid binding with credentials,
 * computes a transducer position, and records connection type and times.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISetup
    {
        bool IsReadOnly { get; }

        /// <summary>
        /// Rebuilds the FLX stream based on the current properties in the Setup
        /// </summary>
        /// <returns>Binary array representing all FluxusProperties values in the Setup</returns>
        byte[] UpdateAndGetArmFlxData();

        IDeviceDescription Device { get; }

        IGlobalSetups GlobalSetups { get; }

        IUserSubstances UserSubstances { get; }

        IEnumerable<IChannel> ActiveChannels { get; }

        IEnumerable<IPhysicalChannel> ActivePhysicalChannels { get; }

        IEnumerable<ICalculationChannel> ActiveCalculationChannels { get; }

        IEnumerable<IUltrasonicChannel> ActiveUltrasonicChannels { get; }

        IEnumerable<IRefractometerChannel> ActiveRefractometerChannels { get; }

        IEnumerable<IChannel> Channels { get; }

        IEnumerable<IPhysicalChannel> PhysicalChannels { get; }

        IEnumerable<IUltrasonicChannel> UltrasonicChannels { get; }

        IEnumerable<IRefractometerChannel> RefractometerChannels { get; }

        IEnumerable<ICalculationChannel> CalculationChannels { get; }

        IEnumerable<IProcessInput> ProcessInputs { get; }

        IEnumerable<IProcessOutput> ProcessOutputs { get; }

        IEnumerable<IAnalyticCalibrationSampleContainer> AnalyticCalibrationSamples { get; }

        bool SupportsFluidBinding { get; }

        bool UpdateFluidBinding(IUserFluid fluid, string credentials);

        /// <summary>
        /// C# requires any implementation to assign the out parameter before returning, even when
        /// the result is false.
        /// </summary>
        bool CalculateOptimalTransducerSetup(IUltrasonicChannel usChannel, out IOptimalTransducerPosition optimalTransducerPosition);

        /// <summary>
        /// Connection type has separate transmission and reception variants; host and device time
        /// have only reception ones.
        /// </summary>
        void UpdateConnectionTypeOnTransmission(EDeviceConnectionType connectionType);

        void UpdateConnectionTypeOnReception(EDeviceConnectionType connectionType);

        void UpdateHostTimeOnReception(DateTime time);

        void UpdateDeviceTimeOnReception(DateTime time);
    }
}
