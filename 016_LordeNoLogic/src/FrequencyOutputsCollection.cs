/*
 * Builds a container of frequency outputs from the process outputs: each output of type Frequency
 * becomes a FrequencyOutput model that is kept in a private list and also registered with the base
 * container through AddItem. The list is exposed as FrequencyOutputs, and
 * FrequenceOutputWithKFactor picks one entry from it.
 */
using static LordeNo.Definitions.Channels;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Pins;
using System.Linq;

namespace LordeNo.Logic {
	public class FrequencyOutputsCollection : TransmitterItemContainerBase, ILogicFrequencyOutputs, IEditState {
		public FrequencyOutputsCollection(
			ITransmitterItemContainer container, 
			LocalizationInfo nameLocalizationInfo,
			System.Collections.Generic.IEnumerable<IProcessOutput> processOutputs, 
			LogicSetup logicSetup, 
			ITransmitterValue<bool> isHpiMeasure,
			MeasurementTasksCollection measurementTasks
		)
			: base(container,  nameLocalizationInfo, true) {
            m_FrequencyOutputs = new System.Collections.Generic.List<ILogicCurrVoltFreqOutput>();
			foreach (var processOutput in processOutputs) {
				// Only the Frequency case is handled, so process outputs of any other type are
				// skipped without error.
				switch (processOutput.OutputType) {
					case EProcessOutputType.Frequency:
                        var fo = new LordeNo.Logic.Models.Setup.Pins.FrequencyOutput(this, processOutput, logicSetup, isHpiMeasure, measurementTasks);
						m_FrequencyOutputs.Add(fo);
						AddItem(fo);
						break;
				}
			}
		}

        /// <summary>
        /// Returns the internal list itself, not a copy, so changes made through it also change
        /// this collection's list.
        /// </summary>
        public System.Collections.Generic.IList<ILogicCurrVoltFreqOutput> FrequencyOutputs { get { return m_FrequencyOutputs; } }

        // ergibt Frequenzausgang1, wenn nur 1 HPI-Freqenzausgang vorhanden, ansonsten HPI-Freqenzausgang_Millihertz, wenn vorhanden, damit der Umrechnungsfaktor als der richtige angesehen wird
        public ILogicCurrVoltFreqOutput FrequenceOutputWithKFactor {
            get {
                if (m_FrequencyOutputs.Count == 0)
                    return null;
                ILogicCurrVoltFreqOutput frequencyOutput = m_FrequencyOutputs
                    .FirstOrDefault(fo => CalculationChannels.Contains(fo.Source.ChannelId.Value));
                if (null == frequencyOutput) {
                    // With no calculation-channel match there is no unambiguous choice unless
                    // exactly one output exists. For example, two non-matching outputs give null,
                    // while a single output is returned as the fallback.
                    if (m_FrequencyOutputs.Count > 1)
                        return null;
                    frequencyOutput = m_FrequencyOutputs[0];
                }
                return frequencyOutput;
            }
        }

		private readonly System.Collections.Generic.List<ILogicCurrVoltFreqOutput> m_FrequencyOutputs;
	}
}
