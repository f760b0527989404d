/*
 * Exposes a calculation's linear scaling (an enable flag, slope and offset) as value facades under
 * the parent CalculationFacade. Its rules make the enable flag read-only unless the parent's type
 * is SpecialCalculation, and make slope and offset relevant only while scaling is enabled.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
	public class CalculationScalingFacade : TransmitterItemContainerBase,
			ICalculationScaling
	{
		private readonly CalculationFacade m_Container;
		private readonly TransmitterValueFacade<bool> m_IsEnabled;
		private readonly TransmitterValueFacade m_Slope;
		private readonly TransmitterValueFacade m_Offset;

		public CalculationScalingFacade(
			CalculationFacade container,
			LocalizationInfo nameLocalizationInfo,
			CalculationScalingProxy calculationScaling)
			: base(container, nameLocalizationInfo, true)
		{
			// The parent is kept so the rules can refer to its CalculationType.
			m_Container = container;
			// Initialize internal value - materialized it!
			m_IsEnabled = new TransmitterValueFacade<bool>(this, calculationScaling.IsEnabled);
			m_Slope = new TransmitterValueFacade(this, calculationScaling.Slope);
			m_Offset = new TransmitterValueFacade(this, calculationScaling.Offset);
			AddItem(m_IsEnabled);
			AddItem(m_Slope);
			AddItem(m_Offset);
		}

		public ITransmitterValue<bool> IsEnabled
		{
			get
			{
				return m_IsEnabled;
			}
		}

		public ITransmitterValue Slope
		{
			get
			{
				return m_Slope;
			}
		}

		public ITransmitterValue Offset
		{
			get
			{
				return m_Offset;
			}
		}

		public override void AddRules()
		{
			AddAllRules();
			base.AddRules();
		}

		/// <summary>
		/// Only the offset has its units refreshed here; the slope is left alone.
		/// </summary>
		internal void UpdateUnitDependsOnMeasureUnit()
		{
			m_Offset.UpdateUnits();
		}

		private void AddAllRules()
		{
			Rule.IfRelevantAndEqualsNot(m_Container.CalculationType,
					ECalculationType.SpecialCalculation)
				.SetReadOnly(m_IsEnabled);

			Rule.IfRelevantAndTrue(m_IsEnabled)
				.SetRelevant(m_Slope, m_Offset);
		}
	}
}
