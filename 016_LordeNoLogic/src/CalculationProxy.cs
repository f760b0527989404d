/*
 * Represents one calculation of a calculation channel as a tree of editable transmitter items: one
 * proxy per source channel, the calculation type, a formula text, mean and ignore-fail-input
 * flags, and scaling, low cut and high clip groups. The constructor stores the source calculation
 * and the list of physical channel ids, then Initialize builds the items in a fixed order. Except
 * for SpecialCalculation, where the source's own flags are used, the mean and ignore flags are
 * derived from the calculation type. The formula text is rebuilt from the source channels that
 * name a physical channel, their sign handling and the type. The child groups call back GetMeasure
 * and GetChannelId to find their units.
 */
namespace LordeNo.Logic
{
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization.Setup;
    using LordeNo.Localization.UI;
    using LordeNo.Localization;

    /// <summary>
    /// Proxy for a LordeNo channel calculation
    /// </summary>
    public class CalculationProxy : TransmitterItemContainerBase
    {
        private readonly CalculationChannelProxy m_CalculationChannelProxy;
        /// <summary>
        /// Physical channel ids; they set how many source channels stay editable and which source
        /// channels appear in the formula.
        /// </summary>
        private readonly IEnumerable<string> m_PhysicalChannelsList;

        private readonly ICalculation m_SourceCalculation;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// Filled by Initialize in the order of the source calculation's channels; that order is
        /// also the order of terms in the formula.
        /// </summary>
        private IList<CalculationSourceChannelProxy> m_SourceChannels;
        private TransmitterValue<ECalculationType> m_CalculationType;
        private TransmitterValue<string> m_CalculationFunction;
        private TransmitterValue<bool> m_IsMean;
        private TransmitterValue<bool> m_IgnoreFailInput;
        private CalculationScalingProxy m_Scaling;
        private CalculationLowCutProxy m_LowCutValues;
        private CalculationHighClip m_HighClipValues;

        /// <summary>
        /// Constructor, initializes the proxy
        /// </summary>
        /// <param name="container">The containing channel proxy</param>
        /// <param name="nameLocalizationInfo">The name localization information</param>
        /// <param name="channelId">id for the channel</param>
        /// <param name="sourceCalculation">Associated calculation from calculation channel </param>
        /// <param name="physicalChannelsList">The physical channels collection</param>
        /// <param name="unitSelector">The unit selector</param>
        public CalculationProxy(
            CalculationChannelProxy container,
            LocalizationInfo nameLocalizationInfo,
            string channelId,
            ICalculation sourceCalculation,
            IEnumerable<string> physicalChannelsList,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_CalculationChannelProxy = container;
            m_SourceCalculation = sourceCalculation;
            m_PhysicalChannelsList = physicalChannelsList;
            m_UnitSelector = unitSelector;
            ChannelId = channelId;

            // Cleared before Initialize adds the child items.
            IsChanged = false;

            Initialize();
        }

		/// <summary>
        /// Gets the channel id of this calculation
        /// </summary>
        public string ChannelId { get; private set; }

		 /// <summary>
        /// Gets the calculation source channels of this measure
        /// </summary>
        public IEnumerable<CalculationSourceChannelProxy> SourceChannels
        {
            get { return m_SourceChannels; }
        }
		
        /// <summary>
        /// Gets the calculation type of this measure
        /// </summary>
        public TransmitterValue<ECalculationType> CalculationType
        {
            get { return m_CalculationType; }
        }

		/// <summary>
        /// Gets the calculation function
        /// </summary>
        public TransmitterValue<string> CalculationFunction
        {
            get { return m_CalculationFunction; }
        }

        /// <summary>
        /// Gets ignore fail input flag
        /// </summary>
        public TransmitterValue<bool> IgnoreFailInput
        {
            get { return m_IgnoreFailInput; }
        }

		/// <summary>
        /// Gets if the calculation is mean
        /// </summary>
        public TransmitterValue<bool> IsMean
        {
            get { return m_IsMean; }
        }

        /// <summary>
        /// Gets the scaling proxy
        /// </summary>
        public CalculationScalingProxy Scaling
        {
            get { return m_Scaling; }
        }

        /// <summary>
        /// Gets the low cut values proxy
        /// </summary>
        public CalculationLowCutProxy LowCutValues
        {
            get { return m_LowCutValues; }
        }

