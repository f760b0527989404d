namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Definitions;
    using LordeNo.Localization.Setup;
    using LordeNo.Localization.UI;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Represents a node in the model.
    /// </summary>
    public class FieldCalibrationProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldCalibrationProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The name.</param>
        /// <param name="physicalChannel">The physical channel.</param>
        /// <param name="unitSelector">The unit selector.</param>
        /// <param name="pipeProxy">The pipe proxy.</param>
        /// <param name="fluidProxy">The fluid proxy.</param>
        public FieldCalibrationProxy(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel physicalChannel,
            TransmitterUnitSelector unitSelector,
            PipeProxy pipeProxy,
            FluidProxy fluidProxy)
            : base(container, nameLocalizationInfo, true)
        {
            // Settings
            var channelID = physicalChannel.ChannelID;
            var profileCorrections = physicalChannel.PhysicalChannelProfileCorrections;
            var correctionSettings = physicalChannel.PhysicalChannelCorrections;
            // Multipoint calibrations are read from the same corrections object as
            // correctionSettings, so both sections edit one channel's correction data.
            var multiPointCalibrations = physicalChannel.PhysicalChannelCorrections.MultiPointCalibration;
            // Only the wetted coat's material is passed on, to the velocity calibrations. The
            // indexer needs a wetted entry in the pipe's coat proxies, or construction stops here.
            var wettedMaterial = pipeProxy.CoatProxies[ECoatType.Wall].MaterialProxy; // Wetted material info.

            // Section header localizations
            var nsProfileCorrection = new LocalizationInfo(() => Setup.ChannelContainer, channelID, "Profile Correction");
            // Unlike its siblings, this header has no channel ID and an empty resource provider,
            // so its name is not tied to this channel.
            var nsVelocityCalibrations = new LocalizationInfo(() => string.Empty, string.Empty, "Velocity Calibrations");
            // The limits header reuses the UI tab header text and takes no channel ID, so it reads
            // the same for every channel.
            var nsLimits = new LocalizationInfo(() => UI.SetupViewTabLimitsHeader);
            var nsMultipointCalibration = new LocalizationInfo(() => Setup.ChannelContainer, channelID, "Multipoint Calibration");
            var nsAnalyticsCorrection = new LocalizationInfo(() => Setup.ChannelContainer, channelID, "Analytics Correction");

            // Tree view model creation
            this.ProfileCorrection = new CalibrationProfileCorrectionProxy(this, nsProfileCorrection, profileCorrections, unitSelector);
            // The velocity calibrations and analytics correction get the channel ID and parts of
            // the correction settings rather than the whole channel. The limits section gets the
            // whole channel and reads its ID itself.
            this.VelocityCalibrations = new VelocityCalibrationsProxy(this, nsVelocityCalibrations, channelID, correctionSettings, unitSelector, wettedMaterial);
            this.Limits = new FieldCalibrationLimitsProxy(this, nsLimits, physicalChannel, unitSelector);
            // Multipoint calibration and analytics correction both take the shared fluid proxy,
            // and multipoint also takes the pipe proxy, so they share those objects with other
            // parts of the tree instead of holding copies.
            this.MultiPointCalibration = new MultiPointCalibrationProxy(this, nsMultipointCalibration, multiPointCalibrations, unitSelector, pipeProxy, fluidProxy, channelID);
            this.AnalyticsCorrection = new AnalyticsCorrectionProxy(this, nsAnalyticsCorrection, correctionSettings.AnalyticsCorrection, unitSelector, fluidProxy, channelID);

            // Filling the container   
            this.AddItem(this.ProfileCorrection);
            // The order of these calls sets the display order: profile correction, velocity
            // calibrations, limits, multipoint calibration, analytics correction. Each child is
            // built with this node as its container before it is added.
            this.AddItem(this.VelocityCalibrations);
            this.AddItem(this.Limits);
            this.AddItem(this.MultiPointCalibration);
            this.AddItem(this.AnalyticsCorrection);
        }

        /// <summary>
        /// Gets the profile corrections section.
        /// </summary>
        /// <value>The profile corrections.</value>
        public CalibrationProfileCorrectionProxy ProfileCorrection { get; private set; }

        /// <summary>
        /// Gets the velocity corrections section.
        /// </summary>
        /// <value>The velocity corrections.</value>
        public VelocityCalibrationsProxy VelocityCalibrations { get; private set; }

        /// <summary>
        /// Gets the limits section.
        /// </summary>
        /// <value>The limits corrections.</value>
        public FieldCalibrationLimitsProxy Limits { get; private set; }

        /// <summary>
        /// Gets the multi-point calibration section.
        /// </summary>
        /// <value>The multi-point calibration.</value>
        public MultiPointCalibrationProxy MultiPointCalibration { get; private set; }

        /// <summary>
        /// Gets the analytics correction section.
        /// </summary>
        /// <value>The analytics correction.</value>
        public AnalyticsCorrectionProxy AnalyticsCorrection { get; private set; }
    }
}
