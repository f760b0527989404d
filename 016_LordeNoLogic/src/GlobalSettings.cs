/*
 * Builds the global branch of the setup tree from the global setups and the device description,
 * then exposes each sub-branch through its interface. The constructor follows a fixed order. The
 * display branch is built first so its global units can be handed to the unit selector. The device
 * description is built next, because its equipment data feeds the logger and connection branches.
 * The children are then registered in order, with the description first. The internal switch
 * methods only forward to the measure settings.
 */
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;

using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;


namespace LordeNo.Logic
{
    /// <summary>
    /// Represents a branch of Transmitter setup tree. <para/>
    /// 
    /// Most of the settings Transmitter
    /// </summary>
    public class GlobalSettings : TransmitterItemContainerBase, ILogicGlobalSettings
    {
        /// <summary>
        /// Each field is readonly and set exactly once in the constructor, so the getters below
        /// always return the same child instances.
        /// </summary>
        private readonly DeviceDescription m_DeviceDescription;
        private readonly MeasureSettings m_MeasureSettings;
        private readonly LoggerSettings m_LoggerSettings;
        private readonly DeviceConnections m_DeviceConnections;
        private readonly DeviceDisplay m_DeviceDisplay;
        private readonly TotalizerSettings m_TotalizerSettings;

        /// <summary>
        /// Ctor
        /// </summary>
        public GlobalSettings(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
                              IDeviceDescription deviceDescription, IGlobalSetups setups,
                              TransmitterUnitSelector unitSelector, IEnumerable<string> allChannelNames)
            : base(container, nameLocalizationInfo, true)
        {
            //Localization Information
            var deviceDescriptionHeadline = new LocalizationInfo(() => Setup.DeviceDescription);
            // Each headline wraps a lambda, so the resource text is read when the lambda is
            // invoked rather than when the constructor runs.
            var measuringHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewMeasuring);
            var loggerHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewLogger);
            var displayHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewDeviceDisplay);

            //Initialize subcomponents
            m_DeviceDisplay = new DeviceDisplay(this, displayHeadline, setups.EditAndShows,
                                                    setups.MainModes, setups.Totalizer, setups.GlobalUnits);

            // This runs before any other child that receives unitSelector is constructed, so the
            // selector already holds the display's global units when DeviceDescription,
            // MeasureSettings and LoggerSettings get it.
            unitSelector.SetGlobalUnits(m_DeviceDisplay.GlobalUnits);

            // The same instance is later passed into MeasureSettings and DeviceConnections, so it
            // must exist before either of them.
            m_DeviceDescription = new DeviceDescription(this, deviceDescriptionHeadline, deviceDescription, unitSelector);
            AddItem(m_DeviceDescription);

            // These two equipment values are read once here and passed to LoggerSettings as plain
            // arguments.
            var isFastFood = m_DeviceDescription.MiscEquipment.IsFastFoodEquipped;
            var fieldbusModule = m_DeviceDescription.CommunicationEquipment.FieldbusModule;

            // Besides the measuring setups, this receives the main modes that DeviceDisplay also
            // got, and the already built device description.
            m_MeasureSettings = new MeasureSettings(this, measuringHeadline, setups.MainModes, setups.Measuring,
                                                          setups.V25Settings, unitSelector, m_DeviceDescription);

            m_LoggerSettings = new LoggerSettings(this, loggerHeadline, setups.LoggerSetup, isFastFood, unitSelector, 
                                                  allChannelNames, fieldbusModule);

            // The name here is a ready localization value from Localization rather than a
            // LocalizationInfo built in this constructor.
            m_DeviceConnections = new DeviceConnections(this, Localization.InterfacesParameterContainerCommunication,
                                                              m_DeviceDescription, setups.Connections);

            // setups.Totalizer is the same object DeviceDisplay was given above, so both branches
            // work on one totalizer setup.
            m_TotalizerSettings = new TotalizerSettings(this, Localization.DeviceDisplayParameterContainerTotalizer,
                                                              setups.Totalizer);

            // Registration order differs from construction order: DeviceDisplay is constructed
            // first but registered fifth, after the description, measuring, logger and connections
            // branches.
            AddItem(m_MeasureSettings);
            AddItem(m_LoggerSettings);
            AddItem(m_DeviceConnections);
            AddItem(m_DeviceDisplay);
            AddItem(m_TotalizerSettings);
        }

        /// <summary>
        /// Device description
        /// </summary>
        public ILogicDeviceDescription DeviceDescription
        {
            get { return m_DeviceDescription; }
        }

        /// <summary>
        /// Measurement settings
        /// </summary>
        public ILogicMeasureSettings MeasureSettings
        {
            get { return m_MeasureSettings; }
        }

        /// <summary>
        /// Logger settings
        /// </summary>
        public ILogicLoggerSettings LoggerSettings
        {
            get { return m_LoggerSettings; }
        }

        /// <summary>
        /// Device connections (interfaces and fieldbus)
        /// </summary>
        public ILogicDeviceConnections DeviceConnections
        {
            get { return m_DeviceConnections; }
        }

        /// <summary>
        /// Settings for device`s displays
        /// </summary>
        public ILogicDeviceDisplay DeviceDisplay
        {
            get { return m_DeviceDisplay; }
        }

        /// <summary>
        /// Settings for totalizer
        /// </summary>
        public ILogicTotalizer TotalizerSettings
        {
            get { return m_TotalizerSettings; }
        }

        /// <summary>
        /// Switches on/off the gas measurement
        /// </summary>
        internal void SetIsGasMeasureEnabled(bool isEnabled)
        {
            // Gas, HPI and analytics switching have no state of their own here; each call goes
            // straight to MeasureSettings.
            m_MeasureSettings.SetIsGasMeasureEnabled(isEnabled);
        }

        /// <summary>
        /// Switches on/off the hpi measurement
        /// </summary>
        internal void SetIsHpiMeasureEnabled(bool isEnabled)
        {
            m_MeasureSettings.SetIsHpiMeasureEnabled(isEnabled);
        }

        /// <summary>
        /// Switches on/off the analytics measurement
        /// </summary>
        internal void SetIsAnalyticsMeasureEnabled(bool isEnabled)
        {
            m_MeasureSettings.SetIsAnalyticsMeasureEnabled(isEnabled);
        }
    }
}
