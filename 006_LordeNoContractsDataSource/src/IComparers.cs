/*
 * Bundles equality comparers for descriptor and hash pairs, media, library fluids and library
 * materials, so callers get them all from one object.
 */
namespace LordeNo.Contracts.DataSource
{
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface IComparers
  {
    IDescriptorAndHashComparer DescriptorAndHashComparer { get; }

    IEqualityComparer<IMedium> MediumComparer { get; }

    IEqualityComparer<ILibraryFluid> LibraryFluidComparer { get; }

    IEqualityComparer<ILibraryMaterial> LibraryMaterialComparer { get; }
  }
}
