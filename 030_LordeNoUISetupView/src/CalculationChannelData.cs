/*
 * Flattens a calculation channel into plain values for one grid row, read once when the row is
 * constructed. When the channel has no Calculation, both calculation texts are empty strings.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System;

namespace LordeNo.UI.SetupView
{
  /// <summary>
  /// Container for data of calculation channel grid entries
  /// </summary>
  public class CalculationChannelData
  {
    #region Construction

    public CalculationChannelData(ILogicCalculationChannel channel, int index)
    {
      string channelId = channel.ChannelId;
      bool isActive = channel.IsActive.Value;
      string calculationFunction = null != channel.Calculation ? channel.Calculation.CalculationFunction.Value : string.Empty;

      string calculationType = string.Empty;
      if (null != channel.Calculation)
      {
        // The enum name of the calculation type serves as the localization key, so the grid shows
        // translated text rather than the raw name.
        calculationType = Localizator.GetText(ECategory.TextMessages, System.Enum.GetName(typeof(ECalculationType), channel.Calculation.CalculationType.Value));
      }

      CalculationChannel = channel;
      Index = index;
      ChannelId = channelId;
      IsActive = isActive;
      CalculationType = calculationType;
      CalculationFunction = calculationFunction;
    }

    #endregion

    #region Properties

    public ILogicCalculationChannel CalculationChannel { get; private set; }

    public int Index { get; private set; }

    public string ChannelId { get; private set; }

    /// <summary>
    /// Unlike the other properties this one has a public setter, and it holds a copy of the flag,
    /// so it can differ from channel.IsActive after construction.
    /// </summary>
    public bool IsActive { get; set; }

    public string CalculationType { get; private set; }

    public string CalculationFunction { get; private set; }

    #endregion    
  }
}
