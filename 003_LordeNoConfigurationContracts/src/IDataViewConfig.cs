/*
 * Data view settings: panel expansion flags, column delimiter and decimal separator strings, and a
 * list of per-channel visibility entries. Entries can be added fresh or from a master, deleted
 * with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IDataViewConfig
	{
		bool IsConfigurationExpanded { get; set; }
        bool IsExportDataExpanded { get; set; }
        IList<IDataViewChannelConfig> ChannelConfigs { get; }
        string ColumnDelimiter { get; set; }
        string DecimalSeparator { get; set; }
        IDataViewChannelConfig AddNewChannelConfig();
        IDataViewChannelConfig AddNewChannelConfig(IDataViewChannelConfig master);
	    bool DeleteChannelConfig(IDataViewChannelConfig dataViewChannelConfig);
        void ClearChannelConfigs();
        void Initialize(IDataViewConfig master);
    }
}
