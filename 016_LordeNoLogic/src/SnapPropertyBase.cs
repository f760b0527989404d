/*
 * Common base holding each snapshot property's availability flag, which is false until a
 * subclass's Initialize sets it, and its name function. The name function is invoked on every
 * LocalizedName read rather than cached.
 */
namespace LordeNo.Logic
{
  using System;
  using LordeNo.Contracts.Common;
  using LordeNo.Contracts.Logic;
  using LordeNo.Contracts.DataSource;
  using LordeNo.DataSource.Common;
  using LordeNo.Definitions;

  public class SnapPropertyBase : ISnapPropertyBase
  {
    private Func<string> m_LocalizationFunction;

    public SnapPropertyBase(Func<string> localizationFunction)
    {
      m_LocalizationFunction = localizationFunction;
      this.IsAvailable = false;
    }

    #region ISnapPropertyBase Members

    /// <summary>
    /// Only subclasses can set this flag.
    /// </summary>
    public bool IsAvailable { get; protected set; }

    public string LocalizedName
    {
      get
      {
        return m_LocalizationFunction.Invoke();
      }
    }

    #endregion
  }
}
