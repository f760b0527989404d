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
    AsCurrentLoop = 3
  }
}
