/*
 * Scales a fixed set of chart export layout values (a font size and four margins) to a target
 * image size, using a reference width of 1280. Reset copies in the unscaled defaults. Calculate
 * stores the requested width and height and derives one factor from the width alone. It multiplies
 * every default margin by that factor, and it rounds the font size and raises it to a minimum.
 * Each property raises change notification only when its value really changes. The report
 * constructor replaces the default chart margin before Reset copies it in, so the report layout
 * also carries through later Calculate calls.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

namespace LordeNo.UI.Common
{
    public class ChartExportSizesViewModel : ViewModelBase
    {
        /// <summary>
        /// Reference width for Scale: a width of 1280 gives a factor of 1.0.
        /// </summary>
        readonly int m_DefaultWidth = 1280;
        readonly int m_DefaultFontSize = 18;
        /// <summary>
        /// Floor for the scaled font size in Calculate; Reset sets the unscaled 18 directly and
        /// does not apply it.
        /// </summary>
        readonly int m_MinFontSize = 12;

        readonly Thickness m_DefaultSignalLegendMargin = new Thickness(0, 0, 15, -5);
        readonly Thickness m_DefaultChartLegendMargin = new Thickness(5, 3, 15, -5);
        readonly Thickness m_DefaultOverviewChartMargin = new Thickness(7, 7, 7, 7);
        /// <summary>
        /// Not readonly, because the report constructor replaces it before Reset and Calculate read
        /// it.
        /// </summary>
        Thickness m_DefaultChartMargin = new Thickness(7, 12, 7, 0);

        public ChartExportSizesViewModel() : base("")
        {
            // Reset sets only the font size and the margins. Width and Height stay 0 until
            // Calculate runs, so Scale reads 0 until then.
            this.Reset();
        }

        public ChartExportSizesViewModel(bool isReport) : base("")
        {
            if (isReport)
            {
                // Removes the left and right chart margin for the report layout. It must run
                // before Reset, which copies this field into ChartMargin.
                this.m_DefaultChartMargin = new Thickness(0, 12, 0, 0);
            }

            this.Reset();
        }

        #region Properties

        int m_FontSize;
        public int FontSize
        {
            get
            {
                return this.m_FontSize;
            }
            private set
            {
                // The equality check skips notification when the new value equals the stored one;
                // the margin setters below compare all four sides of the Thickness the same way.
                if (value == this.m_FontSize)
                {
                    return;
                }

                this.m_FontSize = value;
                this.OnPropertyChanged(() => this.FontSize);
            }
        }

        Thickness m_SignalLegendMargin;
        public Thickness SignalLegendMargin
        {
            get
            {
                return this.m_SignalLegendMargin;
            }
            private set
            {
                if (value == this.m_SignalLegendMargin)
                {
                    return;
                }

                this.m_SignalLegendMargin = value;
                this.OnPropertyChanged(() => this.SignalLegendMargin);
            }
        }

        Thickness m_ChartLegendMargin;
        public Thickness ChartLegendMargin
        {
            get
            {
                return this.m_ChartLegendMargin;
            }
            private set
            {
                if (value == this.m_ChartLegendMargin)
                {
                    return;
                }

                this.m_ChartLegendMargin = value;
                this.OnPropertyChanged(() => this.ChartLegendMargin);
            }
        }

        Thickness m_ChartMargin;
        public Thickness ChartMargin
        {
            get
            {
                return this.m_ChartMargin;
            }
            private set
            {
                if (value == this.m_ChartMargin)
                {
                    return;
                }

                this.m_ChartMargin = value;
                this.OnPropertyChanged(() => this.ChartMargin);
            }
        }

        Thickness m_OverviewChartMargin;
        public Thickness OverviewChartMargin
        {
            get
            {
                return this.m_OverviewChartMargin;
            }
            private set
            {
                if (value == this.m_OverviewChartMargin)
                {
                    return;
                }

                this.m_OverviewChartMargin = value;
                this.OnPropertyChanged(() => this.OverviewChartMargin);
            }
        }

        int m_Width;
        public int Width
        {
            get
            {
                return this.m_Width;
            }
            private set
            {
                if (value == this.m_Width)
                {
                    return;
                }

                this.m_Width = value;
                this.OnPropertyChanged(() => this.Width);
            }
        }

        int m_Height;
        public int Height
        {
            get
            {
                return this.m_Height;
            }
            private set
            {
                if (value == this.m_Height)
                {
                    return;
                }

                this.m_Height = value;
                this.OnPropertyChanged(() => this.Height);
            }
        }

        /// <summary>
        /// Only the width matters, so height never changes the layout values; for example 2560
        /// gives 2.0 and 640 gives 0.5.
        /// </summary>
        public double Scale
        {
            get { return (double)this.Width / (double)this.m_DefaultWidth; }
        }

        #endregion

        /// <summary>
        /// Example: Calculate(2560, 1280) gives factor 2.0, font 36 and ChartLegendMargin (10, 6,
        /// 30, -10). Calculate(640, 320) gives factor 0.5 and a font of 9.0, which is raised to the
        /// minimum of 12. A width of 0 zeroes every margin.
        /// </summary>
        public void Calculate(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            var factor = this.Scale;
            var fontSize = factor * this.m_DefaultFontSize;

            // Adding 0.5 and then truncating rounds positive values half up. For width 1000 the
            // font is 0.78125 * 18 = 14.0625, which becomes 14.
            this.FontSize = Math.Max((int)(fontSize + 0.5), this.m_MinFontSize);
            this.SignalLegendMargin = scaleThickness(this.m_DefaultSignalLegendMargin, factor);
            this.ChartLegendMargin = scaleThickness(this.m_DefaultChartLegendMargin, factor);
            this.ChartMargin = scaleThickness(this.m_DefaultChartMargin, factor);
            this.OverviewChartMargin = scaleThickness(this.m_DefaultOverviewChartMargin, factor);
        }

        public void Reset()
        {
            this.FontSize = this.m_DefaultFontSize;
            this.SignalLegendMargin = this.m_DefaultSignalLegendMargin;
            this.ChartLegendMargin = this.m_DefaultChartLegendMargin;
            this.ChartMargin = this.m_DefaultChartMargin;
            this.OverviewChartMargin = this.m_DefaultOverviewChartMargin;
        }
        
        /// <summary>
        /// Each side is multiplied on its own, so negative sides such as the legend bottom margins
        /// stay negative and grow in size.
        /// </summary>
        static Thickness scaleThickness(Thickness t, double f)
        {
            return new Thickness(t.Left * f, t.Top * f, t.Right * f, t.Bottom * f);
        }
    }
}
