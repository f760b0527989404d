/*
 * Draws a horizontal quality bar with one bordered column per red, yellow or green range, each
 * sized in proportion to its span. End columns hold arrows or markers, and part of the bar is
 * filled up to the current value in the colour of the range it falls in. Setting Quality gathers
 * its ranges into m_QualityRanges and listens for limit changes. A new Quality, a new QualityValue
 * or a changed limit each rebuild the grid from scratch through CreateBar.
 */
using LordeNo.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LordeNo.UI.Common
{
  public partial class QualityBarUserControl : UserControl
  {
    /// <summary>
    /// Both dependency properties pass changes to instance methods through static callbacks;
    /// QualityValue defaults to NaN, which draws no bar.
    /// </summary>
    public static readonly DependencyProperty QualityProperty =
    DependencyProperty.Register(nameof(Quality), typeof(QualityViewModel),
        typeof(QualityBarUserControl), new UIPropertyMetadata(null, QualityChanged));
    public static readonly DependencyProperty QualityValueProperty =
      DependencyProperty.Register(nameof(QualityValue), typeof(double),
        typeof(QualityBarUserControl), new UIPropertyMetadata(double.NaN, QualityValueChanged));

    /// <summary>
    /// The ranges that currently have handlers attached, kept so the handlers can be removed from
    /// exactly these objects when Quality changes.
    /// </summary>
    private List<QualityRangeViewModel> m_QualityRanges;
    private static void QualityChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
      QualityBarUserControl ctl = (QualityBarUserControl)o;
      ctl.OnQualityChanged(args.OldValue as QualityViewModel, args.NewValue as QualityViewModel);
    }

    private static void QualityValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
      QualityBarUserControl ctl = (QualityBarUserControl)o;
      ctl.CreateBar();
    }

    public QualityViewModel Quality
    {
      get { return (QualityViewModel)GetValue(QualityProperty); }
      set { SetValue(QualityProperty, value); }
    }
    public double QualityValue
    {
      get { return (double)GetValue(QualityValueProperty); }
      set { SetValue(QualityValueProperty, value); }
    }

    public QualityBarUserControl()
    {
      InitializeComponent();
      m_QualityRanges = new List<QualityRangeViewModel>();
    }

    private void OnQualityChanged(QualityViewModel oldQualit, QualityViewModel newQuality)
    {
      // Handlers come off the stored ranges, the same objects they were attached to, so no old
      // range keeps triggering rebuilds.
      foreach (var range in m_QualityRanges)
      {
        range.PropertyChanged -= Range_PropertyChanged;
      }
      m_QualityRanges.Clear();
      // A null Quality leaves the list empty, so CreateBar draws only the two empty end columns,
      // or nothing when the value is NaN.
      if (newQuality != null)
      {
        m_QualityRanges.AddRange(newQuality.BarRanges.RedRanges);
        m_QualityRanges.AddRange(newQuality.BarRanges.YellowRanges);
        m_QualityRanges.AddRange(newQuality.BarRanges.GreenRanges);
        foreach (var range in m_QualityRanges)
        {
          range.PropertyChanged += Range_PropertyChanged;
        }
      }
      CreateBar();
    }

    private void Range_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only limit changes affect the layout; changes to other range properties are ignored.
      if (e.PropertyName == "UpperLimit" || e.PropertyName == "LowerLimit")
      {
        CreateBar();
      }
    }

    private void CreateBar()
    {
      gridBar.Children.Clear();
      gridBar.ColumnDefinitions.Clear();

      if (double.IsNaN(QualityValue))
      {
        //Remove the bar items if the QualityValue is NaN
        return;
      }

      //add columns for the arrows
      gridBar.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.2, GridUnitType.Star) });
      // The range columns are later inserted between these two, so column 0 stays the left end and
      // the last column the right end.
      gridBar.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.2, GridUnitType.Star) });

      if (m_QualityRanges.Count == 0)
      {
        return;
      }

      double currentValueQuantified = QualityValue;
      // For absolute-value bars a negative reading is placed by its magnitude, so -12 is drawn as
      // 12.
      if (Quality != null && Quality.IsAbsoluteValueBar)
      {
        currentValueQuantified = Math.Abs(QualityValue);
      }

      //Order the values ascending
      m_QualityRanges.Sort();

      //min and max values
      QualityRangeViewModel firstRange = m_QualityRanges[0];
      // After sorting by the range type's own comparison, the first and last entries give the
      // bar's ends, and their distance is the span that every column width is divided by.
      QualityRangeViewModel lastRange = m_QualityRanges[m_QualityRanges.Count - 1];
      double barRangeValue = lastRange.UpperLimit - firstRange.LowerLimit;

      //Left arrow
      if (firstRange.QualityType == EQualityRangeType.Green) //DarkGreen
      {
        // A green first range gets a dark green left-pointing triangle, stretched by the Viewbox
        // to fill column 0.
        Polygon leftArrow = new Polygon();
        leftArrow.Points.Add(new Point(0, 50));
        leftArrow.Points.Add(new Point(100, 0));
        leftArrow.Points.Add(new Point(100, 100));
        leftArrow.Stroke = Brushes.Black;
        leftArrow.StrokeThickness = 0.4;
        leftArrow.Fill = Brushes.DarkGreen;

        Viewbox viewboxLeftArrow = new Viewbox() { Stretch = Stretch.Fill };
        viewboxLeftArrow.Child = leftArrow;
        gridBar.Children.Add(viewboxLeftArrow);
        Grid.SetColumn(viewboxLeftArrow, 0);
      }
      else if (firstRange.QualityType == EQualityRangeType.Red && currentValueQuantified < firstRange.LowerLimit)
      {
        Rectangle leftArrow = new Rectangle() { Fill = Brushes.Red };
        gridBar.Children.Add(leftArrow);
        Grid.SetColumn(leftArrow, 0);
      }
      else
      {
        // A hidden rectangle still takes column 0, keeping child k+1 the border of range k, which
        // the fill code relies on.
        Rectangle leftRect = new Rectangle() { Visibility = System.Windows.Visibility.Hidden };
        gridBar.Children.Add(leftRect);
        Grid.SetColumn(leftRect, 0);
      }

      // sumOld tracks the previous upper limit. brush and index stay green and range 0 when the
      // value falls in no range, for example when it equals the first lower limit.
      double sumOld = firstRange.LowerLimit;
      var borderList = new List<Border>();
      Brush brush = Brushes.Green;
      int index = 0;
      int count = 1;
      double upperLimit;

      //Middle range
      foreach (var item in m_QualityRanges)
      {
        upperLimit = item.UpperLimit;
        if (!item.HasUpperLimit)
        {
          upperLimit = item.UpperLimit;
        }

        // Inserting at count puts range k (zero-based) in column k+1, before the right end column.
        // Widths are relative: ranges 0–10, 10–30 and 30–40 give a span of 40 and stars of 0.25,
        // 0.5 and 0.25.
        gridBar.ColumnDefinitions.Insert(count, new ColumnDefinition() { Width = new GridLength((upperLimit - sumOld) / barRangeValue, GridUnitType.Star) });

        Border border = new Border()
        {
          BorderThickness = new Thickness(1.0),
          BorderBrush = Brushes.Black,
          Background = Brushes.White
        };
        borderList.Add(border);

        gridBar.Children.Add(border);
        Grid.SetColumn(border, count);

        // The range whose interval (previous upper, upper] holds the value supplies the fill
        // colour and its zero-based index.
        if (currentValueQuantified <= upperLimit && currentValueQuantified > sumOld)
        {
          switch (item.QualityType)
          {
            case EQualityRangeType.Green:
              brush = Brushes.DarkGreen;
              break;
            case EQualityRangeType.Yellow:
              brush = Brushes.Yellow;
              break;
            case EQualityRangeType.Red:
              brush = Brushes.Red;
              break;
          }
          index = count - 1;
        }
        count++;
        sumOld = upperLimit;
      }

      //Right arrow or rectangle
      if (lastRange.QualityType == EQualityRangeType.Green) //DarkGreen
      {
        Polygon rightArrow = new Polygon();
        rightArrow.Points.Add(new Point(0, 0));
        rightArrow.Points.Add(new Point(0, 100));
        rightArrow.Points.Add(new Point(100, 50));
        rightArrow.Stroke = Brushes.Black;
        rightArrow.StrokeThickness = 0.4;
        rightArrow.Fill = Brushes.DarkGreen;

        Viewbox viewboxLeftArrow = new Viewbox() { Stretch = Stretch.Fill };
        viewboxLeftArrow.Child = rightArrow;
        gridBar.Children.Add(viewboxLeftArrow);
        Grid.SetColumn(viewboxLeftArrow, count);
      }
      else if (lastRange.QualityType == EQualityRangeType.Red && currentValueQuantified > lastRange.UpperLimit)
      {
        Rectangle rightRect = new Rectangle() { Fill = Brushes.Red };
        gridBar.Children.Add(rightRect);
        Grid.SetColumn(rightRect, count);
      }
      else
      {
        Rectangle rightRect = new Rectangle() { Visibility = System.Windows.Visibility.Hidden };
        gridBar.Children.Add(rightRect);
        Grid.SetColumn(rightRect, count);
      }

      // With green on the left, the fill runs from the value to the right end; with green on the
      // right, it runs from the left end to the value. If neither end is green, every border stays
      // white.
      if (firstRange.QualityType == EQualityRangeType.Green)
      {
        if (currentValueQuantified > firstRange.LowerLimit && currentValueQuantified < lastRange.UpperLimit)
        {
          int i;
          // Ranges after the value's range are filled, and the loop ends with i equal to index,
          // the range to split.
          for (i = borderList.Count - 1; i > index; i--)
          {
            borderList[i].Background = brush;
          }

          var range = m_QualityRanges[i];
          GridLength lengthLength2Split = gridBar.ColumnDefinitions[i + 1].Width;
          var length2Split = lengthLength2Split.Value;
          // The value's range column is split at its relative position: range 10–30 with value 15
          // gives 0.25, so a 0.5 star column becomes 0.125 and 0.375.
          var percentage = (currentValueQuantified - range.LowerLimit) / (range.UpperLimit - range.LowerLimit);
          var lengthLeft = length2Split * percentage;
          var lengthRight = length2Split - lengthLeft;
          gridBar.ColumnDefinitions[i + 1].Width = new GridLength(lengthLeft, GridUnitType.Star);
          gridBar.ColumnDefinitions.Insert(i + 2, new ColumnDefinition() { Width = new GridLength(lengthRight, GridUnitType.Star) });
          // The range's border spans both halves. Later children move one column right before the
          // coloured half is inserted, so the shift loop must run before the insert.
          Grid.SetColumnSpan(gridBar.Children[i + 1], 2);
          for (int j = i + 2; j < gridBar.Children.Count; j++)
          {
            Grid.SetColumn(gridBar.Children[j], j + 1);
          }
          Border border = new Border()
          {
            BorderThickness = new Thickness(1.0),
            BorderBrush = Brushes.Transparent,
            Background = brush
          };
          gridBar.Children.Insert(i + 2, border);
          // Here the coloured border covers the right half, from the value onwards.
          Grid.SetColumn(border, i + 2);
        }
        else if (currentValueQuantified >= lastRange.UpperLimit)
        {
          // At or above the top limit nothing is filled; at or below the bottom limit everything
          // is dark green.
          foreach (var item in borderList)
          {
            item.Background = Brushes.Transparent;
          }
        }
        else
        {
          foreach (var item in borderList)
          {
            item.Background = Brushes.DarkGreen;
          }
        }
      }
      else if (lastRange.QualityType == EQualityRangeType.Green)
      {
        if (currentValueQuantified > firstRange.LowerLimit && currentValueQuantified < lastRange.UpperLimit)
        {
          int i;
          // Ranges before the value's range are filled, and i ends at index.
          for (i = 0; i < index; i++)
          {
            borderList[i].Background = brush;
          }

          var range = m_QualityRanges[i];
          var length2Split = gridBar.ColumnDefinitions[i + 1].Width.Value;
          var percentage = (currentValueQuantified - range.LowerLimit) / (range.UpperLimit - range.LowerLimit);
          var lengthLeft = length2Split * percentage;
          var lengthRight = length2Split - lengthLeft;
          gridBar.ColumnDefinitions[i + 1].Width = new GridLength(lengthLeft, GridUnitType.Star);
          gridBar.ColumnDefinitions.Insert(i + 2, new ColumnDefinition() { Width = new GridLength(lengthRight, GridUnitType.Star) });
          Grid.SetColumnSpan(gridBar.Children[i + 1], 2);
          for (int j = i + 2; j < gridBar.Children.Count; j++)
          {
            Grid.SetColumn(gridBar.Children[j], j + 1);
          }
          Border border = new Border()
          {
            BorderThickness = new Thickness(1.0),
            BorderBrush = Brushes.Transparent,
            Background = brush
          };
          gridBar.Children.Insert(i + 2, border);
          // Column i+1 is the left half, so the coloured part runs up to the value; the border
          // still goes in at child i+2, after the shift loop as above.
          Grid.SetColumn(border, i + 1);
        }
        else if (currentValueQuantified >= lastRange.UpperLimit)
        {
          // This mirrors the green-left case: a value at or above the top fills everything dark
          // green, and one at or below the bottom fills nothing.
          foreach (var item in borderList)
          {
            item.Background = Brushes.DarkGreen;
          }
        }
        else
        {
          foreach (var item in borderList)
          {
            item.Background = Brushes.Transparent;
          }
        }
      }
    }
  }
}
