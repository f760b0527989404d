/*
 * Presents a thresholds object as a container of a usage flag and four bounds: back and front,
 * each with a lower and an upper value. Initialize takes each bound out of the thresholds once
 * into a local that the lambdas capture, so getters, setters and unit lookups all go to that same
 * bound object afterwards. Values arrive as doubles and are stored as bytes.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class SignalThresholdsProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The thresholds object is not stored in a field; it is used only while Initialize runs.
        /// </summary>
        public SignalThresholdsProxy(ITransmitterItemContainer container,
                                     LocalizationInfo nameLocalizationInfo,
                                     IThresholds thresholds)
            : base(container, nameLocalizationInfo, true)
        {
            Initialize(thresholds);
        }

        #region properties

        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue BackLower { get; private set; }

        public TransmitterValue BackUpper { get; private set; }

        public TransmitterValue FrontLower { get; private set; }

        public TransmitterValue FrontUpper { get; private set; }

        #endregion properties

        #region private methods

        private void Initialize(IThresholds thresholds)
        {
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, thresholds.Usage);

            // Holding the bounds in locals pins each lambda to the instance returned now; if the
            // thresholds object later hands out a different bound instance, these values keep
            // working on the old one.
            var backLower = thresholds.BackLower;
            var backUpper = thresholds.BackUpper;
            var frontLower = thresholds.FrontLower;
            var frontUpper = thresholds.FrontUpper;

            BackLower = new TransmitterValue(this,
                                             Localization.ThresholdsBackLower,
                                             () => backLower.Value,
                                             b => backLower.Value = (byte)b,
                                             () => backLower.Unit,
                                             backLower.ToDouble());

            BackUpper = new TransmitterValue(this,
                                             Localization.ThresholdsBackUpper,
                                             () => backUpper.Value,
                                             b => backUpper.Value = (byte)b,
                                             () => backUpper.Unit,
                                             backUpper.ToDouble());

            FrontLower = new TransmitterValue(this,
                                              Localization.ThresholdsFrontLower,
                                              () => frontLower.Value,
                                              b => frontLower.Value = (byte)b,
                                              () => frontLower.Unit,
                                              frontLower.ToDouble());

            FrontUpper = new TransmitterValue(this,
                                              Localization.ThresholdsFrontUpper,
                                              () => frontUpper.Value,
                                              b => frontUpper.Value = (byte)b,
                                              () => frontUpper.Unit,
                                              frontUpper.ToDouble());

            // Items are registered in creation order: usage first, then back lower, back upper,
            // front lower and front upper.
            AddItem(Usage);
            AddItem(BackLower);
            AddItem(BackUpper);
            AddItem(FrontLower);
            AddItem(FrontUpper);
        }

        #endregion private methods
    }
}
