using System;

namespace LordeNo.DataSource.Common.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly when marked
  /// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>.
  /// </summary>
  [Flags]
  public enum ImplicitUseTarget
  {
    /// <summary>
    /// Default value, it is interpreted as <see cref="ImplicitUseTarget.Itself"/>
    /// </summary>
    Default = Itself,

    /// <summary>
    /// Indicates that marked element should be assumed to be used implicitly
    /// (e.g. the code element is marked with <c>[<see cref="MeansImplicitUseAttribute"/>]</c> attribute)
    /// or that he code element should be assumed to be used implicitly if the containing entity is used implicitly
    /// (e.g. the code element is marked with <c>[<see cref="UsedImplicitlyAttribute"/>]</c> attribute).
    /// </summary>
    Itself = 1,

    /// <summary>
    /// Indicates that the marked type is assumed to be used implicitly
    /// (e.g. <c>[<see cref="UsedImplicitlyAttribute"/>(<see cref="ImplicitUseTarget"/>.WithMembers)]</c>)
    /// or that type members should be assumed to be used implicitly
    /// if the containing type is used implicitly (e.g. the code element is marked with
    /// <c>[<see cref="MeansImplicitUseAttribute"/>(<see cref="ImplicitUseTarget"/>.WithMembers)]</c> attribute).
    /// </summary>
    Members = 2,

    /// <summary>
    /// Includes <see cref="ImplicitUseTarget.Itself"/> and <see cref="ImplicitUseTarget.Members"/>
    /// </summary>
    WithMembers = Itself | Members
  }
}
