/*
 * Creates fallback calculators, media definitions and transducer model builders, and accepts user
 * substances through SetUserSubstances.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.MediaLibraries
{
    public interface IMediaLibrariesFactory
    {
        /// <summary>
        /// Application specific userSubstances getter
        /// </summary>
        void SetUserSubstances(IUserSubstances userSubstances);

        IFallbackValuesCalculation CreateFallbackValuesCalculator();

        IMediaDefinitions CreateMediaDefinitions();

        ITransducerModelBuilder CreateTransducerModelBuilder();
    }
}
