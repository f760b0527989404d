/*
 * A vertical line annotation with a label at the top, rotated a quarter turn so it runs along the
 * line. The label is shown only while the line is being dragged and hidden again when the drag
 * ends or the mouse button is released.
 */
using System;
using SciChart.Charting.Visuals.Annotations;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using SciChart.Charting.Visuals;
using System.Windows.Input;

namespace LordeNo.UI.Common
{
  public class TimeDeltaAnnotation : VerticalLineAnnotation
  {
    private AnnotationLabel m_Label;
    public TimeDeltaAnnotation()
      : base()
    {
      ShowLabel   = true;

      m_Label = new AnnotationLabel();
      m_Label.LabelPlacement = LabelPlacement.Top;
      m_Label.LayoutTransform = new RotateTransform(-90);
      m_Label.Visibility = Visibility.Collapsed;

      // The label is created collapsed and added to the annotation's labels, so it exists from the
      // start but stays invisible until a drag begins.
      AnnotationLabels.Add(m_Label);

      DragStarted += TimeDeltaDragStarted;
      DragEnded += TimeDeltaDragEnded;
      MouseUp += TimeDeltaMouseUp;
    }

    private void TimeDeltaDragStarted(Object sender, EventArgs e)
    {
      m_Label.Visibility = Visibility.Visible;
    }

    private void TimeDeltaDragEnded(Object sender, EventArgs e)
    {
      m_Label.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Also hides the label on mouse up, so it is hidden on release as well as at the end of a
    /// drag.
    /// </summary>
    private void TimeDeltaMouseUp(Object sender, MouseButtonEventArgs e)
    {
     m_Label.Visibility = Visibility.Collapsed;
    }
  }
}
