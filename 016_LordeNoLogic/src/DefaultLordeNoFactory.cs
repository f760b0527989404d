/*
 * Supplies the logic layer's default implementations of its collaborators; each Create method
 * builds and returns a new instance, with no caching or state shared between calls. Logic's
 * two-argument constructor uses it to build the configuration manager, device-data factory and
 * report manager, and each added connection asks it for its own data provider and Excel generator.
 */
using LordeNo.DataProvider;
using LordeNo.DataSource.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Calculation;
using LordeNo.Configuration.Contracts;
using LordeNo.Configuration.Manager;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.AutoUpdate;
using LordeNo.Logic.Report;

namespace LordeNo.Logic
{

    internal class DefaultLordeNoFactory : ILordeNoFactory
    {
        
        public IConfigurationManager CreateConfigurationManager ( bool autoSaveConfig, bool isLordeNoReader )
        {
            // The first constructor argument is fixed to true for every caller; only the auto-save
            // and reader-mode flags come from the parameters.
            return new ConfigurationManager ( true, autoSaveConfig, isLordeNoReader );
        }

        public IDeviceDataFactory CreateDeviceDataFactory ()
        {
            return new DeviceDataFactory ();
        }

        public IDataProvider CreateDataProvider ()
        {
            return new DataProvider.DataProvider ();
        }

        public IStatisticsCalculator CreateStatisticsCalculator ()
        {
            return new StatisticsCalculator ();
        }

        public IExcelGenerator CreateExcelGenerator ( IConfigurationManager configurationManager )
        {
            // Every generator gets its own new EditStateValueProvider, separate from the instance
            // Logic creates and exposes.
            return new ExcelGenerator ( configurationManager, new EditStateValueProvider () );
        }

        public IApplicationReportManager CreateApplicationReportManager ( IConfigurationManager manager, System.Version version, bool isLordeNoReader )
        {
            return new ApplicationReportManager ( manager, version, isLordeNoReader );
        }

    }

}
