/*
 * Image export width and height, plus flags for showing the data source name, the series count and
 * the date.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IImageExportConfig
    {
        int Width { get; set; }
        int Height { get; set; }
		bool ShowDataSourceName { get; set; }
		bool ShowNoOfMeasSeries { get; set; }
		bool ShowDateOfMeasurement { get; set; }
        void Initialize(IImageExportConfig master);
    }
}
