using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Models.Setup
{
	/// <summary>
	/// Upper limits for positive and negative calculated values, each with a clipping mode that
	/// decides the handling of values beyond the limit.
	/// </summary>
	public class CalculationHighClipFacade : TransmitterItemContainerBase, ICalculationHighClipValues
	{
		private readonly TransmitterValueFacade m_PositiveValues;
		private readonly TransmitterValueFacade m_NegativeValues;
		private readonly TransmitterValueFacade<EClippingModeType> m_PositiveValuesClippingMode;
		private readonly TransmitterValueFacade<EClippingModeType> m_NegativeValuesClippingMode;

		public CalculationHighClipFacade(CalculationFacade container,
				LocalizationInfo nameLocalizationInfo,
				CalculationHighClip calculationHighClip)
			: base(container, nameLocalizationInfo, true)
		{
			m_PositiveValues = new TransmitterValueFacade(this,
				calculationHighClip.PositiveValues);
			m_NegativeValues = new TransmitterValueFacade(this,
				calculationHighClip.NegativeValues);
			m_PositiveValuesClippingMode = new TransmitterValueFacade<EClippingModeType>(this,
				calculationHighClip.PositiveValuesClippingMode);
			m_NegativeValuesClippingMode = new TransmitterValueFacade<EClippingModeType>(this,
				calculationHighClip.NegativeValuesClippingMode);
			AddItem(m_PositiveValues);
			AddItem(m_NegativeValues);
			AddItem(m_PositiveValuesClippingMode);
			AddItem(m_NegativeValuesClippingMode);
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
		/// Gets the clipping mode for the positive values.
		/// Determines what to do, if the positive values are out of range.
		/// </summary>
		public ITransmitterValue<EClippingModeType> PositiveValuesClippingMode
		{
			get { return m_PositiveValuesClippingMode; }
		}
		/// <summary>
		/// Gets the clipping mode for the negative values.
		/// Determines what to do, if the nagetive values are out of range.
		/// </summary>
		public ITransmitterValue<EClippingModeType> NegativeValuesClippingMode
		{
			get { return m_NegativeValuesClippingMode; }
		}

		/// <summary>
		/// Only the limit values carry a unit; the clipping modes stay unchanged when the measure
		/// unit changes.
		/// </summary>
		internal void UpdateUnitDependsOnMeasureUnit()
		{
			m_NegativeValues.UpdateUnits();
			m_PositiveValues.UpdateUnits();
		}
	}
}
