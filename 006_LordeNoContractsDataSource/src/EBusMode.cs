namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Role of the bus interface; zero means the bus is disabled.
  /// </summary>
  public enum EBusMode
  {
    Disabled = 0,
    AsSender = 1,
    AsFieldbus = 2,
    AsCurrentLoop = 3,
    // Bus modes the setup code offers for fieldbus/HART modules.
    StandardMode = 4,
    HART_Multidrop = 5,
    FF_M0 = 6,
  }
}
