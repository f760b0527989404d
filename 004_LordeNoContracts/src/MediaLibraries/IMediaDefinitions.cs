/*
 * Enumerates the fluids and materials a media library defines.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.MediaLibraries
{
    public interface IMediaDefinitions
    {
        IEnumerable<ILibraryFluid> Fluids { get; }
        IEnumerable<ILibraryMaterial> Materials { get; }
    }
}
