/*
 * Measurement view: a list of single measurement tab configs, the active tab named by a string, a
 * damping integer, a channel config string and export settings. Tabs can be added fresh or from a
 * master, deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IMeasurementViewConfig
	{
		IList<ISingleMeasurementTabConfig> SingleMeasurementTabViewConfigs { get; }
        string ActiveSingleMeasurementTab { get; set; }
        int Damping { get; set; }
        string ChannelConfig { get; set; }
		IMeasurementExportConfig MeasurementExportConfig { get; }
        ISingleMeasurementTabConfig AddNewSingleMeasurementTabViewConfig();
        ISingleMeasurementTabConfig AddNewSingleMeasurementTabViewConfig(ISingleMeasurementTabConfig master);
        bool DeleteSingleMeasurementTabViewConfig(ISingleMeasurementTabConfig singleMeasurementTabConfig);
        void ClearSingleMeasurementTabViewConfigs();
        void Initialize(IMeasurementViewConfig master);
	}
}
