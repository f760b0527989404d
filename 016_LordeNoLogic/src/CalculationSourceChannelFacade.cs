/*
 * Represents one source slot of a calculation, made of a channel id and a sign-handling choice.
 * Both values start out relevant and editable. Rules then limit them by the parent's calculation
 * type, and any change to either one rebuilds the parent's formula string.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
	public class CalculationSourceChannelFacade : TransmitterItemContainerBase,
			ICalculationSource, IEditState
	{
		private readonly CalculationFacade m_ChannelCalculation;
		private readonly CalculationSourceChannelProxy m_Source;
		private TransmitterValueFacade<string> m_ChannelId;
		private TransmitterValueFacade<ESignHandlingType> m_SignHandling;

		internal CalculationSourceChannelFacade(CalculationFacade container,
			LocalizationInfo nameLocalizationInfo, CalculationSourceChannelProxy source)
			: base(container, nameLocalizationInfo, true)
		{
			m_ChannelCalculation = container;
			m_Source = source;
			Initialize();
		}

		public ITransmitterValue<string> ChannelId
		{
			get
			{
				return m_ChannelId;
			}
		}

		public ITransmitterValue<ESignHandlingType> SignHandling
		{
			get
			{
				return m_SignHandling;
			}
		}


		#region ™Initialize & Setup

		private void Initialize()
		{
			// Initialize internal value - materialized it!
			m_ChannelId = new TransmitterValueFacade<string>(this, m_Source.ChannelId);
			m_SignHandling = new TransmitterValueFacade<ESignHandlingType>(this, m_Source.SignHandling);
			
			// Both values start relevant and editable, so the rules added later are the only thing
			// that restricts them.
			m_ChannelId.IsIrrelevant = false;
			m_ChannelId.IsReadOnly = false;
			m_SignHandling.IsIrrelevant = false;
			m_SignHandling.IsReadOnly = false;

			AddItem(m_ChannelId);
			AddItem(m_SignHandling);
		}

		/// <summary>
		/// Here the base rules are added first, unlike in CalculationFacade and
		/// CalculationScalingFacade.
		/// </summary>
		public override void AddRules()
		{
			base.AddRules();

			Rule.IfRelevantAndEquals(m_ChannelCalculation.CalculationType,
					ECalculationType.SpecialCalculation)
				.SetRelevant(m_SignHandling);

			// Outside SpecialCalculation, both the id and the sign are locked, so these slots are
			// set only in code, for example by SetSourceChannels.
			Rule.IfRelevantAndEqualsNot(m_ChannelCalculation.CalculationType,
					ECalculationType.SpecialCalculation)
				.SetReadOnly(m_SignHandling, m_ChannelId);


			// The parent's formula depends on each slot's id and sign, so it is rebuilt whenever
			// either one changes.
			Rule.Watch(m_ChannelId, m_SignHandling)
				.Do(m_ChannelCalculation.CalculationFunction,
				item => m_ChannelCalculation.UpdateCalculationFunction());
		}

		#endregion
	}
}
