using System.Windows.Controls;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Shows a stack of diagrams (DiagramConfigMovableViewModel items) that share the height by
    /// their RelativeHeight. Resetting the heights gives each diagram an equal share and this
    /// minimum height.
    /// </summary>
    public class ScaledItemsControl : ItemsControl
    {
        /// <summary>
        /// Smallest height of one diagram in pixels, as the logic analyser's reference charts use.
        /// </summary>
        public const double DefaultMinPixelHeight = 50d;
    }
}
