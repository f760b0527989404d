/*
 * Creates media-library services, handing each one the user substances last set here. Nothing is
 * cached, so each Create call returns a new object.
 */
namespace LordeNo.MediaLibraries
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.MediaLibraries;
    using LordeNo.MediaLibraries.TransducerModel;

    public class MediaLibrariesFactory: IMediaLibrariesFactory
    {
        private IUserSubstances m_UserSubstances;

        /// <summary>
        /// This affects only objects created after the call, since earlier ones keep the reference
        /// they received; until it is called, null is passed on.
        /// </summary>
        public void SetUserSubstances(IUserSubstances userSubstances)
        {
            m_UserSubstances = userSubstances;
        }

        public IFallbackValuesCalculation CreateFallbackValuesCalculator()
        {
           return new FallbackValuesCalculation(m_UserSubstances);
        }

        public IMediaDefinitions CreateMediaDefinitions()
        {
            return new MediaDefinitions(m_UserSubstances);
        }

        public ITransducerModelBuilder CreateTransducerModelBuilder()
        {
            return new TransducerModelBuilder();
        }
    }
}
