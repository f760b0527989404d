/*
 * Computes fallback properties for fluids, materials and transducers. Fluid values take operating
 * and norm temperature and pressure plus concentration. NeedsPressure and NeedsConcentration tell
 * whether a fluid uses those inputs.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.MediaLibraries
{
    public interface IFallbackValuesCalculation
    {
        IFluidFallbackValues GetFallbackValuesForFluid(ILibraryFluid fluid,
                                                                     double temperature,
                                                                     double pressure,
                                                                     double concentration,
                                                                     double normTemperature,
                                                                     double normPressure);

        IMaterialFallbackValues GetFallbackValuesForMaterial(ILibraryMaterial material,
                                                                             double temperature);

        /// <summary>
        /// Try-style lookup by serial number: the bool reports success, and the out parameter
        /// carries the values.
        /// </summary>
        bool GetFallbackValuesForTransducer(string serialNumber,
                                                out IExtendedTransducerFallbackValues fallbackValues);

        /// <summary>
        /// Overload keyed by transducer descriptor that returns the values directly.
        /// </summary>
        ITransducerFallbackValues GetFallbackValuesForTransducer(uint descriptor);

        bool NeedsPressure(ILibraryFluid fluid);

        bool NeedsConcentration(ILibraryFluid fluid);
    }
}
