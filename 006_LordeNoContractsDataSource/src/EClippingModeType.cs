namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Type of behavior when clipping a value in a calculation.
  /// </summary>
  public enum EClippingModeType
  {
      /// <summary>
      /// No clipping happens.
      /// </summary>
      NoClipping = 0,

      /// <summary>
      /// When a value is clipped, its values are set to the specified value.
      /// </summary>
      ClipToValue = 1,

      /// <summary>
      /// A fail occurs when a value is clipped.
      /// </summary>
      FailOnClip = 2
  }
}
