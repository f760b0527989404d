using System;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{  
  /// <summary>
  /// PipeCalibration ViewModel of Lwt Calibration
  /// </summary>
  public class LwtPipeCalibrationViewModel : TableViewModelBase
  {
    /// <summary>
    /// Kept so the material handler can be removed in UnsubscribeEvents.
    /// </summary>
    private readonly ILogicPipeCalibration m_PipeCalibration;

    /// <summary>
    /// The isFirst flag and name are only passed on to the table base.
    /// </summary>
    public LwtPipeCalibrationViewModel(ILogicPipeCalibration lwtPipeCalibration, bool isFirst, string name)
      : base(lwtPipeCalibration, isFirst, name)
    {
      m_PipeCalibration = lwtPipeCalibration;
      PipeCalibrationFactor = new TransmitterValueGppViewModel(m_PipeCalibration.Factor);
      PipeCalibrationMaterial = new TransmitterValueStringViewModel(m_PipeCalibration.PipeWallCalibrationMaterial);
      // The material wrapper is refreshed on every material change; this handler must be removed
      // in UnsubscribeEvents.
      m_PipeCalibration.PipeWallCalibrationMaterial.ValueChanged += OnMaterialChanged;
    }

    /// <summary>
    /// Gets or sets the pipe calibration factor
    /// </summary>
    public TransmitterValueGppViewModel PipeCalibrationFactor { get; private set; }

    /// <summary>
    /// Gets or sets the pipe calibration material
    /// </summary>
    public TransmitterValueStringViewModel PipeCalibrationMaterial { get; private set; }

    /// <summary>
    /// Removes the material handler first, then releases the wrappers and the base.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      m_PipeCalibration.PipeWallCalibrationMaterial.ValueChanged -= OnMaterialChanged;
      PipeCalibrationFactor.UnsubscribeEvents();
      PipeCalibrationMaterial.UnsubscribeEvents();
      base.UnsubscribeEvents();
    }

    #region Event Methods

    /// <summary>
    /// Updates material if viewmodel changed
    /// </summary>
    private void OnMaterialChanged(object sender, EventArgs e)
    {
      // Rereads the material from the logic object so the displayed string follows the device
      // value.
      PipeCalibrationMaterial.Update(m_PipeCalibration.PipeWallCalibrationMaterial);
    }
    #endregion Event Methods
  }
}
