using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;


namespace LordeNo.Logic
{
  /// <summary>
  /// Represents the logic build by a collection of logic current/voltage/frequency outputs
  /// and the corresponding device process physical outputs.
  /// </summary>
  public class VoltageOutputsCollection : TransmitterItemContainerBase, ILogicVoltageOutputs
  {

    #region Members

    private readonly List<ILogicCurrVoltFreqOutput> m_VoltageOutputs;

    #endregion


    #region Life Cycle

    /// <summary>
    /// Initializes a new instance of the <see cref="VoltageOutputsCollection"/> class.
    /// </summary>
    /// <param name="container">The surrounding transmitter item container.</param>
    /// <param name="nameLocalizationInfo">The name localization info.</param>
    /// <param name="processOutputs">The device process outputs.</param>
    /// <param name="isHpiMeasure">Value containing the current HPI measure state.</param>
    /// <param name="logicSetup">The transmitter logic setup.</param>
    /// <param name="measurementTasks">All measurement tasks.</param>
    public VoltageOutputsCollection(
      ITransmitterItemContainer container,
      LocalizationInfo nameLocalizationInfo,
      IEnumerable<IProcessOutput> processOutputs,
      LogicSetup logicSetup,
      ITransmitterValue<bool> isHpiMeasure,
      MeasurementTasksCollection measurementTasks) : base(container, nameLocalizationInfo, true)
    {
      m_VoltageOutputs = new List<ILogicCurrVoltFreqOutput>();

      // Only outputs of type VoltageOutput are kept; other output types are skipped, so the
      // collection may end up empty.
      foreach (IProcessOutput oneIProcessOutput in processOutputs)
      {
        if (EProcessOutputType.Voltage == oneIProcessOutput.OutputType)
        {
          // Every output is built with the same logic setup, HPI measure value and measurement
          // tasks, so all outputs follow the same shared state.
          CurrentVoltageFrequencyOutput oneLogicVoltageOutput = new CurrentVoltageFrequencyOutput(this, oneIProcessOutput, logicSetup, isHpiMeasure, measurementTasks);
          // Added both to the typed list and to the base container via AddItem, in source order.
          m_VoltageOutputs.Add(oneLogicVoltageOutput);
          AddItem(oneLogicVoltageOutput);
        }
      }
    }


    #endregion


    #region Properties

    /// <summary>
    /// Gets the logical current/voltage/frequency outputs.
    /// </summary>
    public IList<ILogicCurrVoltFreqOutput> VoltageOutputs
    {
      // The live list is returned, not a copy.
      get { return m_VoltageOutputs; }
    }

    #endregion
  }
}
