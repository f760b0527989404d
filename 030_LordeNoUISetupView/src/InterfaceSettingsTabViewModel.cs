/*
 * View models for the interface and logger setup tabs, each wrapping device-logic settings in
 * TransmitterValue*ViewModel wrappers that the view binds to. The two tab-container classes build
 * their child tab view models in their constructors and keep them in observable collections in
 * display order. InterfaceConnectionsTabViewModel filters serial interfaces, builds fieldbus
 * wrappers always and network wrappers only when network settings exist, and listens for bus-mode
 * changes on the logic object. Every view model's UnsubscribeEvents detaches its own wrappers, and
 * the containers call it on each child, so it must run before a tab is discarded.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using LordeNo.UI.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Builds one tab covering serial interfaces, fieldbus and IPv4 network settings from a single
    /// ILogicDeviceConnections; which of the three sections is shown is decided by the
    /// Are*SettingsVisible getters.
    /// </summary>
    public class InterfaceConnectionsTabViewModel : SetupViewModelBase
    {
        /// <summary>
        /// Holds only the serial interfaces that have at least one equipped setting; it is created
        /// once in the constructor and never replaced.
        /// </summary>
        private readonly ObservableCollection<SerialInterfaceData> m_SerialInterfacesData;
        /// <summary>
        /// Kept so the header, visibility getters and bus-mode handler can read the live logic
        /// settings, and so the ValueChanged handler can be detached later.
        /// </summary>
        private readonly ILogicDeviceConnections m_DeviceConnections;

        public InterfaceConnectionsTabViewModel(ILogicDeviceConnections deviceConnections)
            : base(deviceConnections, LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabCommunicationHeader)
        {
            Localization = new TransmitterLocalization();
            m_DeviceConnections = deviceConnections;

            // Fills the collection before the fieldbus and network wrappers are created.
            m_SerialInterfacesData = new ObservableCollection<SerialInterfaceData>();
            foreach (var serialInterface in deviceConnections.DeviceSerialInterfaces.DeviceSerialInterfaces)
            {
                // An interface is skipped only when all four settings are not equipped; if any one
                // of them, for example only Baudrate, is equipped, it still gets a row.
                if (serialInterface.Baudrate.IsNotEquipped &&
                    serialInterface.DataBits.IsNotEquipped &&
                    serialInterface.Parity.IsNotEquipped &&
                    serialInterface.StopBits.IsNotEquipped)
                {
                    continue;
                }
                var viewModel = new SerialInterfaceData(serialInterface);
                m_SerialInterfacesData.Add(viewModel);
            }

            // Fieldbus wrappers are created unconditionally, so FieldbusSettings must not be null
            // here, and UnsubscribeEvents relies on all eleven of them being set.
            var fieldbus = deviceConnections.FieldbusSettings;
            BusMode = new TransmitterValueBusModeViewModel(fieldbus.BusMode);
            TcpPortType = new TransmitterValueEnumViewModel<EModbusTcpPortType>(fieldbus.ModbusTcpPortType);
            TcpPort = new TransmitterValueUnsignedIntegerViewModel(fieldbus.ModbusTcpPort);
            IsInputsViaBusEnabled = new TransmitterValueBoolViewModel(fieldbus.IsInputsViaFieldbusEnabled);
            IsWriteProtected = new TransmitterValueBoolViewModel(fieldbus.IsWriteProtectionEnabled);
            IsSimulationMode = new TransmitterValueBoolViewModel(fieldbus.IsSimulationModeEnabled);
            DeviceAddress = new TransmitterValueUnsignedIntegerViewModel(fieldbus.DeviceAddress);
            BacnetMacAddress = new TransmitterValueUnsignedIntegerViewModel(fieldbus.BacNetMacAddress);
            BacnetDeviceInstance = new TransmitterValueUnsignedIntegerViewModel(fieldbus.BacNetDeviceInstance);
            BacnetMaxMaster = new TransmitterValueUnsignedIntegerViewModel(fieldbus.BacNetMaxMaster);
            BacnetMaxInfoFrames = new TransmitterValueUnsignedIntegerViewModel(fieldbus.BacNetMaxInfoFrames);

            var network = deviceConnections.NetworkSettings;
            // Without network settings the constructor stops here, so the BusMode.ValueChanged
            // subscription is made before returning; UnsubscribeEvents detaches that handler.
            if (network == null)
            {
                m_DeviceConnections.FieldbusSettings.BusMode.ValueChanged += OnBusModeChanged;
                return;
            }

            // These four wrappers exist only when NetworkSettings is present; UnsubscribeEvents
            // uses IsDhcpEnabled as the marker that they were created.
            IsDhcpEnabled = new TransmitterValueBoolViewModel(network.IsIp4DhcpEnabled);
            Ip4Mask = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Mask);
            Ip4PortType = new TransmitterValueEnumViewModel<ENetworkPortType>(network.Ip4PortType);
            Ip4Port = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Port);

            // A missing address leaves all four byte wrappers null, and UnsubscribeEvents then
            // skips them by testing Ip4AddressByte0.
            if (network.Ip4Address != null)
            {
                Ip4AddressByte0 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Address.Byte0);
                Ip4AddressByte1 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Address.Byte1);
                Ip4AddressByte2 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Address.Byte2);
                Ip4AddressByte3 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Address.Byte3);
            }

            // Same rule for the gateway: all four byte wrappers are set together or none, with
            // Ip4GatewayByte0 as the test in UnsubscribeEvents.
            if (network.Ip4Gateway != null)
            {
                Ip4GatewayByte0 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Gateway.Byte0);
                Ip4GatewayByte1 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Gateway.Byte1);
                Ip4GatewayByte2 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Gateway.Byte2);
                Ip4GatewayByte3 = new TransmitterValueUnsignedIntegerViewModel(network.Ip4Gateway.Byte3);
            }

            // Subscribed only after BusMode is assigned, so OnBusModeChanged can call Reinitialize
            // on it.
            m_DeviceConnections.FieldbusSettings.BusMode.ValueChanged += OnBusModeChanged;
        }

        /// <summary>
        /// Leaves every wrapper, the serial collection and m_DeviceConnections null; outside design
        /// mode AreSerialInterfaceSettingsVisible and AreFieldbusSettingsVisible then return false
        /// through their null checks.
        /// </summary>
        public InterfaceConnectionsTabViewModel()
            : base(null)
        {
        }

        public TransmitterLocalization Localization { get; private set; }
        public TransmitterValueBusModeViewModel BusMode { get; private set; }
        public TransmitterValueEnumViewModel<EModbusTcpPortType> TcpPortType { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel TcpPort { get; private set; }
        public TransmitterValueBoolViewModel IsWriteProtected { get; private set; }
        public TransmitterValueBoolViewModel IsSimulationMode { get; private set; }
        public TransmitterValueBoolViewModel IsInputsViaBusEnabled { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel DeviceAddress { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel BacnetMacAddress { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel BacnetDeviceInstance { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel BacnetMaxMaster { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel BacnetMaxInfoFrames { get; private set; }

        public TransmitterValueBoolViewModel IsDhcpEnabled { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4Mask { get; private set; }
        public TransmitterValueEnumViewModel<ENetworkPortType> Ip4PortType { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4Port { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4AddressByte0 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4AddressByte1 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4AddressByte2 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4AddressByte3 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4GatewayByte0 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4GatewayByte1 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4GatewayByte2 { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel Ip4GatewayByte3 { get; private set; }

        /// <summary>
        /// Bound by the view as the list of serial interface rows; it only contains entries kept by
        /// the filter in the constructor.
        /// </summary>
        public ObservableCollection<SerialInterfaceData> SerialInterfaceData
        {
            get { return m_SerialInterfacesData; }
        }

        public string SerialInterfacesHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsSerialInterfacesHeader"); }
        }

        /// <summary>
        /// Combines the generic fieldbus text with the localized name of the current fieldbus type,
        /// looked up by its enum member name.
        /// </summary>
        public string FieldbusHeader
        {
            get
            {
                var result = Localizator.GetText(ECategory.Data, "ConnectionInterfaceFieldbus");
                var name = Enum.GetName(typeof(EFieldbusType), m_DeviceConnections.FieldbusSettings.FieldBusType);
                var type = Localizator.GetText(ECategory.Data, name);
                // If the type text is null or empty, only the base text is returned; otherwise
                // both parts are joined, giving "<base> - <type>".
                if (!string.IsNullOrEmpty(type))
                {
                    result = string.Format("{0} - {1}", result, type);
                }
                return result;
            }
        }

        public string NetworkHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsNetworkHeader"); }
        }

        public string Ip4Address
        {
            get { return Localizator.GetText(ECategory.Data, "DeviceNetworkIp4Address"); }
        }

        public string Ip4Gateway
        {
            get { return Localizator.GetText(ECategory.Data, "DeviceNetworkIp4Gateway"); }
        }

        /// <summary>
        /// Shows the serial section only when at least one interface survived the constructor
        /// filter, so an empty collection hides it.
        /// </summary>
        public bool AreSerialInterfaceSettingsVisible
        {
            get
            {
                // The designer check makes every section visible in the design surface, where no
                // device data is available.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                if (SerialInterfaceData == null)
                {
                    return false;
                }
                if (SerialInterfaceData.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        public bool AreFieldbusSettingsVisible
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                // A null device connection or fieldbus object hides the section instead of
                // throwing; otherwise the logic's IsFieldBusEquipped decides.
                if (m_DeviceConnections == null || m_DeviceConnections.FieldbusSettings == null)
                {
                    return false;
                }
                return m_DeviceConnections.FieldbusSettings.IsFieldBusEquipped;
            }
        }

        public bool AreEthernetSettingsVisible
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }
                
                // Network settings may be null, the same case in which the constructor returned
                // early, so the section is hidden then.
                if (m_DeviceConnections == null || m_DeviceConnections.NetworkSettings == null)
                {
                    return false;
                }
                return m_DeviceConnections.NetworkSettings.IsNetworkEquipped;
            }
        }

        /// <summary>
        /// Releases wrappers in the order they were built, then detaches the bus-mode handler, and
        /// calls the base last.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var serial in m_SerialInterfacesData)
            {
                serial.UnsubscribeEvents();
            }

            BusMode.UnsubscribeEvents();
            TcpPortType.UnsubscribeEvents();
            TcpPort.UnsubscribeEvents();
            IsInputsViaBusEnabled.UnsubscribeEvents();
            IsWriteProtected.UnsubscribeEvents();
            IsSimulationMode.UnsubscribeEvents();
            DeviceAddress.UnsubscribeEvents();
            BacnetMacAddress.UnsubscribeEvents();
            BacnetDeviceInstance.UnsubscribeEvents();
            BacnetMaxMaster.UnsubscribeEvents();
            BacnetMaxInfoFrames.UnsubscribeEvents();

            // IsDhcpEnabled stands for the whole group of four network wrappers, which the
            // constructor creates together.
            if (IsDhcpEnabled != null)
            {
                IsDhcpEnabled.UnsubscribeEvents();
                Ip4Mask.UnsubscribeEvents();
                Ip4PortType.UnsubscribeEvents();
                Ip4Port.UnsubscribeEvents();
            }
            if (Ip4AddressByte0 != null)
            {
                Ip4AddressByte0.UnsubscribeEvents();
                Ip4AddressByte1.UnsubscribeEvents();
                Ip4AddressByte2.UnsubscribeEvents();
                Ip4AddressByte3.UnsubscribeEvents();
            }
            if (Ip4GatewayByte0 != null)
            {
                Ip4GatewayByte0.UnsubscribeEvents();
                Ip4GatewayByte1.UnsubscribeEvents();
                Ip4GatewayByte2.UnsubscribeEvents();
                Ip4GatewayByte3.UnsubscribeEvents();
            }

            // Without this the logic BusMode object would keep a reference to this view model
            // through the handler and keep calling it after the tab is closed.
            m_DeviceConnections.FieldbusSettings.BusMode.ValueChanged -= OnBusModeChanged;

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Runs when the logic bus mode reports a change and hands the current logic BusMode object
        /// to the existing wrapper through Reinitialize rather than creating a new wrapper, so
        /// bindings to BusMode stay on the same instance.
        /// </summary>
        private void OnBusModeChanged(object sender, EventArgs e)
        {
            // Returns without work when BusMode has not been assigned.
            if (BusMode == null)
            {
                return;
            }
            BusMode.Reinitialize(m_DeviceConnections.FieldbusSettings.BusMode);
        }
    }

    /// <summary>
    /// One row per serial interface: its name plus wrappers for baud rate, data bits, stop bits and
    /// parity.
    /// </summary>
    public class SerialInterfaceData : ViewModelBase
    {
        /// <summary>
        /// Passes an empty string to the base, and takes the row's text from Name.
        /// </summary>
        public SerialInterfaceData(ILogicDeviceSerialInterface serialInterface) : base(string.Empty)
        {
            Name = serialInterface.Name;
            Baudrate = new TransmitterValueEnumViewModel<EBaudrate>(serialInterface.Baudrate);
            DataBits = new TransmitterValueEnumViewModel<EDataBits>(serialInterface.DataBits);
            StopBits = new TransmitterValueEnumViewModel<EStopBits>(serialInterface.StopBits);
            Parity = new TransmitterValueEnumViewModel<EParity>(serialInterface.Parity);
        }

        public string Name { get; private set; }
        public TransmitterValueEnumViewModel<EBaudrate> Baudrate { get; private set; }
        public TransmitterValueEnumViewModel<EDataBits> DataBits { get; private set; }
        public TransmitterValueEnumViewModel<EStopBits> StopBits { get; private set; }
        public TransmitterValueEnumViewModel<EParity> Parity { get; private set; }

        /// <summary>
        /// Not an override; InterfaceConnectionsTabViewModel calls it for each row in its own
        /// UnsubscribeEvents.
        /// </summary>
        public void UnsubscribeEvents()
        {
            Baudrate.UnsubscribeEvents();
            DataBits.UnsubscribeEvents();
            StopBits.UnsubscribeEvents();
            Parity.UnsubscribeEvents();
        }
    }

    /// <summary>
    /// Container for the interface tabs; it currently holds a single
    /// InterfaceConnectionsTabViewModel.
    /// </summary>
    public class InterfaceSettingsTabViewModel : TabControlViewModelBase
    {
        private ObservableCollection<SetupViewModelBase> m_InterfacesTabViewModels;

        public InterfaceSettingsTabViewModel(ILogicDeviceConnections deviceConnections)
        {
            // Assigning through the property sets m_InterfacesTabViewModels, which the next lines
            // add to directly.
            InterfacesTabViewModels = new ObservableCollection<SetupViewModelBase>();

            var tabConnections = new InterfaceConnectionsTabViewModel(deviceConnections);
            m_InterfacesTabViewModels.Add(tabConnections);
        }

        public ObservableCollection<SetupViewModelBase> InterfacesTabViewModels
        {
            get { return m_InterfacesTabViewModels; }
            private set
            {
                // Assigning the same collection instance again raises no change notification.
                if (value == m_InterfacesTabViewModels)
                {
                    return;
                }
                m_InterfacesTabViewModels = value;
                OnPropertyChanged(() => InterfacesTabViewModels);
            }
        }

        /// <summary>
        /// Not an override; it forwards to every child tab so each releases its own wrappers.
        /// </summary>
        public void UnsubscribeEvents()
        {
            foreach (var viewModel in InterfacesTabViewModels)
            {
                viewModel.UnsubscribeEvents();
            }
        }
    }

    /// <summary>
    /// Tab for the advanced triggered-logger settings: send mode, send protocol and MQTT content.
    /// </summary>
    public class LoggerMiscellaneousSettingsViewModel : SetupViewModelBase
    {
        private readonly ILogicLoggerSettingsAdvancedTriggered m_AdvancedLoggerSettings;

        public LoggerMiscellaneousSettingsViewModel(ILogicLoggerMiscellaneous misc)
            : base(misc)
        {
            Localization = new TransmitterLocalization();

            // The advanced settings object is kept so the header can read its LocalizedName later.
            m_AdvancedLoggerSettings = misc.LoggerAdvanced;
            SendAfterTriggerMode = new TransmitterValueEnumViewModel<ESendAfterTriggerMode>(m_AdvancedLoggerSettings.SendAfterTriggerMode);
            SendAfterTriggerProtocol = new TransmitterValueEnumViewModel<ESendAfterTriggerProtocol>(m_AdvancedLoggerSettings.SendAfterTriggerProtocol);
            MQTTContent = new TransmitterValueStringViewModel(m_AdvancedLoggerSettings.MQTTContent);
        }

        public TransmitterValueEnumViewModel<ESendAfterTriggerMode> SendAfterTriggerMode { get; private set; }
        public TransmitterValueEnumViewModel<ESendAfterTriggerProtocol> SendAfterTriggerProtocol { get; private set; }
        public TransmitterValueStringViewModel MQTTContent { get; private set; }

        public TransmitterLocalization Localization { get; private set; }

        /// <summary>
        /// The header text comes from the logic object's LocalizedName, not from Localizator like
        /// the other headers.
        /// </summary>
        public string AdvancedLoggerSettingsHeader
        {
            get { return m_AdvancedLoggerSettings.LocalizedName; }
        }

        /// <summary>
        /// Releases the three wrappers before calling the base, matching the other tabs.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            SendAfterTriggerMode.UnsubscribeEvents();
            SendAfterTriggerProtocol.UnsubscribeEvents();
            MQTTContent.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }

    /// <summary>
    /// Tab combining serial output formatting flags and DSP signal-snap flags, each wrapped as a
    /// bool view model.
    /// </summary>
    public class LoggerSerialOutAndDspTabViewModel : SetupViewModelBase
    {
        public LoggerSerialOutAndDspTabViewModel(ILogicSerialOutputAndDSP serialAndDsp)
            : base(serialAndDsp)
        {
            // Both sub-objects are read once and used only here; the wrappers are what the view
            // binds to afterwards.
            var signalSnap = serialAndDsp.DspSignalSnap;
            var serialOut = serialAndDsp.SerialOutputOptions;
            
            UseNoSpaces = new TransmitterValueBoolViewModel(serialOut.UseNoSpaceCharacters);
            UseCommaAsDecimalPoint = new TransmitterValueBoolViewModel(serialOut.UseCommaAsDecimalPoint);
            UseTabAsSeparator = new TransmitterValueBoolViewModel(serialOut.UseTabulatorAsColumnSeparator);
            IsSendDateTime = new TransmitterValueBoolViewModel(serialOut.IsSendDateAndTime);
            IsSendLoggedValues = new TransmitterValueBoolViewModel(serialOut.IsSendLoggedValuesViaFieldbus);

            IsSnapsEnabled = new TransmitterValueBoolViewModel(signalSnap.IsSnapsEnabled);
            IsMemoryAsRingbuffer = new TransmitterValueBoolViewModel(signalSnap.IsMemoryAsRingbufferEnabled);
            IsAutoSnapOnError = new TransmitterValueBoolViewModel(signalSnap.IsAutoSnapOnSignalErrorEnabled);
            IsSnapOnR1 = new TransmitterValueBoolViewModel(signalSnap.IsSnapOnR1GoesActiveEnabled);
        }

        public TransmitterValueBoolViewModel UseNoSpaces { get; private set; }
        public TransmitterValueBoolViewModel UseCommaAsDecimalPoint { get; private set; }
        public TransmitterValueBoolViewModel UseTabAsSeparator { get; private set; }
        public TransmitterValueBoolViewModel IsSendDateTime { get; private set; }
        public TransmitterValueBoolViewModel IsSendLoggedValues { get; private set; }
        public TransmitterValueBoolViewModel IsSnapsEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsMemoryAsRingbuffer { get; private set; }
        public TransmitterValueBoolViewModel IsAutoSnapOnError { get; private set; }
        public TransmitterValueBoolViewModel IsSnapOnR1 { get; private set; }

        /// <summary>
        /// Localized header for the serial output group.
        /// </summary>
        public string SerialOutputOptionsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerSerialOutOptionsHeader"); }
        }

        /// <summary>
        /// Localized header for the DSP signal-snap group.
        /// </summary>
        public string DspSignalSnapHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceSettingsLoggerDSPSignalSnapHeader"); }
        }

        /// <summary>
        /// Releases all nine bool wrappers, then the base.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            UseNoSpaces.UnsubscribeEvents();
            UseCommaAsDecimalPoint.UnsubscribeEvents();
            UseTabAsSeparator.UnsubscribeEvents();
            IsSendDateTime.UnsubscribeEvents();
            IsSendLoggedValues.UnsubscribeEvents();
            IsSnapsEnabled.UnsubscribeEvents();
            IsMemoryAsRingbuffer.UnsubscribeEvents();
            IsAutoSnapOnError.UnsubscribeEvents();
            IsSnapOnR1.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }

    /// <summary>
    /// Container for the logger tabs in the order logger setup, serial output and DSP, then the
    /// optional miscellaneous tab.
    /// </summary>
    public class LoggerTabViewModel : TabControlViewModelBase
    {
        private ObservableCollection<SetupViewModelBase> m_LoggerTabViewModels;

        public LoggerTabViewModel(ILogicLoggerSettings loggerSettings, SetupViewModel setupViewModel)
        {
            // Assigning through the property sets the backing field that the following Add calls
            // use.
            LoggerTabViewModels = new ObservableCollection<SetupViewModelBase>();

            // The setup view model is handed on only to the logger setup tab.
            var tabLogger = new LoggerSetupTabViewModel(loggerSettings.Logger, setupViewModel);
            m_LoggerTabViewModels.Add(tabLogger);

            var tabSerialOutAndDsp= new LoggerSerialOutAndDspTabViewModel(loggerSettings.SerialOutputAndDSP);
            m_LoggerTabViewModels.Add(tabSerialOutAndDsp);

            // The miscellaneous tab is added only when both ShowAdvancedSettings and
            // EnableExpertSettings are true; if either is false the collection holds two tabs.
            if (CurrentConfig.SetupView.ShowAdvancedSettings && CurrentConfig.GlobalConfig.EnableExpertSettings)
            {
                var tabMisc = new LoggerMiscellaneousSettingsViewModel(loggerSettings.Miscellaneous);
                m_LoggerTabViewModels.Add(tabMisc);
            }
        }

        public ObservableCollection<SetupViewModelBase> LoggerTabViewModels
        {
            get { return m_LoggerTabViewModels; }
            private set
            {
                // Assigning the same collection instance again raises no change notification.
                if (value == m_LoggerTabViewModels)
                {
                    return;
                }
                m_LoggerTabViewModels = value;
                OnPropertyChanged(() => LoggerTabViewModels);
            }
        }

        /// <summary>
        /// Not an override; it forwards to each tab present, so the optional miscellaneous tab is
        /// released only when it was added.
        /// </summary>
        public void UnsubscribeEvents()
        {
            foreach (var viewModel in LoggerTabViewModels)
            {
                viewModel.UnsubscribeEvents();
            }
        }
    }
}
