/*
 * One quality definition for a channel and logger column: an id, an absolute-value bar flag, and
 * the bar and chart ranges.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IQuality
	{
        int Id { get; set; }
        uint PropertyLoggerColId { get; set; }
        string Channel { get; set; }
        bool IsAbsoluteValueBar { get; set; }
        IBarQuality BarQuality { get; }
        IChartQuality ChartQuality { get; }
        void Initialize(IQuality master);
	}
}
