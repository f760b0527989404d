/*
 * Wraps each input linkage from ILogicInputLinkages in an InputLinkageEntityViewModel. It reports
 * whether any linkage is active, and whether any active linkage takes its value from a process
 * input or the field bus. Unsubscribe forwards to every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class InputLinkagesDiagramViewModel : NotifyBase
    {
        #region CTors

        [Obsolete("For WPF Designer Use only")]
        public InputLinkagesDiagramViewModel()
        {
            // Three parameterless children give the designer placeholder rows.
            InputLinkages = new[] { new InputLinkageEntityViewModel(), new InputLinkageEntityViewModel(), new InputLinkageEntityViewModel() };
        }

        public InputLinkagesDiagramViewModel(ILogicInputLinkages linkages, ILogicProcessInputs logicInputs)
        {
            // ToArray fixes the children once, so Unsubscribe later detaches the same instances
            // that subscribed.
            InputLinkages = linkages.InputLinkages.Select(i => new InputLinkageEntityViewModel(i, logicInputs)).ToArray();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both flags are recomputed on every read from the children's current state.
        /// </summary>
        public bool AnyLinkages { get { return InputLinkages.Any(il => il.IsActive); } }

        public bool AnyLinkagesByInputs
        {
            get
            {
                if (Designer.Active)
                    return true;
                return InputLinkages.Any(il => il.IsActive && (il.SourceIsInput || il.SourceIsFieldBus));
            }
        }

        public IEnumerable<InputLinkageEntityViewModel> InputLinkages { get; private set; }

        #endregion

        #region Methods

        public void Unsubscribe()
        {
            foreach (var inputLinkage in InputLinkages)
            {
                inputLinkage.Unsubscribe();
            }
        }

        #endregion
    }
}
