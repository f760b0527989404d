namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represent the MEASUREING-contract object.
    /// </summary>
    public interface IMeasuring
    {
        /// <summary>
        /// Gets the multi point calibration.
        /// </summary>
        IFluxusProperty<EUsage> MultiPointCalibration { get; }

        /// <summary>
        /// Gets the steam phase usage.
        /// </summary>
        IFluxusProperty<EUsage> ConsiderSteamPhase { get; }

        /// <summary>
        /// Gets the smart damping usage.
        /// </summary>
        IFluxusProperty<EUsage> SmartDamping { get; }

        /// <summary>
        /// Gets the alpha correction usage.
        /// </summary>
        IFluxusProperty<EUsage> AlphaCorrection { get; }

        /// <summary>
        /// Gets the wedge temp usage.
        /// </summary>
        IFluxusProperty<EUsage> UseWedgeTemp { get; }

        /// <summary>
        /// Gets the hardware check usage.
        /// </summary>
        IFluxusProperty<EUsage> HardwareCheck { get; }

        /// <summary>
        /// Gets the small pipe per lambda usage.
        /// </summary>
        IFluxusProperty<EUsage> SmallPipePerLambda { get; }

        /// <summary>
        /// Gets the kvr correction usage.
        /// </summary>
        IFluxusProperty<EUsage> KVRCorrection { get; }

        /// <summary>
        /// Gets the lamb wave advance usage.
        /// </summary>
        IFluxusProperty<EUsage> LambWaveAdvance { get; }

        /// <summary>
        /// Gets the lamb wave zwei punkt null usage.
        /// </summary>
        IFluxusProperty<EUsage> LambWaveZweiPunktNull { get; }

        /// <summary>
        /// Gets the time how long an alternative channel stays on channel.
        /// </summary>
        /// <value>
        /// The stay on channel in seconds.
        /// </value>
        IQualifiedFluxusProperty<byte> StayOnChannel { get; }

        /// <summary>
        /// Gets the care boot.
        /// </summary>
        IQualifiedFluxusProperty<ushort> CareBoot { get; }

        /// <summary>
        /// Gets the fast food time to adapt.
        /// </summary>
        IQualifiedFluxusProperty<ushort> FastFoodAdaptionInterval { get; }

        /// <summary>
        /// Gets the channel offsets.
        /// </summary>
        Optional<IEnumerable<IChannelOffset>> ChannelOffsets { get; }
    }
}
