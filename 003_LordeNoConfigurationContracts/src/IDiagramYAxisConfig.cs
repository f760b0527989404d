/*
 * One y axis: a string Id, a title with a custom-title flag, an AutoRange flag with Min and Max, a
 * color, and Left or Right orientation with an integer position.
 */
using System.Windows.Media;

namespace LordeNo.Configuration.Contracts
{
	public interface IDiagramYAxisConfig
	{
        string Id { get; set; }
        string Title{ get; set; }
        bool CustomTitle { get; set; }
        bool AutoRange { get; set; }
        double Min { get; set; }
        double Max { get; set; }
        Color Color { get; set; }
        EAxisOrientation Orientation { get; set; }
        int Position { get; set; }
        void Initialize(IDiagramYAxisConfig master);
	}
}
