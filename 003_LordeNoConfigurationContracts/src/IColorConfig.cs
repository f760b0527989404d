/*
 * Line style for one channel and logger column: stroke width as an int and a WPF media Color.
 */
using System.Windows.Media;

namespace LordeNo.Configuration.Contracts
{
	public interface IColorConfig
	{
        uint PropertyLoggerColId { get; set; }
        string Channel { get; set; }
        int LineStroke { get; set; }
        Color LineColor { get; set; }
        void Initialize(IColorConfig master);
	}
}
