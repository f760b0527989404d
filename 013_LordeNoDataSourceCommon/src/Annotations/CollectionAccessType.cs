using System;

namespace LordeNo.DataSource.Common.Annotations
{
  /// <summary>
  /// Specify how method changed its input value.
  /// </summary>
  [Flags]
  public enum CollectionAccessType
  {
    /// <summary>
    /// Method does not access content of the collection.
    /// </summary>
    None = 0,
		
    /// <summary>
    /// Method only reads content of the collection, but does not modify it.
    /// </summary>
    Read = 1,
		
    /// <summary>
    /// Method can change content of the collection.
    /// </summary>
    ModifyExistingContent = 2,
		
    /// <summary>
    /// Method can change content of the collection.
    /// </summary>
    UpdatedContent = ModifyExistingContent | 4
  }
}
