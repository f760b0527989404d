using System.Collections.Generic;

using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;


namespace LordeNo.Logic
{
  /// <summary>
  /// Represents the logic build by a collection of logic voltage inputs and the corresponding device value input windows.
  /// </summary>
  public class VoltageInputsCollection : TransmitterItemContainerBase, ILogicVoltageInputs
  {

    #region Members

    private readonly List<ILogicCurrentVoltageInput> m_VoltageInputs;

    #endregion


    #region Life Cycle

    /// <summary>
    /// Initializes a new instance of the <see cref="VoltageInputsCollection"/> class.
    /// </summary>
    /// <param name="container">The surrounding transmitter item container.</param>
    /// <param name="nameLocalizationInfo">The name localization info.</param>
    /// <param name="physicalProcessInputs">The device physical process inputs.</param>
    /// <param name="unitSelector">Selector for units.</param>
    public VoltageInputsCollection(
      ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      IEnumerable<IProcessInput> physicalProcessInputs,
      TransmitterUnitSelector unitSelector) : base(container, nameLocalizationInfo, true)
    {
      m_VoltageInputs = new List<ILogicCurrentVoltageInput>();

      // Only inputs of type VoltageInput are kept; any other input type is skipped, so an empty or
      // voltage-free sequence yields an empty collection.
      foreach (IProcessInput oneIProcessInput in physicalProcessInputs)
      {
        if (EProcessInputType.Voltage == oneIProcessInput.InputType)
        {
          // Each input gets this collection as its container and shares the one unit selector, so
          // unit changes reach every input through the same selector.
          CurrentVoltageInput oneLogicVoltageInput = new CurrentVoltageInput(this, oneIProcessInput, unitSelector);
          // The input is stored both in the typed list and, through AddItem, in the base
          // container; both are filled in the same order as the source sequence.
          m_VoltageInputs.Add(oneLogicVoltageInput);
          AddItem(oneLogicVoltageInput);
        }
      }
    }


    #endregion


    #region Properties

    /// <summary>
    /// Gets the list of logical voltage inputs.
    /// </summary>
    public IList<ILogicCurrentVoltageInput> VoltageInputs
    {
      get
      {
        // The live list is returned, not a copy, so callers see and can change the same list.
        return m_VoltageInputs;
      }
    }


    #endregion

  }
}
