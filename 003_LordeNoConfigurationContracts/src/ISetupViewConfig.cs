/*
 * Setup view state: two expansion flags, visibility, and whether to show advanced settings and
 * values that differ from their defaults.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface ISetupViewConfig
	{
        bool IsSelectSeriesExpanded { get; set; }
        bool IsDifferencesExpanded { get; set; }
        bool IsSetupViewVisible { get; set; }
        bool ShowAdvancedSettings { get; set; }
        bool ShowDiffersFromDefaultValue { get; set; }
        void Initialize(ISetupViewConfig master);
	}
}
