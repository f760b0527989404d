namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Wave injector fitted; zero means none.
  /// </summary>
  public enum EWaveInjectorType
  {
    WaveInjectorNoWI = 0,
    WaveInjectorUserWI = 1,
    WaveInjectorSpecialWI = 2,
    WaveInjectorWI200 = 3,
    WaveInjectorWI400 = 4,
    WaveInjectorWI400KG = 5,
    // Default wave injector of a channel.
    DoubleCylinder = 6,
  }
}
