/*
 * Groups the further settings of an ultrasonic channel under three child containers: measurement
 * performance, field calibration and miscellaneous settings. The constructor builds a name
 * localization for each child, creates the child proxies over the same channel and unit selector,
 * and registers them with AddItem in that order. The three properties hand out these same
 * instances.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    #region class FurtherSettingsProxy

    /*
     * Container for further settings of an ultrasonic channel.
     */

    public class FurtherSettingsProxy : TransmitterItemContainerBase
    {
        #region fields
        
        private readonly MeasurementPerformanceProxy m_MeasurementPerformance;

        private readonly FieldCalibrationProxy m_FieldCalibration;

        private readonly MiscellaneousProxy m_Miscellaneous;


        #endregion fields

        #region construction

        /// <summary>
        /// The container must be an ultrasonic channel proxy because field calibration also needs
        /// its Pipe and Fluid.
        /// </summary>
        public FurtherSettingsProxy(
            UltraSonicChannelProxy container,
            LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {

            // The performance name combines the channel container text with the channel id and a
            // fixed key; the other two children use fixed UI header texts.
            LocalizationInfo performanceLocalization =
                new LocalizationInfo(() => Setup.ChannelContainer, ultrasonicChannel.ChannelID, "Performance");

            LocalizationInfo fieldCalLocalization =
                new LocalizationInfo(() => UI.SetupViewFieldCalibrationTabHeader);

            LocalizationInfo miscLocalization =
                new LocalizationInfo(() => UI.SetupViewTabAdvancedPerformanceHeader);

            m_MeasurementPerformance = new MeasurementPerformanceProxy(this, performanceLocalization, ultrasonicChannel,
                unitSelector);

            // Field calibration also receives the parent's pipe and fluid, so these must already
            // be set on the container when this constructor runs.
            m_FieldCalibration = new FieldCalibrationProxy(this, fieldCalLocalization, ultrasonicChannel, unitSelector,
                container.Pipe, container.Fluid);

            m_Miscellaneous =
                new MiscellaneousProxy(this, miscLocalization, ultrasonicChannel, unitSelector);

            AddItem(m_MeasurementPerformance);
            AddItem(m_FieldCalibration);
            AddItem(m_Miscellaneous);
        }

        #endregion construction


        #region properties

        public MeasurementPerformanceProxy Performance
        {
            get
            {
                return m_MeasurementPerformance;
            }
        }

        public FieldCalibrationProxy FieldCalibration
        {
            get { return m_FieldCalibration; }
        }

        public MiscellaneousProxy Miscellaneous
        {
            get { return m_Miscellaneous; }
        }

        #endregion properties

    }
    #endregion class FurtherSettingsProxy
}
