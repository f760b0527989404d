using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// Creates the services the Logic root and its connections and data sets work with.
    /// </summary>
    public interface ILordeNoFactory
    {
        IConfigurationManager CreateConfigurationManager(bool autoSaveConfig, bool isLordeNoReader);
        IDeviceDataFactory CreateDeviceDataFactory();
        IDataProvider CreateDataProvider();
        IStatisticsCalculator CreateStatisticsCalculator();
        IExcelGenerator CreateExcelGenerator(IConfigurationManager configurationManager);
        IApplicationReportManager CreateApplicationReportManager(IConfigurationManager manager, System.Version version, bool isLordeNoReader);
    }
}
