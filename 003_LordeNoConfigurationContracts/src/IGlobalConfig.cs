/*
 * Application-wide settings: expert and advanced feature switches, the selected configuration tab,
 * panel expansion flags and the overview size. It also has nine get-only sections: localization,
 * storage, performance, global colors, units, qualities, updates, window placement and image
 * export.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IGlobalConfig
	{
        bool EnableExpertSettings { get; set; }
        bool EnableAdvancedFeatures { get; set; }
		int SelectedConfigurationViewTab { get; set; }
		bool IsTimeRangeExpanded { get; set; }
		bool IsEditSeriesExpanded { get; set; }
		bool IsSelectSeriesExpanded { get; set; }
	    double OverViewOverallSize { get; set; }

        ILocalizationConfig LocalizationConfig { get; }
		IStorageConfig StorageConfig { get; }
		IPerformanceConfig PerformanceConfig { get;  }
		IColorSchemeConfig GlobalColorScheme { get; }
		IUnitsConfig UnitsConfig { get; }
		IQualitiesConfig QualitiesConfig { get; }
		IUpdateConfig UpdateConfig { get; }
		IWindowPlacementConfig WindowPlacementConfig { get; }
		IImageExportConfig ImageExportConfig { get; }
        void Initialize(IGlobalConfig master);
	}
}