        /// <summary>
        /// Gets the high clip values proxy
        /// </summary>
        public CalculationHighClip HighClipValues
        {
            get { return m_HighClipValues; }
        }

		/// <summary>
		/// Get the measure of the calculation
		/// </summary>
		internal EPrimaryResultId GetMeasure()
		{
			// Measure of the parent calculation channel; the scaling, low cut and high clip
			// proxies use it to pick their units.
			return m_CalculationChannelProxy.GetMeasure();
		}

		/// <summary>
		/// Get the channel id
		/// </summary>
		internal string GetChannelId()
		{
			// Returns the parent channel proxy's ChannelId, not the ChannelId this proxy received
			// in its constructor.
			return m_CalculationChannelProxy.ChannelId;
		}

        private void Initialize()
        {
            m_SourceChannels = new List<CalculationSourceChannelProxy>();

            // Source channel numbering starts at 1 and gives each source channel proxy its display
            // index.
            int i = 1;
            foreach (ISourceChannel source in m_SourceCalculation.SourceChannels)
            {
                // Only the first N source channels are editable, where N is the number of physical
                // channels; with 3 physical channels, source channel 4 and later are read-only.
                // Count() is evaluated again on every pass of the loop.
                var readOnly = i > m_PhysicalChannelsList.Count();

                // i.ToString() is evaluated here, so each proxy keeps its own number and the
                // lambda captures only the localized text.
                var info = new LocalizationInfo(() => Setup.CalculationSourceChannelContainer, i.ToString());
                var sourceChannel = new CalculationSourceChannelProxy(this, info, source, readOnly);
                m_SourceChannels.Add(sourceChannel);
                this.AddItem(sourceChannel);
                i++;
            }

            // Created before the flag and formula values because their getters read
            // m_CalculationType.Value.
            m_CalculationType = new TransmitterValue<ECalculationType>(
                this,
                Localization.ChannelCalculationCalculationType,
                m_SourceCalculation.CalculationType);

            // The default comes from the source flag, while the getter GetIsMean ignores the
            // source value for every type except SpecialCalculation.
            m_IsMean = new TransmitterValue<bool>(
                this,
                Localization.ChannelCalculationCalculationIsMean,
                GetIsMean,
                b =>
                {
                    m_SourceCalculation.IsMean.Value = b;
                },
                m_SourceCalculation.IsMean.DefaultValue);

            m_IgnoreFailInput = new TransmitterValue<bool>(
                this,
                Localization.ChannelCalculationCalculationIgnoreFailInputs,
                GetIgnoreFailInputs,
                b =>
                {
                    m_SourceCalculation.IsIgnoreFailInput.Value = b;
                },
                m_SourceCalculation.IsIgnoreFailInput.DefaultValue);
            
            // No default is passed; the text is computed by GetCalibrationFunction and written to
            // the source's CalculationFunction.
            m_CalculationFunction = new TransmitterValue<string>(
                this,
                Localization.ChannelCalculationCalculationFunction,
                GetCalibrationFunction,
                SetCalibrationFunction);

            this.AddItem(m_CalculationType);
            this.AddItem(m_CalculationFunction);
            this.AddItem(m_IsMean);
            this.AddItem(m_IgnoreFailInput);

            // The three groups get this proxy as their container, so they resolve their units
            // through GetMeasure and GetChannelId.
            var scalingInfo = new LocalizationInfo(() => Setup.CalculationScaling);
            m_Scaling = new CalculationScalingProxy(this, scalingInfo, m_SourceCalculation, m_UnitSelector);
            var lowInfo = new LocalizationInfo(() => UI.SetupViewCalculationViewLowCut);
            m_LowCutValues = new CalculationLowCutProxy(this, lowInfo, m_SourceCalculation, m_UnitSelector);
            var highInfo = new LocalizationInfo(() => UI.SetupViewCalculationViewHighClip);
            m_HighClipValues = new CalculationHighClip(this, highInfo, m_SourceCalculation, m_UnitSelector);

            this.AddItem(m_Scaling);
            this.AddItem(m_LowCutValues);
            this.AddItem(m_HighClipValues);
        }

        private bool GetIsMean()
        {
            // Any type other than SpecialCalculation counts as a mean; only SpecialCalculation
            // takes the flag from the source calculation.
            return m_CalculationType.Value != ECalculationType.SpecialCalculation || m_SourceCalculation.IsMean.Value;
        }

