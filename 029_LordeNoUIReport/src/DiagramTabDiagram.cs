/*
 * Diagram-page entry, created empty or from a stored config whose row count and logger column
 * (cast to ELoggerCol) go to the base.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;

namespace LordeNo.UI.Report
{
    public class DiagramTabDiagram : CollectionDiagramBase
    {
        public DiagramTabDiagram()
        {
        }

        public DiagramTabDiagram(IDiagramPageDiagram config)
          : base(config.Rows, (ELoggerCol)config.LoggerCol)
        {
        }
    }
}
