/*
 * Diagnostics view: the selected tab index plus the table and compare-trend sub-configurations.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDiagnosticsViewConfig
	{
        int SelectedTab { get; set; }
		IDiagnosticsViewTableConfig DiagnosticsViewTableConfig { get; }
		IDiagnosticsViewCompareTrendConfig DiagnosticsViewCompareTrendConfig { get; }
		
        void Initialize(IDiagnosticsViewConfig master);
	}
}
