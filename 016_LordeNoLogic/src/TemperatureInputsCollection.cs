/*
 * Builds a container of temperature input pins from a set of physical process inputs, keeping only
 * those whose input type is Temperature and skipping the rest.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class TemperatureInputsCollection : TransmitterItemContainerBase, ILogicTemperatureInputs
    {
        #region Member Fields

        private readonly List<ILogicTemperatureInput> m_TemperatureInputs;

        #endregion

        #region Constructors

        public TemperatureInputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<IProcessInput> physicalProcessInputs, ILogicDisplayAndEdits displayAndEditSettings, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            m_TemperatureInputs = new List<ILogicTemperatureInput>();

            foreach (IProcessInput physicalProcessInput in physicalProcessInputs)
            {
                // Each kept input is both stored in the list and registered as a child item; an
                // empty or temperature-free sequence gives an empty list.
                if (EProcessInputType.Temperature == physicalProcessInput.InputType)
                {
                    var logicTemperatureInput = new TemperatureInput(this, physicalProcessInput, displayAndEditSettings, unitSelector);
                    m_TemperatureInputs.Add(logicTemperatureInput);
                    AddItem(logicTemperatureInput);
                }
            }
        }

        #endregion

        #region ILogicTemperatureInputs Implementaion

        /// <summary>
        /// Returns the backing list itself, not a copy.
        /// </summary>
        public IList<ILogicTemperatureInput> TemperatureInputs 
        {
            get { return m_TemperatureInputs; }
        }

        #endregion
    }
}