        private bool GetIgnoreFailInputs()
        {
            // SpecialCalculation uses the source flag, MeanWithAnd never ignores failed inputs,
            // and every other type does.
            if (m_CalculationType.Value == ECalculationType.SpecialCalculation)
            {
                return m_SourceCalculation.IsIgnoreFailInput.Value;
            }
             
            if (ECalculationType.MeanWithAnd == m_CalculationType.Value)
            {
                return false;
            }

            return true;
        }

        private string GetCalibrationFunction()
        {
            // Builds a readable formula from the source channels. Example: type
            // SpecialCalculation, not mean, with physical channels A (no sign change), B
            // (NegateValue) and C (ForcePositiveValue), gives "A - B + |C|".
            string calcFct = string.Empty;
            int calcChannelNr = 0;
            foreach (var calcSourceChannelproxy in m_SourceChannels)
            {
                // Source channels whose id is not a physical channel id are skipped and are not
                // counted in calcChannelNr.
                if (m_PhysicalChannelsList.Contains(calcSourceChannelproxy.ChannelId.Value))
                {
                    var signedChannel = calcSourceChannelproxy.ChannelId.Value;

                    // Sign handling changes the text only for SpecialCalculation; other types use
                    // the bare channel id, and any sign handling value not listed below also keeps
                    // it.
                    if (m_CalculationType.Value == ECalculationType.SpecialCalculation)
                    {
                        switch(calcSourceChannelproxy.SignHandling.Value)
                        {
                            case ESignHandlingType.NegateValue:
                                signedChannel = string.Format("- {0}", calcSourceChannelproxy.ChannelId.Value);
                                break;
                            case ESignHandlingType.ForcePositiveValue:
                                signedChannel = string.Format("|{0}|", calcSourceChannelproxy.ChannelId.Value);
                                break;
                            case ESignHandlingType.ForceNegativeValue:
                                signedChannel = string.Format("- |{0}|", calcSourceChannelproxy.ChannelId.Value);
                                break;
                        }
                    }

                    // A term that begins with "-" is joined with a space only, so it reads as a
                    // subtraction; any other term is joined with " + ".
                    calcFct = calcFct.Length == 0
                        ? signedChannel
                        : string.Format(signedChannel.StartsWith("-") ? "{0} {1}" : "{0} + {1}", calcFct, signedChannel);

                    calcChannelNr++;
                }
            }

            // When no source channel is physical, an empty string is returned, with no parentheses
            // or divisor.
            if (string.IsNullOrWhiteSpace(calcFct))
            {
                return calcFct;
            }

            // && binds before ||, so SpecialCalculation is wrapped only when IsMean is true, while
            // the two mean types always are. A formula of a single character is not wrapped.
            if (ECalculationType.MeanWithAnd == m_CalculationType.Value || ECalculationType.MeanWithOr == m_CalculationType.Value ||
                m_CalculationType.Value == ECalculationType.SpecialCalculation && this.m_IsMean.Value)
            {
                if (calcFct.Length > 1)
                {
                    calcFct = string.Format("({0})", calcFct);
                }
            }

            // MeanWithAnd divides by the count of channels used, so A and B give "(A + B) / 2";
            // MeanWithOr divides by "n"; types not listed keep the plain sum.
            switch (m_CalculationType.Value)
            {
                case ECalculationType.MeanWithAnd:
                    calcFct = string.Format("{0} / {1}", calcFct, calcChannelNr);
                    break;
                case ECalculationType.MeanWithOr:
                    calcFct = string.Format("{0} / n", calcFct);
                    break;
                case ECalculationType.SpecialCalculation:
                    if (m_IsMean.Value)
                    {
                        // For a mean SpecialCalculation, ignoring failed inputs divides by "n",
                        // and otherwise by the count of channels used.
                        calcFct = m_IgnoreFailInput.Value
                            ? string.Format("{0} / n", calcFct)
                            : string.Format("{0} / {1}", calcFct, calcChannelNr);
                    }

                    break;
            }

            return calcFct;
        }

        private void SetCalibrationFunction(string value)
        {
            // Stores the text on the source; GetCalibrationFunction builds its text from the
            // source channels and does not read this property back.
            m_SourceCalculation.CalculationFunction.Value = value;
        }
    }
}
