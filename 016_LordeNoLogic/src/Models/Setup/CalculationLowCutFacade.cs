/*
 * Wraps a calculation's positive and negative low-cut values as value facades under a
 * CalculationFacade. When the measure unit changes, CalculationFacade calls
 * UpdateUnitDependsOnMeasureUnit, which refreshes the units of both values.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Models.Setup
{
	public class CalculationLowCutFacade : TransmitterItemContainerBase, ICalculationLowCutValues
	{
		private readonly TransmitterValueFacade m_PositiveValues;
		private readonly TransmitterValueFacade m_NegativeValues;

		public CalculationLowCutFacade(CalculationFacade container,
				LocalizationInfo nameLocalizationInfo,
				CalculationLowCutProxy calculationLowCut)
			: base(container, nameLocalizationInfo, true)
		{
			m_PositiveValues = new TransmitterValueFacade(this,
				calculationLowCut.PositiveValues);
			m_NegativeValues = new TransmitterValueFacade(this,
				calculationLowCut.NegativeValues);
			AddItem(m_PositiveValues);
			AddItem(m_NegativeValues);
		}

		/// <summary>
		/// Gets the value for the positive values.
		/// </summary>
		public ITransmitterValue PositiveValues
		{
			get { return m_PositiveValues; }
		}
		/// <summary>
		/// Gets the value for the negative values.
		/// </summary>
		public ITransmitterValue NegativeValues
		{
			get { return m_NegativeValues; }
		}

		/// <summary>
		/// Both values have their units refreshed, negative first, then positive.
		/// </summary>
		internal void UpdateUnitDependsOnMeasureUnit()
		{
			m_NegativeValues.UpdateUnits();
			m_PositiveValues.UpdateUnits();
		}
	}
}
