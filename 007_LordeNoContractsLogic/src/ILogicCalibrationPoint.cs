namespace LordeNo.Contracts.Logic
{
    using System;

    /// <summary>
    /// One point of a multi-point calibration, comparing reference-profile and current-profile
    /// values at the same position.
    /// </summary>
    public interface ILogicCalibrationPoint : IEditState
    {
        /// <summary>
        /// Position of this point within the calibration point list.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Flow velocity with reference profile.
        /// Unit: Length / Time
        /// </summary>
        ITransmitterValue ReferenceFlowVelocity { get; }

        /// <summary>
        /// Flow velocity with current profile.
        /// Unit: Length / Time
        /// </summary>
        ITransmitterValue DutyFlowVelocity { get; }

        /// <summary>
        /// Volume flow with reference profile.
        /// Unit: one of [Volume (up to 6), Time]
        /// </summary>
        ITransmitterValue ReferenceVolumeFlow { get; }

        /// <summary>
        /// Volume flow with current profile.
        /// Unit: one of [Volume (up to 6), Time]
        /// </summary>
        ITransmitterValue DutyVolumeFlow { get; }

        /// <summary>
        /// Unit: empty
        /// </summary>
        ITransmitterValue DutyFactor { get; }

        /// <summary>
        /// Offset value: current flow - reference flow
        /// Unit: up to 3 * length = Volume / unit: up to 4 * Time
        /// </summary>
        ITransmitterValue DutyFlowOffset { get; }

        /// <summary>
        /// Offset value: current flow - reference flow
        /// Unit: the factor of length can up to 6
        /// </summary>
        ITransmitterValue DutyVolumeOffset { get; }
    }
}
