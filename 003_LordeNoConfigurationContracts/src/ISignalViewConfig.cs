/*
 * Signal view toggles for chart inspection, markers, measured transit time, time-delta measurement
 * and keeping time axis bounds, plus two panel expansion flags.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface ISignalViewConfig
	{
        bool ShowChartInspection { get; set; }
        bool ShowChartMarkers { get; set; }
        bool ShowMeasuredTransitTime { get; set; }
        bool EnableTimeDeltaMeasurement { get; set; }
        bool KeepTimeAxisBounds { get; set; }
        bool IsSnapShotsExpanded { get; set; }
        bool IsParametersExpanded { get; set; }
        void Initialize(ISignalViewConfig master);
	}
}
