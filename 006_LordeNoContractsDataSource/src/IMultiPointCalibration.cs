namespace LordeNo.Contracts.DataSource
{
    using System.Collections.Generic;

    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the multi point calibration of an <see cref="IPhysicalChannel"/>.
    /// </summary>
    public interface IMultiPointCalibration
    {
        /// <summary>
        /// Gets a value indicating whether the multi point calibration is enabled.
        /// </summary>
        IFluxusProperty<bool> IsEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the device is in mirror mode.
        /// </summary>
        IFluxusProperty<bool> IsMirrorMode { get; }

        /// <summary>
        /// Gets the points.
        /// </summary>
        IList<IMultiPointCalibrationPoint> Points { get; }

        /// <summary>
        /// Creates the new point.
        /// </summary>
        /// <returns>A new point.</returns>
        IMultiPointCalibrationPoint CreateNewPoint();
    }
}
