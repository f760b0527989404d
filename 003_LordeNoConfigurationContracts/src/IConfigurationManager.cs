/*
 * Loads, saves and resets configurations, exposes the current one, and raises
 * CurrentConfigurationChanged with ChangedArgs. Trend view and single measurement tab configs have
 * CreateEmpty factories, and their Load and Save methods take such an object beside the file name.
 * Every load, save and reset returns a bool. SuspendChangeNotifications returns a suspender,
 * scoped either to all changes (with a choice of a final notification) or to one container. The
 * manager is IDisposable.
 */
using System;

namespace LordeNo.Configuration.Contracts
{
	public interface IConfigurationManager : IDisposable
	{
		ITrendViewConfig CreateEmptyTrendViewConfig();
		bool LoadTrendViewConfig(string fileName, ITrendViewConfig trendViewConfig);
		bool SaveTrendViewConfig(string fileName, ITrendViewConfig trendViewConfig);
		ISingleMeasurementTabConfig CreateEmptySingleMeasurementTabConfig();
		bool LoadSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig singleMeasurementViewConfig);
		bool SaveSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig singleMeasurementViewConfig);
	    bool LoadColorSchemeFromCSV(string fileName);
		bool LoadColorScheme(string fileName);
		bool SaveColorScheme(string fileName);
		bool LoadModbusConfig(string fileName);
        bool SaveModbusConfig(string fileName);
		bool LoadConfiguration(string fileName);
		bool SaveConfiguration(string fileName);
		bool SaveConfiguration();
		bool ResetConfiguration();
		bool ResetViewConfiguration();
		IConfiguration CurrentConfiguration { get; }
		event EventHandler<ChangedArgs> CurrentConfigurationChanged;
        IChangeNotificationSuspender SuspendChangeNotifications(bool sendFinalNotification);
        IChangeNotificationSuspender SuspendChangeNotifications(object container);
	}
}
