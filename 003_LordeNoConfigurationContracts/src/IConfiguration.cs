/*
 * Root of the configuration tree. It exposes one global section, one data-source section and nine
 * view sections, all get-only, so each section is changed in place rather than replaced.
 * Initialize takes another root as its source.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IConfiguration
	{
		IGlobalConfig GlobalConfig { get; }
        IDataSourceConfig DataSourceConfig { get; }
        IDataViewConfig DataView { get; }
        ISignalViewConfig SignalView { get; }
        ITotalizerViewConfig TotalizerView { get; }
        ILogicAnalyserConfig LogicAnalyserView { get; }
        ITrendViewConfig TrendView { get; }
        IMeasurementViewConfig MeasurementView { get; }
        IDiagnosticsViewConfig DiagnosticsView { get; }
        IReportViewConfig ReportView { get; }
        ISetupViewConfig SetupView { get; }
        void Initialize(IConfiguration master);
	}
}
