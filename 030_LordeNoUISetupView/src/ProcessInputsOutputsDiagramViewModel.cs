/*
 * Groups the three diagram parts that show a measurement task's process side: process inputs,
 * process outputs and input triggers. The main constructor passes the shared inputs model and
 * value provider to both the inputs part and the triggers part. Fieldbus settings and device
 * description go to the inputs and outputs parts. Linkages go only to the inputs part, and used
 * channel ids only to the outputs part.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class ProcessInputsOutputsDiagramViewModel : NotifyBase
    {
        public ProcessInputsOutputsDiagramViewModel(ILogicProcessInputs logicInputs, ILogicProcessOutputs logicOutputs, ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels, IEnumerable<ILogicInputLinkage> linkages)
        {
            ProcessInputs = new ProcessInputsDiagramViewModel(logicInputs, fieldbus, deviceDescription, valueProvider, linkages);
            ProcessOutputs = new ProcessOutputsDiagramViewModel(logicOutputs, fieldbus, deviceDescription, valueProvider, usedChannels);
            InputTriggers = new InputTriggersDiagramViewModel(logicInputs, valueProvider);
        }

        /// <summary>
        /// Builds each part with its own parameterless constructor, so designer previews need no
        /// logic model.
        /// </summary>
        [Obsolete("For WPF Designer Only")]
        public ProcessInputsOutputsDiagramViewModel()
        {
            ProcessInputs = new ProcessInputsDiagramViewModel();
            ProcessOutputs = new ProcessOutputsDiagramViewModel();
            InputTriggers = new InputTriggersDiagramViewModel();
        }

        public InputTriggersDiagramViewModel InputTriggers { get; private set; }

        public ProcessInputsDiagramViewModel ProcessInputs { get; private set; }

        public ProcessOutputsDiagramViewModel ProcessOutputs { get; private set; }

        /// <summary>
        /// Forwards to all three parts, so one call on this object detaches every part.
        /// </summary>
        public void Unsubscribe()
        {
            InputTriggers.Unsubscribe();
            ProcessInputs.Unsubscribe();
            ProcessOutputs.Unsubscribe();
        }
    }
}
