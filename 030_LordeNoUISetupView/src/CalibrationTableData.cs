using System;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
  /// <summary>
  /// ViewModel of on row of the multi point calibration table.
  /// </summary>
  public class CalibrationTableData : ViewModelBase
  {
    #region Fields

    private readonly ITransmitterValue m_Reference;
    private readonly ITransmitterValue m_Duty;
    private readonly ITransmitterValue m_DutyFactor;
    private readonly ITransmitterValue m_DutyOffset;

    #region Events

    /// <summary>
    /// Occurs when reference value or duty value changed.
    /// </summary>
    public event EventHandler<EventArgs> ReferenceOrDutyValueChangedEvent;

    #endregion Events

    #endregion Fields

    #region C'tor

    /// <summary>
    /// Initialization of new instance of CalibrationTableData class.
    /// </summary>
    /// <param name="point"> Calibration Point. </param>
    /// <param name="usage"> Transmitter Value Usage. </param>
    public CalibrationTableData(ILogicCalibrationPoint point, EMultiPointCalibrationPointUsage usage)
      : base(string.Empty)
    {
      // Chooses which logic values back the row; the duty factor is the same value in every
      // branch, only reference, duty and offset differ.
      switch (usage)
      {
        // Unknown usages fall through to the flow velocity values, so the fields are always
        // assigned before use below.
        case EMultiPointCalibrationPointUsage.FlowVelocity:
        default:
          m_Reference = point.ReferenceFlowVelocity;
          m_Duty = point.DutyFlowVelocity;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyFlowOffset;
          break;
        // Usages that start with volume flow take the volume flow reference, duty and offset
        // values.
        case EMultiPointCalibrationPointUsage.VolumeFlow:
          m_Reference = point.ReferenceVolumeFlow;
          m_Duty = point.DutyVolumeFlow;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyVolumeOffset;
          break;
        case EMultiPointCalibrationPointUsage.FlowVelocityFactor:
          m_Reference = point.ReferenceFlowVelocity;
          m_Duty = point.DutyFlowVelocity;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyFlowOffset;
          break;
        case EMultiPointCalibrationPointUsage.VolumeFlowFactor:
          m_Reference = point.ReferenceVolumeFlow;
          m_Duty = point.DutyVolumeFlow;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyVolumeOffset;
          break;
        // Mass flow has no values of its own here and uses the flow velocity values.
        case EMultiPointCalibrationPointUsage.FlowVelocityOffset:
          m_Reference = point.ReferenceFlowVelocity;
          m_Duty = point.DutyFlowVelocity;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyFlowOffset;
          break;
        case EMultiPointCalibrationPointUsage.VolumeFlowOffset:
          m_Reference = point.ReferenceVolumeFlow;
          m_Duty = point.DutyVolumeFlow;
          m_DutyFactor = point.DutyFactor;
          m_DutyOffset = point.DutyVolumeOffset;
          break;
      }
      // The point index is zero based, the displayed index is one based, so point 0 is shown as
      // "1".
      Index = (point.Index + 1).ToString();
      Reference = new TransmitterValueGppViewModel(m_Reference);
      Duty = new TransmitterValueGppViewModel(m_Duty);
      DutyFactor = new TransmitterValueGppViewModel(m_DutyFactor);
      DutyOffset = new TransmitterValueGppViewModel(m_DutyOffset);

      // Any change of the four backing values is forwarded as one row level event, so listeners
      // need not subscribe per column.
      m_Reference.ValueChanged += ReferenceOrDutyValueChanged;
      m_Duty.ValueChanged += ReferenceOrDutyValueChanged;
      m_DutyFactor.ValueChanged += ReferenceOrDutyValueChanged;
      m_DutyOffset.ValueChanged += ReferenceOrDutyValueChanged;
    }
    #endregion C'tor

    #region Properties

    /// <summary>
    /// Gets the index.
    /// </summary>
    public string Index { get; private set; }

    /// <summary>
    /// Gets the reference.
    /// </summary>
    public TransmitterValueGppViewModel Reference { get; private set; }

    /// <summary>
    /// Gets the duty.
    /// </summary>
    public TransmitterValueGppViewModel Duty { get; private set; }

    /// <summary>
    /// Gets the duty factor.
    /// </summary>
    public TransmitterValueGppViewModel DutyFactor { get; private set; }

    /// <summary>
    /// Gets the duty offset.
    /// </summary>
    public TransmitterValueGppViewModel DutyOffset { get; private set; }

    #endregion Properties

    /// <summary>
    /// Must be called before the row is dropped; the handlers on the four backing values otherwise
    /// keep this row reachable.
    /// </summary>
    public void UnsubscribeEvents()
    {
      // All four wrappers are released here; the handlers below are removed
      // from all four backing values.
      Reference.UnsubscribeEvents();
      Duty.UnsubscribeEvents();
      DutyFactor.UnsubscribeEvents();
      DutyOffset.UnsubscribeEvents();
      m_Reference.ValueChanged -= ReferenceOrDutyValueChanged;
      m_Duty.ValueChanged -= ReferenceOrDutyValueChanged;
      m_DutyFactor.ValueChanged -= ReferenceOrDutyValueChanged;
      m_DutyOffset.ValueChanged -= ReferenceOrDutyValueChanged;
    }

    #region Event Methods

    /// <summary>
    /// Occurs when ReferenceValue or DutyValue changed.
    /// </summary>
    /// <param name="sender"> The sender of the event. </param>
    /// <param name="e"> The EventArgs. </param>
    private void ReferenceOrDutyValueChanged(object sender, EventArgs e)
    {
      // No listener attached means nothing to raise.
      if (ReferenceOrDutyValueChangedEvent == null)
        return;
      // The row itself is the sender, not the changed value, so listeners learn which row changed.
      ReferenceOrDutyValueChangedEvent(this, EventArgs.Empty);
    }
    #endregion Event Methods
  }
}
