/*
 * Working point values: temperature and pressure, each with an auxiliary counterpart and a unit,
 * plus an analytics value of bounded type.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IWorkingPoint
    {
        IQualifiedFluxusProperty<double> Temperature { get; }

        IQualifiedFluxusProperty<double> TemperatureAux { get; }

        IQualifiedFluxusProperty<double> Pressure { get; }

        IQualifiedFluxusProperty<double> PressureAux { get; }

        IBoundedFluxusProperty<double> Analytics { get; }
    }
}
