/*
 * Builds the logic current inputs from the physical process inputs and keeps only those of type
 * Current. Each match becomes a CurrentInput that has this container as owner and shares the given
 * unit selector. It is appended to the typed list in enumeration order and also registered as a
 * child item.
 */
using System.Collections.Generic;
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class CurrentInputsCollection :
        TransmitterItemContainerBase,
        ILogicCurrentInputs
    {
        private readonly IList<ILogicCurrentInput> m_CurrentInputs;

        public CurrentInputsCollection(ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo, IEnumerable<IProcessInput> physicalProcessInputs, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_CurrentInputs = new List<ILogicCurrentInput>();

            foreach (IProcessInput physicalProcessInput in physicalProcessInputs)
            {
                if (EProcessInputType.Current == physicalProcessInput.InputType)
                {
                    var logicCurrentInput = new CurrentInput(this, physicalProcessInput, unitSelector);
                    m_CurrentInputs.Add(logicCurrentInput);
                    AddItem(logicCurrentInput);
                }
            }
        }

        /// <summary>
        /// Returns the internal list instance, not a copy, and inputs of other types never appear
        /// in it.
        /// </summary>
        public IList<ILogicCurrentInput> CurrentInputs { get { return m_CurrentInputs; } }
    }
}
