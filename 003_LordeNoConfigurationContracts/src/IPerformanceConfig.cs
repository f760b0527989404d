/*
 * Rendering switches: high render performance, minor ticks and lines, antialiasing, and showing
 * gaps in measurement series.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IPerformanceConfig
	{
		bool UseHighRenderPerformance { get; set; }
		bool DrawMinorTicksAndLines { get; set; }
		bool UseAntialiasing { get; set; }
        bool ShowMeasurementSeriesGaps { get; set; }

        void Initialize(IPerformanceConfig master);
	}
}
