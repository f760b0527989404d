/*
 * Holds a pipe's configurable settings: its coat layers, exposed both as a list and as four named
 * single coats, plus outer diameter and roughness values.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IPipe
    {
        IList<ICoat> Coats { get; }

        ICoat PipeWall { get; }

        ICoat PipeCoating { get; }

        ICoat PipeLining1 { get; }

        ICoat PipeLining2 { get; }

        IQualifiedFluxusProperty<double> PipeOuterDiameter { get; }

        IQualifiedFluxusProperty<double> PipeRoughness { get; }

        IFluxusProperty<bool> PipeIsUseTypicalRoughness { get; }
    }
}
