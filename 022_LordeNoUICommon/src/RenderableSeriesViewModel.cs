/*
 * Holds the style used to draw a chart series: line colour and thickness, marker shape, colour and
 * size, the y-axis id and the data to render. Each of these raises its notification only when the
 * value actually changes. Visibility is derived rather than set. It combines the linked entry's
 * visibility with the Filtered flag and is recomputed when the entry reports a visibility change
 * or when Filtered is assigned.
 */
using System.Windows.Media;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.Common
{
  public class RenderableSeriesViewModel : NotifyBase
  {
    #region Private Fields

    private Color m_LineColor;
    private int m_StrokeThickness;
    private EDiagramSymbols m_MarkerType;
    private Color m_MarkerColor;
    private double m_MarkerSize;
    private string m_YAxisID;
    private RenderableDataSeries m_RenderableSeries;
    private bool m_IsHighlighted;
    private DiagramEntryViewModel m_Entry;
    private bool m_Filtered;

    #endregion

    public Color LineColor
    {
      get { return m_LineColor; }
      set
      {
        if (value == m_LineColor)
        {
          return;
        }

        m_LineColor = value;
        OnPropertyChanged(() => LineColor);
      }
    }

    public int StrokeThickness
    {
      get { return m_StrokeThickness; }
      set
      {
        if (value == m_StrokeThickness)
        {
          return;
        }

        m_StrokeThickness = value;
        OnPropertyChanged(() => StrokeThickness);
      }
    }

    public EDiagramSymbols MarkerType
    {
      get { return m_MarkerType; }
      set
      {
        if (value == m_MarkerType)
        {
          return;
        }

        m_MarkerType = value;
        OnPropertyChanged(() => MarkerType);
      }
    }

    public Color MarkerColor
    {
      get { return m_MarkerColor; }
      set
      {
        if (value == m_MarkerColor)
        {
          return;
        }

        m_MarkerColor = value;
        OnPropertyChanged(() => MarkerColor);
      }
    }

    public double MarkerSize
    {
      get { return m_MarkerSize; }
      set
      {
        if (value == m_MarkerSize)
        {
          return;
        }

        m_MarkerSize = value;
        OnPropertyChanged(() => MarkerSize);
      }
    }

    public string YAxisID
    {
      get { return m_YAxisID; }
      set
      {
        if (value == m_YAxisID)
        {
          return;
        }

        m_YAxisID = value;
        OnPropertyChanged(() => YAxisID);
      }
    }

    public RenderableDataSeries RenderableSeries
    {
      get { return m_RenderableSeries; }
      set
      {
        if (value == m_RenderableSeries)
        {
          return;
        }

        m_RenderableSeries = value;
        OnPropertyChanged(() => RenderableSeries);
      }
    }

    public bool IsHighlighted
    {
      get { return m_IsHighlighted; }
      set
      {
        if (value == m_IsHighlighted)
        {
          return;
        }

        m_IsHighlighted = value;
        OnPropertyChanged(() => IsHighlighted);
      }
    }

    /// <summary>
    /// Returns every EDiagramSymbols value as a new array on each call.
    /// </summary>
    public static EDiagramSymbols[] Symbols
    {
      get
      {
        return (EDiagramSymbols[])System.Enum.GetValues(typeof(EDiagramSymbols));
      }
    }

    /// <summary>
    /// True only when the entry is visible and the series is not filtered. For example, a visible
    /// entry with Filtered set to true gives false.
    /// </summary>
    public bool IsVisible { get; private set; }

    /// <summary>
    /// The setter has no equality check, so every assignment recomputes IsVisible and raises its
    /// notification, even when the value is unchanged.
    /// </summary>
    public bool Filtered
    {
      get { return m_Filtered; }
      set
      {
        m_Filtered = value;
        UpdateVisibility();
      }
    }

    #region CTor

    /// <summary>
    /// The defaults are a dark red line one pixel wide and no marker, with a black marker colour
    /// and a marker size of 6 ready for use. Filtered is still false here, so IsVisible starts
    /// equal to the entry's visibility.
    /// </summary>
    public RenderableSeriesViewModel(DiagramEntryViewModel entry)
    {
      // Setup Default Line Style
      m_LineColor = Colors.DarkRed;
      m_StrokeThickness = 1;

      // Setup Default Marker Style
      m_MarkerType = EDiagramSymbols.None;
      m_MarkerColor = Colors.Black;
      m_MarkerSize = 6.0;

      m_YAxisID = string.Empty;
      m_RenderableSeries = null;

      m_Entry = entry;

      IsVisible = m_Entry.IsVisible && !Filtered;

      // The entry holds this handler, so later visibility changes on the entry update this series.
      m_Entry.VisibilityChanged += Entry_VisibilityChanged;
    }

    #endregion

    #region Private Methods

    private void Entry_VisibilityChanged(object sender, System.EventArgs e)
    {
      UpdateVisibility();
    }

    /// <summary>
    /// The notification is raised even when the recomputed value equals the previous one.
    /// </summary>
    private void UpdateVisibility()
    {
      IsVisible = m_Entry.IsVisible && !Filtered;
      OnPropertyChanged(() => IsVisible);
    }
    #endregion
  }
}
