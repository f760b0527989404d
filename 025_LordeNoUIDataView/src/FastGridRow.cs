/*
 * Draws one row of cells directly onto the drawing context instead of creating a child element per
 * cell. Each entry of Items is cast to GridRowQuantityViewModel and drawn as centered,
 * state-colored text with a divider line at the cell's left edge. Every registered property shares
 * one change callback that invalidates the visual, so rebinding Items or changing font or size
 * repaints the row. MeasureOverride requests Count × CellWidth by CellHeight. OnMouseMove maps the
 * pointer's X position back to a cell index and shows that item's LongValue as the tooltip.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LordeNo.UI.DataView.Properties;

namespace LordeNo.UI.DataView
{
	public class FastGridRow : FrameworkElement
	{
		public IList Items
		{
			get { return (IList)GetValue(ItemsProperty); }
			set { SetValue(ItemsProperty, value); }
		}

		public Typeface Font
		{
			get { return (Typeface)GetValue(FontProperty); }
			set { SetValue(FontProperty, value); }
		}

		public double FontSize
		{
			get { return (double)GetValue(FontSizeProperty); }
			set { SetValue(FontSizeProperty, value); }
		}

		public double CellHeight
		{
			get { return (double)GetValue(CellHeightProperty); }
			set { SetValue(CellHeightProperty, value); }
		}

		public double CellWidth
		{
			get { return (double)GetValue(CellWidthProperty); }
			set { SetValue(CellWidthProperty, value); }
		}

		public Thickness Offset
		{
			get { return (Thickness)GetValue(OffsetProperty); }
			set { SetValue(OffsetProperty, value); }
		}

		/// <summary>
		/// A thin black divider pen, drawn at the left edge of every cell.
		/// </summary>
		private Pen LinePen = new Pen(Brushes.Black, 0.1);

		private Brush OkBrush = new SolidColorBrush(Color.FromRgb(0, 0, 0));
		private Brush OkBrush_Bit = new SolidColorBrush(Color.FromRgb(0, 0, 255));
		private Brush OkBrush_ErrorBits = new SolidColorBrush(Color.FromRgb(224, 0, 0));
		private Brush FailBrush = new SolidColorBrush(Color.FromRgb(255, 0, 0));
		private Brush NABrush = new SolidColorBrush(Color.FromRgb(190, 190, 190));
		private Brush DefaultBrush = new SolidColorBrush(Color.FromRgb(190, 190, 190));

		public FastGridRow()
		{
			// Freeze resources
			LinePen.Freeze();
			OkBrush.Freeze();
			OkBrush_Bit.Freeze();
			OkBrush_ErrorBits.Freeze();
			FailBrush.Freeze();
			NABrush.Freeze();
			DefaultBrush.Freeze();
		}

		// we only want to ever override the OnRender method
		protected override void OnRender(DrawingContext drawingContext)
		{
			// Items may hold any IList, but each entry must be a GridRowQuantityViewModel, or the
			// cast below throws.
			IList data = Items;

			// we can't draw what we don't have :)
			if (data == null)
			{
				return;
			}

			double height = CellHeight;
			double width = CellWidth;

			// loop over all labels, draw on screen
			for (int i = 0; i < data.Count; i++)
			{
				var model = (GridRowQuantityViewModel) data[i];

				Brush brush;
				// Colour choice, for example: a Valid Bit value "1" draws blue and "0" draws
				// black; a Valid DiagErrorBits value other than "0" draws dark red; Invalid draws
				// red; NeverSet and any other state draw grey.
				switch (model.MeasuringState)
				{
					case LordeNo.Contracts.DataSource.ELogValueState.Valid:
						if (model.GPP == LordeNo.Contracts.Common.GPP.Bit)
						{
							brush = model.Value != "0" ? OkBrush_Bit : OkBrush;
						}
						else if (model.LoggerCol == LordeNo.Contracts.Common.ELoggerCol.DiagErrorBits)
						{
							brush = model.Value != "0" ? OkBrush_ErrorBits : OkBrush;
						}
						else
						{
							brush = OkBrush;
						}
						break;
					case LordeNo.Contracts.DataSource.ELogValueState.Invalid:
						brush = FailBrush;
						break;
					case LordeNo.Contracts.DataSource.ELogValueState.NeverSet:
						brush = NABrush;
						break;
					default:
						brush = DefaultBrush;
						break;
				}

				var lblText = new FormattedText(
					model.Value,
					System.Globalization.CultureInfo.CurrentCulture,
					FlowDirection.LeftToRight,
					Font,
					FontSize,
					brush);
				lblText.TextAlignment = TextAlignment.Center;

				// Example with CellWidth 55, zero Margin and Offset, i = 2: x = 110 + 27.5 =
				// 137.5, the cell's center, which Center alignment centers the text on. The
				// divider is drawn at Offset.Left + 110, from -1 to height + 2.
				var pos = new Point((i * width) + Margin.Left + width / 2d + Offset.Left, Margin.Bottom);

				// draw text
				drawingContext.DrawText(lblText, pos);

				// draw vertical line
				drawingContext.DrawLine(LinePen, new Point(Offset.Left + i * width, -1), new Point(Offset.Left + i * width, height + 2d));
			}
		}

		// Calc amount of space we need
		protected override Size MeasureOverride(Size availableSize)
		{
			IList data = Items;

			// don't have any data!
			if (data == null)
			{
				return new Size(0, 0);
			}
			else
			{
				// Example: 10 items at the default 55 × 20 request 550 × 20, whatever space is
				// available.
				return new Size(data.Count * CellWidth, CellHeight);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			IList data = Items;

			if (data == null)
			{
				return;
			}

			double width = CellWidth;

			Point mp = e.GetPosition(this);

			// Reverses the cell layout; for example X = 130 with zero offsets and width 55 gives
			// 2.36, cast to index 2.
			int index = (int)((mp.X - Offset.Left - Margin.Left) / width);

			// no valid index, don't do anything
			if (index < 0 || index >= data.Count)
			{
				// Positions past the last cell show "n/a" instead of a stale tooltip.
				ToolTip = "n/a";
				return;
			}

			GridRowQuantityViewModel model = (GridRowQuantityViewModel)data[index];
			ToolTip = model.LongValue;
			// The base handler is called only when a cell was hit.
			base.OnMouseMove(e);
		}

		// register some property so that we may bind to them
		public static readonly DependencyProperty ItemsProperty =
			DependencyProperty.Register("Items", typeof(IList), typeof(FastGridRow), new PropertyMetadata(null, SomePropertyChanged));

		// register some property so that we may bind to them
		public static readonly DependencyProperty FontProperty =
			DependencyProperty.Register("Font", typeof(Typeface), typeof(FastGridRow), new PropertyMetadata(new Typeface("Segoe UI"), SomePropertyChanged));

		public static readonly DependencyProperty FontSizeProperty =
			DependencyProperty.Register("FontSize", typeof(double), typeof(FastGridRow), new PropertyMetadata(12.0, SomePropertyChanged));

		public static readonly DependencyProperty CellHeightProperty =
			DependencyProperty.Register("CellHeight", typeof(double), typeof(FastGridRow), new PropertyMetadata(20.0, SomePropertyChanged));

		/// <summary>
		/// The 55 default sets the cell pitch used in drawing, measuring and mouse hit-testing
		/// alike.
		/// </summary>
		public static readonly DependencyProperty CellWidthProperty =
			DependencyProperty.Register("CellWidth", typeof(double), typeof(FastGridRow), new PropertyMetadata(55.0, SomePropertyChanged));

		/// <summary>
		/// Only Left is read: it shifts the text, the dividers and the hit-test by the same amount.
		/// </summary>
		public static readonly DependencyProperty OffsetProperty =
			DependencyProperty.Register("Offset", typeof(Thickness), typeof(FastGridRow), new PropertyMetadata(new Thickness(), SomePropertyChanged));

		// if some property changes, we want to redraw the visual
		private static void SomePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// InvalidateVisual asks for a new render, so OnRender redraws the row with the new
			// value.
			var control = (FrameworkElement)d;
			control.InvalidateVisual();
		}
	}
}
