using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SciChart.Charting.Visuals.Annotations;

namespace LordeNo.UI.SignalView
{
    /// <summary>
    /// Represents a <see cref="VerticalLineAnnotation"/> used to measure time.
    /// </summary>
    public class TimeDeltaAnnotation : VerticalLineAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeDeltaAnnotation"/> class.
        /// </summary>
        public TimeDeltaAnnotation()
        {
            // The label is added to AnnotationLabels below, so ShowLabel must be true for it to
            // render.
            ShowLabel = true;
            m_Label = new AnnotationLabel();
            m_Label.LabelPlacement = LabelPlacement.Top;
            // Rotating the label by -90 degrees makes it run along the vertical line.
            m_Label.LayoutTransform = new RotateTransform(-90);
            // The label starts collapsed and is visible only while the line is being dragged.
            m_Label.Visibility = Visibility.Collapsed;
            AnnotationLabels.Add(m_Label);

            DragStarted += TimeDeltaDragStarted;
            DragEnded += TimeDeltaDragEnded;
            // Both DragEnded and MouseUp collapse the label, so releasing the button hides it
            // either way.
            MouseUp += TimeDeltaMouseUp;
        }

        /// <summary>
        /// When drag of <see cref="TimeDeltaAnnotation"/> started.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Args.</param>
        private void TimeDeltaDragStarted(object sender, System.EventArgs e)
        {
            m_Label.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// When drag of <see cref="TimeDeltaAnnotation"/> ended.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Args.</param>
        private void TimeDeltaDragEnded(object sender, System.EventArgs e)
        {
            m_Label.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// When mouse button is released on <see cref="TimeDeltaAnnotation"/>.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Args.</param>
        private void TimeDeltaMouseUp(object sender, MouseButtonEventArgs e)
        {
            m_Label.Visibility = Visibility.Collapsed;
        }

        #region Members

        private AnnotationLabel m_Label;

        #endregion
    }
}
