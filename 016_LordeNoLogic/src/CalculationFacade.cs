/*
 * Holds the calculation settings of one channel: one source-channel facade per source proxy, the
 * calculation type, mean and ignore-failed-input flags, the formula string, and the scaling,
 * low-cut and high-clip parts. The formula is not edited directly. GetCalculationFunction rebuilds
 * it from the source slots and flags, and rules rerun it whenever the type or either flag changes,
 * while each source facade reruns it when its id or sign changes. Further rules lock the mean
 * options unless the type is SpecialCalculation, and force IgnoreFailInput on for MeanWithOr.
 * UpdateValuesDependsOnMeasureUnit passes a unit refresh down to the three sub-containers.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup;
using UI = LordeNo.Localization.UI;

namespace LordeNo.Logic
{
	public class CalculationFacade : TransmitterItemContainerBase,
			ILogicCalculation, IEditState
	{
		private readonly IList<CalculationSourceChannelFacade> m_SourceChannels =
			new List<CalculationSourceChannelFacade>();
		private readonly IEnumerable<string> m_PhysicalChannelsList;
		private readonly TransmitterValueFacade<ECalculationType> m_CalculationType;
		private readonly TransmitterValueFacade<string> m_CalculationFunction;
		private readonly TransmitterValueFacade<bool> m_IsMean;
		private readonly TransmitterValueFacade<bool> m_IgnoreFailInput;
		private readonly CalculationScalingFacade m_Scaling;
		private readonly CalculationLowCutFacade m_LowCutValues;
		private readonly CalculationHighClipFacade m_HighClipValues;

		public CalculationFacade(
			ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			CalculationProxy channelCalculation, IEnumerable<string> physicalChannelsList)
			: base(container, nameLocalizationInfo, true)
		{
			m_PhysicalChannelsList = physicalChannelsList;
			ChannelId = channelCalculation.ChannelId;

			// Slots are labelled from 1, so the first source appears as "1". The index is turned
			// into text right away, so each label keeps its own number.
			var index = 1;
			foreach (var sourceChannel in channelCalculation.SourceChannels)
			{
				var localization = new LocalizationInfo(
					() => Setup.CalculationSourceChannelContainer,
					index.ToString());

				var channelSource = new CalculationSourceChannelFacade(this,
					localization, sourceChannel);

				m_SourceChannels.Add(channelSource);
				AddItem(channelSource);
				index++;
			}

			// Initialize internal value - materialized it!
			m_CalculationType = new TransmitterValueFacade<ECalculationType>(this,
				channelCalculation.CalculationType);
			m_IsMean = new TransmitterValueFacade<bool>(this, channelCalculation.IsMean);
			m_IgnoreFailInput = new TransmitterValueFacade<bool>(this, channelCalculation.IgnoreFailInput);
			m_CalculationFunction = new TransmitterValueFacade<string>(this,
				channelCalculation.CalculationFunction);

			AddItem(m_CalculationType);
			AddItem(m_CalculationFunction);
			AddItem(m_IsMean);
			AddItem(m_IgnoreFailInput);

			var scalingLocalization = new LocalizationInfo(
				() => Setup.CalculationScaling);
			var lowCutLocalization = new LocalizationInfo(
				() => UI.UI.SetupViewCalculationViewLowCut);
			var highClipLocalization = new LocalizationInfo(
				() => UI.UI.SetupViewCalculationViewHighClip);

			m_Scaling = new CalculationScalingFacade(this,
				scalingLocalization, channelCalculation.Scaling);
			m_LowCutValues = new CalculationLowCutFacade(this,
				lowCutLocalization, channelCalculation.LowCutValues);
			m_HighClipValues = new CalculationHighClipFacade(this,
				highClipLocalization, channelCalculation.HighClipValues);

			AddItem(m_Scaling);
			AddItem(m_LowCutValues);
			AddItem(m_HighClipValues);
		}

		#region ILogicCalculation Members

		public string ChannelId { get; private set; }

		public IEnumerable<ICalculationSource> SourceChannels
		{
			get { return m_SourceChannels; }
		}

		public ITransmitterValue<ECalculationType> CalculationType
		{
			get
			{
				return m_CalculationType;
			}
		}

		public ITransmitterValue<string> CalculationFunction
		{
			get
			{
				return m_CalculationFunction;
			}
		}

		public ITransmitterValue<bool> IgnoreFailInput
		{
			get
			{
				return m_IgnoreFailInput;
			}
		}

		public ITransmitterValue<bool> IsMean
		{
			get
			{
				return m_IsMean;
			}
		}

		public ICalculationScaling Scaling
		{
			get
			{
				return m_Scaling;
			}
		}

		public ICalculationLowCutValues LowCutValues
		{
			get
			{
				return m_LowCutValues;
			}
		}

		public ICalculationHighClipValues HighClipValues
		{
			get
			{
				return m_HighClipValues;
			}
		}

		#endregion

		/// <summary>
		/// This class's rules are registered before those of the base class.
		/// </summary>
		public override void AddRules()
		{
			AddAllRules();
			base.AddRules();
		}

		internal void UpdateValuesDependsOnMeasureUnit()
		{
			m_Scaling.UpdateUnitDependsOnMeasureUnit();
			m_HighClipValues.UpdateUnitDependsOnMeasureUnit();
			m_LowCutValues.UpdateUnitDependsOnMeasureUnit();
		}

		internal void UpdateCalculationFunction()
		{
			m_CalculationFunction.Value = GetCalculationFunction();
		}

		/// <summary>
		/// Builds a readable formula from the slots whose ids are in the physical-channel list. For
		/// example, with slots A (KeepSign), B (NegateValue) and "-", SpecialCalculation, IsMean
		/// true and IgnoreFailInput false, the parts are "A" and "- B". They join to "A - B", the
		/// count is 2, wrapping gives "(A - B)" and the result is "(A - B) / 2".
		/// </summary>
		private string GetCalculationFunction()
		{
			string result = string.Empty;

			var index = 0;
			foreach (var sourceChannel in m_SourceChannels)
			{
				// A slot whose id is not in the list, such as one left at "-", is skipped and not
				// counted in index, so the divisor only counts used slots.
				if (!m_PhysicalChannelsList.Contains(sourceChannel.ChannelId.Value))
				{
					continue;
				}

				var value = sourceChannel.ChannelId.Value;

				// Sign markup is applied only for SpecialCalculation; with any other type, and
				// with KeepSign, the bare id is used.
				if (ECalculationType.SpecialCalculation == m_CalculationType.Value)
				{
					switch (sourceChannel.SignHandling.Value)
					{
						case ESignHandlingType.NegateValue:
							value = string.Format("- {0}", sourceChannel.ChannelId.Value);
							break;
						case ESignHandlingType.ForceNegativeValue:
							value = string.Format("- |{0}|", sourceChannel.ChannelId.Value);
							break;
						case ESignHandlingType.ForcePositiveValue:
							value = string.Format("|{0}|", sourceChannel.ChannelId.Value);
							break;
					}
				}

				// A part that already starts with "-" (NegateValue or ForceNegativeValue) is
				// joined with a space instead of " + ", so the result reads "A - B" and not "A + -
				// B".
				result = result.Length == 0 ? value : string.Format(
					value.StartsWith("-") ? "{0} {1}" : "{0} + {1}",
					result, value);

				index++;
			}

			// With no usable slots, the empty string is returned and no divisor is added.
			if (string.IsNullOrWhiteSpace(result))
			{
				return result;
			}

			if (ECalculationType.MeanWithAnd == m_CalculationType.Value
				|| ECalculationType.MeanWithOr == m_CalculationType.Value
				|| ECalculationType.SpecialCalculation == m_CalculationType.Value && m_IsMean.Value)
			{
				// A one-character formula is left without parentheses.
				if (result.Length > 1)
				{
					result = string.Format("({0})", result);
				}
			}

			// MeanWithAnd divides by the count of used slots, and MeanWithOr by the literal "n".
			// SpecialCalculation divides only when IsMean is set, using "n" if failed inputs are
			// ignored and the count otherwise. Any other type keeps the plain sum.
			switch (m_CalculationType.Value)
			{
				case ECalculationType.MeanWithAnd:
					result = string.Format("{0} / {1}", result, index);
					break;
				case ECalculationType.MeanWithOr:
					result = string.Format("{0} / n", result);
					break;
				case ECalculationType.SpecialCalculation:
					if (m_IsMean.Value)
					{
						result = m_IgnoreFailInput.Value
							? string.Format("{0} / n", result)
							: string.Format("{0} / {1}", result, index);
					}
					break;
			}
			return result;
		}

		private void AddAllRules()
		{
			// Changing the mean flag, the ignore flag or the type rebuilds the formula, because
			// each of them changes the output.
			Rule.Watch(m_IsMean, m_IgnoreFailInput, m_CalculationType)
				.Do(m_CalculationFunction,
				item => UpdateCalculationFunction());

			Rule.IfRelevantAndEqualsNot(m_CalculationType,
					ECalculationType.SpecialCalculation)
				.SetReadOnly(m_IsMean);

			Rule.IfRelevantAndEqualsNot(m_CalculationType,
					ECalculationType.SpecialCalculation)
				.SetReadOnly(m_IgnoreFailInput);

			Rule.IfRelevantAndTrue(m_IsMean)
				.SetRelevant(m_IgnoreFailInput);

			// MeanWithOr always ignores failed inputs, which matches its "/ n" divisor above.
			Rule.IfRelevantAndEquals(m_CalculationType,
				ECalculationType.MeanWithOr)
				.SetTrue(m_IgnoreFailInput);
		}
	}
}
