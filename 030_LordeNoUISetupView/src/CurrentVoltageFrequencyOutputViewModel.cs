/*
 * Presents one current, voltage or frequency output for the setup view: its pulses-per-unit
 * scaling and an idle-state choice whose two option labels show the scaling minimum and maximum
 * with units. Handlers on OutputMin and OutputMax rebuild those labels on every change.
 * UnsubscribeEvents detaches those handlers first, then the child view models, then the base
 * class.
 */
using System;
using System.Text;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
	public class CurrentVoltageFrequencyOutputViewModel : OutputViewModelBase
	{

		public CurrentVoltageFrequencyOutputViewModel(ILogicCurrVoltFreqOutput output, bool isFirstOutput, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode, bool isHartModuleOutput)
			: base(output, output, isFirstOutput, measurementTasks, hpiMode, isHartModuleOutput)
		{
			m_Output = output;

			PulsesPerUnit = new TransmitterValueGppViewModel(output.Scaling.PulsesPerUnit);
			IdleState = new TransmitterValueBoolForTwoConsumersViewModel(output.IdleStateIsNormallyMin, GetMinValue(), GetMaxValue(), output.Name);

			Subscribe();
		}

		public TransmitterValueGppViewModel PulsesPerUnit { get; private set; }
		public TransmitterValueBoolForTwoConsumersViewModel IdleState { get; private set; }

		public override void UnsubscribeEvents()
		{
			Unsubscribe();

			PulsesPerUnit.UnsubscribeEvents();
			IdleState.UnsubscribeEvents();

			base.UnsubscribeEvents();
		}


		/// <summary>
		/// Kept so the scaling events can be detached later and the idle-state labels recomputed.
		/// </summary>
		private readonly ILogicCurrVoltFreqOutput m_Output;

		private void OnOutputMinChanged(object sender, EventArgs e)
		{
			IdleState.LocalizedNameFirstConsumer = GetMinValue();
		}
		private void OnOutputMaxChanged(object sender, EventArgs e)
		{
			IdleState.LocalizedNameSecondConsumer = GetMaxValue();
		}

		private void Subscribe()
		{
			// Removing first means a repeated Subscribe call cannot attach the handlers twice.
			Unsubscribe();

			m_Output.Scaling.OutputMin.ValueChanged += OnOutputMinChanged;
			m_Output.Scaling.OutputMax.ValueChanged += OnOutputMaxChanged;
		}

		private void Unsubscribe()
		{
			m_Output.Scaling.OutputMin.ValueChanged -= OnOutputMinChanged;
			m_Output.Scaling.OutputMax.ValueChanged -= OnOutputMaxChanged;
		}


		private string GetMinValue()
		{
			var outputMin = m_Output.Scaling.OutputMin;
			var unit = GetUnitString();
			var formatedValueString = GetFormatedValueString(outputMin);

			// The formatted value already ends with a space, so value and unit are separated by
			// two spaces; with an empty unit the label keeps trailing spaces.
			var minValue = string.Format("{0} {1}", formatedValueString, unit);
			return minValue;
		}

		private string GetMaxValue()
		{
			var outputMax = m_Output.Scaling.OutputMax;
			var unit = GetUnitString();
			var formatedValueString = GetFormatedValueString(outputMax);

			var maxValue = string.Format("{0} {1}", formatedValueString, unit);
			return maxValue;
		}

		private static string GetFormatedValueString(ITransmitterValue transmitterValue)
		{
			var unit = transmitterValue.Unit;

			var decimalPlaces = unit != null ? unit.DecimalPlaces : 0;
			// Builds one "0" per decimal place; with 2 places the pattern becomes {0:0.00}, so
			// 3.14159 prints as 3.14.
			var zerosBuilder = new StringBuilder().Insert(0, "0", decimalPlaces);
			// The cast requires a double-typed value, and string.Format uses the current culture's
			// decimal separator.
			var format = string.Format("{0:0." + zerosBuilder + "} ", ((ITransmitterValue<double>)transmitterValue).Value);
			return format;
		}

		private string GetUnitString()
		{
			Contracts.Common.IUnit unit = null;
			switch (m_Output.ProcessOutputKind)
			{
				case EProcessOutputType.Frequency:
					unit = Units.GetDefaultGPPUnit(Contracts.Common.GPP.Frequency);
					break;
				case EProcessOutputType.CurrentLoop:
					unit = Units.GetDefaultGPPUnit(Contracts.Common.GPP.Current);
					break;
				case EProcessOutputType.Voltage:
					unit = Units.GetDefaultGPPUnit(Contracts.Common.GPP.Voltage);
					break;
			}

			// An output kind outside the three handled cases yields an empty unit string instead
			// of a localized lookup.
			if (unit == null)
			{
				return string.Empty;
			}

			return Localizator.GetGPPUnit(unit);
		}
	}
}
