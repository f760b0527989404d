/*
 * Diagnostics table settings: two expansion flags, thirteen column-visibility flags from Channel
 * to MaxAt, and ShowQualityOnly. Each is a plain get/set bool, and the interface states no rule
 * linking them.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDiagnosticsViewTableConfig
	{
		bool IsConfigurationExpanded { get; set; }
        bool IsExportDataExpanded { get; set; }
        bool ChannelVisible { get; set; }
		bool QuantityVisible { get; set; }
		bool QualityVisible { get; set; }
		bool MeanVisible { get; set; }
		bool StdDevVisible { get; set; }
		bool UnitsVisible { get; set; }
		bool PointsVisible { get; set; }
		bool ValidVisible { get; set; }
		bool MinVisible { get; set; }
		bool MaxVisible { get; set; }
		bool MaxMinVisible { get; set; }
		bool MinAtVisible { get; set; }
		bool MaxAtVisible { get; set; }
		bool ShowQualityOnly { get; set; }
        void Initialize(IDiagnosticsViewTableConfig master);
	}
}
