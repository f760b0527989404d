/*
 * One compare-trend diagram: show and quality flags, a logger column id, and a diagram size with a
 * minimum size.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface ICompareTrendDiagramConfig
	{
        bool Show { get; set; }
        bool Quality { get; set; }
        uint ColId { get; set; }
        double DiagramSize { get; set; }
        double MinDiagramSize { get; set; }
        void Initialize(ICompareTrendDiagramConfig master);
	}
}
