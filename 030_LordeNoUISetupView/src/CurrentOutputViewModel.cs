/*
 * Adds a current output type setting, read from the logic output, to the shared output view model,
 * and releases it before the base class releases its own subscriptions.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
	public class CurrentOutputViewModel : CurrentVoltageFrequencyOutputViewModel
	{
		public CurrentOutputViewModel(ILogicCurrVoltFreqOutput output, bool isFirstOutput, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode, bool isHartModuleOutput)
			: base(output, isFirstOutput, measurementTasks, hpiMode, isHartModuleOutput)
		{
			// The output must also implement ILogicCurrentOutput, or currentOutput is null when it
			// is read on the next line.
			var currentOutput = output as ILogicCurrentOutput;

			CurrentOutputType = new TransmitterValueEnumViewModel<ECurrentOutputType>(currentOutput.OutputType);
		}

		public TransmitterValueEnumViewModel<ECurrentOutputType> CurrentOutputType { get; private set; }

		public override void UnsubscribeEvents()
		{
			CurrentOutputType.UnsubscribeEvents();

			base.UnsubscribeEvents();
		}
	}
}
