using System;

namespace LordeNo.DataSource.Common.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly when marked
  /// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>.
  /// </summary>
  [Flags]
  public enum ImplicitUseKind
  {
    /// <summary>
    /// Indicates that only entity declaration itself is accessed.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		
    /// <summary>
    /// Indicates that entity value is accessed somehow.
    /// </summary>
    Access = 0x1,
		
    /// <summary>
    /// Indicates that entity value is assigned somehow.
    /// </summary>
    Assign = 0x2,
		
    /// <summary>
    /// Indicates that entity type is instantiated with a fixed constructor signature.
    /// That implies that all of its public constructors will be considered to be used implicitly.
    /// It is only meaningful for types/classes, not for other entities types.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 0x4,
		
    /// <summary>
    /// Indicates that entity type is instantiated without knowing which constructor signature will be used.
    /// It is only meaningful for types, not for other entities types.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 0x8
  }
}
