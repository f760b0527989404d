/*
 * A diagram page entry: a logger column, a channels string and a row count.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDiagramPageDiagram
	{
        uint LoggerCol { get; set; }
        string Channels { get; set; }
        uint Rows { get; set; }
        void Initialize(IDiagramPageDiagram master);
	}
}
