/*
 * Builds the editing view model for one calculation: its type and function, up to four source
 * channels with their sign handling, the mean and fail-input options, and the scaling, high
 * clipping and low cut settings. The constructor first walks the calculation's source channels by
 * position and keeps the first four. For each kept source it notes whether its current channel id
 * is among the active physical channel names. Those flags, together with the real physical channel
 * count, drive the four IsSourceChannelNValid properties. Source and sign-handling view models
 * exist only for positions the calculation supplies, so they may stay null, and UnsubscribeEvents
 * checks each before releasing it.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class CalculationTabViewModel : SetupViewModelBase
    {
        public CalculationTabViewModel(ILogicCalculation calculation, IEnumerable<string> allActivePhysicalChannelNames,
            int realPhysicalChannelCount, bool isOnlyAverageCalculation)
            : base(calculation)
        {
            m_Calculation = calculation;
            // sourceChannelIndex is the position of the current source; positions 0 to 3 map to
            // sources 1 to 4, and any later source matches no case and is skipped.
            int sourceChannelIndex = 0;
            m_PhysicalChannelCount = realPhysicalChannelCount;
            m_SourceChannel1Found = false;
            m_SourceChannel2Found = false;
            m_SourceChannel3Found = false;
            m_SourceChannel4Found = false;
            // All slots start as null, so a calculation with fewer than four sources leaves the
            // remaining view models unset; two sources, for example, leave sources 3 and 4 and
            // their sign handling null.
            ITransmitterValue<string> sourceChannel1 = null, sourceChannel2 = null, sourceChannel3 = null, sourceChannel4 = null;
            ITransmitterValue<ESignHandlingType> signHandlingType1 = null, signHandlingType2 = null, signHandlingType3 = null, signHandlingType4 = null;
            foreach (ICalculationSource sourceValueViewModel in calculation.SourceChannels)
            {
                switch (sourceChannelIndex)
                {
                    case 0:
                        sourceChannel1 = sourceValueViewModel.ChannelId;
                        signHandlingType1 = sourceValueViewModel.SignHandling;
                        // A source counts as found only when its id object exists and its value is
                        // one of the active physical channel names; a missing id leaves the flag
                        // false.
                        if (sourceChannel1 != null && allActivePhysicalChannelNames.Contains(sourceChannel1.Value))
                        {
                            m_SourceChannel1Found = true;
                        }
                        break;
                    case 1:
                        sourceChannel2 = sourceValueViewModel.ChannelId;
                        signHandlingType2 = sourceValueViewModel.SignHandling;
                        if (sourceChannel2 != null && allActivePhysicalChannelNames.Contains(sourceChannel2.Value))
                        {
                            m_SourceChannel2Found = true;
                        }
                        break;
                    case 2:
                        sourceChannel3 = sourceValueViewModel.ChannelId;
                        signHandlingType3 = sourceValueViewModel.SignHandling;
                        if (sourceChannel3 != null && allActivePhysicalChannelNames.Contains(sourceChannel3.Value))
                        {
                            m_SourceChannel3Found = true;
                        }
                        break;
                    case 3:
                        sourceChannel4 = sourceValueViewModel.ChannelId;
                        signHandlingType4 = sourceValueViewModel.SignHandling;
                        if (sourceChannel4 != null && allActivePhysicalChannelNames.Contains(sourceChannel4.Value))
                        {
                            m_SourceChannel4Found = true;
                        }
                        break;
                }
                sourceChannelIndex++;
            }

            // The name uses the same localized caption as the calculation channel tab, followed by
            // the calculation's channel id.
            Name = string.Format("{0} {1}", Localizator.GetText(ECategory.SetupView, "SetupViewTreeViewCalculationChannel"), calculation.ChannelId);
            Localization = new TransmitterLocalization();
            //Hinzufügen einer "-" Option an den Schluss der Liste. Ermöglicht das Löschen der Source Channels.
            var comboSourceValues = allActivePhysicalChannelNames.ToList();
            comboSourceValues.Add("-");
            var calculationTypes = new List<CommonValue>();
            // Every value of ECalculationType becomes a choice whose text is looked up under
            // GlobalValue by the enum member's name.
            foreach (ECalculationType type in System.Enum.GetValues(typeof(ECalculationType)))
            {
                // With isOnlyAverageCalculation set, SpecialCalculation is left out unless it is
                // already the current type, so an existing setting keeps a matching entry. A
                // current type of SpecialCalculation keeps the entry, and any other current type
                // drops it.
                if (isOnlyAverageCalculation && type == ECalculationType.SpecialCalculation && calculation.CalculationType.Value != ECalculationType.SpecialCalculation)
                    continue;
                var key = System.Enum.GetName(typeof(ECalculationType), type);
                var text = Localizator.GetText(ECategory.GlobalValue, key);
                calculationTypes.Add(new CommonValue(text, type));
            }

            CalculationType = new TransmitterValueEnumViewModel<ECalculationType>(calculation.CalculationType, calculationTypes);
            CalculationFunction = new TransmitterValueStringViewModel(calculation.CalculationFunction);

            // Each source and sign-handling view model is created only when the matching slot was
            // filled in the loop above.
            if (sourceChannel1 != null)
            {
                SourceChannel1 = new TransmitterValueStringEnumViewModel(sourceChannel1, comboSourceValues, false);
            }

            if (signHandlingType1 != null)
            {
                SignHandlingType1 = new TransmitterValueEnumViewModel<ESignHandlingType>(signHandlingType1);
            }
            if (sourceChannel2 != null)
            {
                SourceChannel2 = new TransmitterValueStringEnumViewModel(sourceChannel2, comboSourceValues, false);
            }
            if (signHandlingType2 != null)
            {
                SignHandlingType2 = new TransmitterValueEnumViewModel<ESignHandlingType>(signHandlingType2);
            }
            if (sourceChannel3 != null)
            {
                SourceChannel3 = new TransmitterValueStringEnumViewModel(sourceChannel3, comboSourceValues, false);
            }
            if (signHandlingType3 != null)
            {
                SignHandlingType3 = new TransmitterValueEnumViewModel<ESignHandlingType>(signHandlingType3);
            }
            if (sourceChannel4 != null)
            {
                SourceChannel4 = new TransmitterValueStringEnumViewModel(sourceChannel4, comboSourceValues, false);
            }
            if (signHandlingType4 != null)
            {
                SignHandlingType4 = new TransmitterValueEnumViewModel<ESignHandlingType>(signHandlingType4);
            }

            IsMean = new TransmitterValueBoolViewModel(calculation.IsMean);
            // IgnoreFailInput is handed the localized CalculationMeanOr and CalculationMeanAnd
            // texts and the fixed group name ButtonGroup.
            IgnoreFailInput = new TransmitterValueBoolForTwoConsumersViewModel(calculation.IgnoreFailInput, Localization.CalculationMeanOr, Localization.CalculationMeanAnd, "ButtonGroup");
            IsScalingEnabled = new TransmitterValueBoolViewModel(calculation.Scaling.IsEnabled);
            ScalingSlope = new TransmitterValueGppViewModel(calculation.Scaling.Slope);
            ScalingOffset = new TransmitterValueGppViewModel(calculation.Scaling.Offset);

            HighClipNegativeValuesClippingType = new TransmitterValueEnumViewModel<EClippingModeType>(calculation.HighClipValues.NegativeValuesClippingMode);
            HighClipPositiveValuesClippingType = new TransmitterValueEnumViewModel<EClippingModeType>(calculation.HighClipValues.PositiveValuesClippingMode);
            HighClipNegativeValues = new TransmitterValueGppViewModel(calculation.HighClipValues.NegativeValues);
            HighClipPositiveValues = new TransmitterValueGppViewModel(calculation.HighClipValues.PositiveValues);

            LowCutNegativeValues = new TransmitterValueGppViewModel(calculation.LowCutValues.NegativeValues);
            LowCutPositiveValues = new TransmitterValueGppViewModel(calculation.LowCutValues.PositiveValues);
        }

        public string Name { get; private set; }
        public TransmitterLocalization Localization { get; private set; }

        public TransmitterValueEnumViewModel<ECalculationType> CalculationType { get; private set; }
        public TransmitterValueStringViewModel CalculationFunction { get; private set; }
        public TransmitterValueStringEnumViewModel SourceChannel1 { get; private set; }
        public TransmitterValueEnumViewModel<ESignHandlingType> SignHandlingType1 { get; private set; }
        public TransmitterValueStringEnumViewModel SourceChannel2 { get; private set; }
        public TransmitterValueEnumViewModel<ESignHandlingType> SignHandlingType2 { get; private set; }
        public TransmitterValueStringEnumViewModel SourceChannel3 { get; private set; }
        public TransmitterValueEnumViewModel<ESignHandlingType> SignHandlingType3 { get; private set; }
        public TransmitterValueStringEnumViewModel SourceChannel4 { get; private set; }
        public TransmitterValueEnumViewModel<ESignHandlingType> SignHandlingType4 { get; private set; }
        public TransmitterValueBoolViewModel IsMean { get; private set; }
        public TransmitterValueBoolForTwoConsumersViewModel IgnoreFailInput { get; private set; }
        public TransmitterValueBoolViewModel IsScalingEnabled { get; private set; }
        public TransmitterValueGppViewModel ScalingSlope { get; private set; }
        public TransmitterValueGppViewModel ScalingOffset { get; private set; }
        public TransmitterValueEnumViewModel<EClippingModeType> HighClipPositiveValuesClippingType { get; private set; }
        public TransmitterValueEnumViewModel<EClippingModeType> HighClipNegativeValuesClippingType { get; private set; }
        public TransmitterValueGppViewModel HighClipPositiveValues { get; private set; }
        public TransmitterValueGppViewModel HighClipNegativeValues { get; private set; }
        public TransmitterValueGppViewModel LowCutPositiveValues { get; private set; }
        public TransmitterValueGppViewModel LowCutNegativeValues { get; private set; }

        /// <summary>
        /// The source is valid when its current id is an active physical channel; otherwise it is
        /// valid only when there is at least one real physical channel. With a real count of 0 and
        /// an id that was not found, this returns false.
        /// </summary>
        public bool IsSourceChannel1Valid
        {
            get
            {
                if (m_SourceChannel1Found)
                {
                    return true;
                }
                return m_PhysicalChannelCount >= 1;
            }
        }

        /// <summary>
        /// The same rule applies with a threshold of two: a real count of 2 makes source 2 valid
        /// even when its id is not active, while source 3 with an inactive id and that count is
        /// invalid.
        /// </summary>
        public bool IsSourceChannel2Valid
        {
            get
            {
                if (m_SourceChannel2Found)
                {
                    return true;
                }
                return m_PhysicalChannelCount >= 2;
            }
        }

        /// <summary>
        /// Threshold three; a found id overrides the count.
        /// </summary>
        public bool IsSourceChannel3Valid
        {
            get
            {
                if (m_SourceChannel3Found)
                {
                    return true;
                }
                return m_PhysicalChannelCount >= 3;
            }
        }

        /// <summary>
        /// Threshold four; a found id overrides the count.
        /// </summary>
        public bool IsSourceChannel4Valid
        {
            get
            {
                if (m_SourceChannel4Found)
                {
                    return true;
                }
                return m_PhysicalChannelCount >= 4;
            }
        }

        /// <summary>
        /// CalculationType through LowCutNegativeValues are always created by the constructor. The
        /// eight source and sign-handling view models may be null and are checked first; the base
        /// is released last.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            CalculationType.UnsubscribeEvents();
            CalculationFunction.UnsubscribeEvents();

            if (SourceChannel1 != null) SourceChannel1.UnsubscribeEvents();
            if (SignHandlingType1 != null) SignHandlingType1.UnsubscribeEvents();
            if (SourceChannel2 != null) SourceChannel2.UnsubscribeEvents();
            if (SignHandlingType2 != null) SignHandlingType2.UnsubscribeEvents();
            if (SourceChannel3 != null) SourceChannel3.UnsubscribeEvents();
            if (SignHandlingType3 != null) SignHandlingType3.UnsubscribeEvents();
            if (SourceChannel4 != null) SourceChannel4.UnsubscribeEvents();
            if (SignHandlingType4 != null) SignHandlingType4.UnsubscribeEvents();

            IsMean.UnsubscribeEvents();
            IgnoreFailInput.UnsubscribeEvents();
            IsScalingEnabled.UnsubscribeEvents();
            ScalingSlope.UnsubscribeEvents();
            ScalingOffset.UnsubscribeEvents();

            HighClipPositiveValuesClippingType.UnsubscribeEvents();
            HighClipNegativeValuesClippingType.UnsubscribeEvents();
            HighClipPositiveValues.UnsubscribeEvents();
            HighClipNegativeValues.UnsubscribeEvents();

            LowCutPositiveValues.UnsubscribeEvents();
            LowCutNegativeValues.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }

        private readonly ILogicCalculation m_Calculation;

        /// <summary>
        /// The real physical channel count passed to the constructor, compared against 1 to 4 by
        /// the validity properties.
        /// </summary>
        private readonly int m_PhysicalChannelCount;

        /// <summary>
        /// True when the first source's id was among the active names at construction; it is
        /// readonly, so later changes of the source do not change IsSourceChannel1Valid.
        /// </summary>
        private readonly bool m_SourceChannel1Found;

        /// <summary>
        /// Same as the first flag, for the second source.
        /// </summary>
        private readonly bool m_SourceChannel2Found;

        /// <summary>
        /// Same as the first flag, for the third source.
        /// </summary>
        private readonly bool m_SourceChannel3Found;

        /// <summary>
        /// Same as the first flag, for the fourth source.
        /// </summary>
        private readonly bool m_SourceChannel4Found;
    }
}
