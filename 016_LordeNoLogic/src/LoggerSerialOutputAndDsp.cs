/*
 * Combines the serial output options and the DSP signal snap settings under one container,
 * building both children from the same logger setup and registering them in that order.
 */
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class LoggerSerialOutputAndDSP : TransmitterItemContainerBase, ILogicSerialOutputAndDSP
    {
        private readonly SerialOutputOptions m_SerialOutputOptions;
        private readonly DspSignalSnap m_DspSignalSnap;

        public LoggerSerialOutputAndDSP(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, ITransmitterValue<EFieldbusType> fieldbusType)
            : base(container, nameLocalizationInfo, true)
        {
            var serialOptionHeader = new LocalizationInfo(() => UI.SetupViewDeviceSettingsLoggerSerialOutOptionsHeader);
            var dspHeader = new LocalizationInfo(() => UI.SetupViewDeviceSettingsLoggerDSPSignalSnapHeader);

            // Only the serial output section gets the fieldbus type, which its rule uses to mark
            // whether logged values can be sent over the fieldbus; the DSP section needs only the
            // setup.
            m_SerialOutputOptions = new SerialOutputOptions(this, serialOptionHeader, loggerSetup, fieldbusType);
            m_DspSignalSnap = new DspSignalSnap(this, dspHeader, loggerSetup);

            AddItem(m_SerialOutputOptions);
            AddItem(m_DspSignalSnap);
        }

        public ISerialOutputOptions SerialOutputOptions
        {
            get { return m_SerialOutputOptions; }
        }

        public IDspSignalSnap DspSignalSnap
        {
            get { return m_DspSignalSnap; }
        }
    }
}
