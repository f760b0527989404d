/*
 * Builds the logic binary inputs from a sequence of physical process inputs and keeps only those
 * whose type is Binary. Each match becomes a BinaryInput owned by this container. It is appended
 * to the typed list in enumeration order and is also registered as a child item. An empty
 * sequence, or one with no binary inputs, leaves the list empty.
 */
using System.Collections.Generic;
using Localization = LordeNo.Logic.Localization;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class BinaryInputsCollection :
        TransmitterItemContainerBase,
        ILogicBinaryInputs
    {
        private readonly IList<ILogicBinaryInput> m_BinaryInputs;

        public BinaryInputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
                                      IEnumerable<IProcessInput> physicalProcessInputs)
            : base(container, nameLocalizationInfo, true)
        {
            m_BinaryInputs = new List<ILogicBinaryInput>();

            foreach (IProcessInput physicalProcessInput in physicalProcessInputs)
            {
                if (EProcessInputType.Binary == physicalProcessInput.InputType)
                {
                    var logicBinaryInput = new BinaryInput(this, physicalProcessInput);
                    m_BinaryInputs.Add(logicBinaryInput);
                    AddItem(logicBinaryInput);
                }
            }
        }

        /// <summary>
        /// Returns the internal list instance, not a copy.
        /// </summary>
        public IList<ILogicBinaryInput> BinaryInputs { get { return m_BinaryInputs; } }
    }
}
