/*
 * Compares IDescriptorAndHash items, and also raw ushort descriptor and hash pairs passed as four
 * values.
 */
namespace LordeNo.Contracts.DataSource
{
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface IDescriptorAndHashComparer : IEqualityComparer<IDescriptorAndHash>
  {
    bool Equals(ushort descriptor1, ushort hash1, ushort descriptor2, ushort hash2);
  }
}
