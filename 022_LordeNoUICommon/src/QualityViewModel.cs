/*
 * Holds a quality setting's absolute-value-bar flag and builds separate range groupings for its
 * bar and its chart from the configuration object.
 */
namespace LordeNo.UI.Common
{
	using System.Linq.Expressions;
	using LordeNo.Configuration.Contracts;

	public class QualityViewModel : ViewModelBase
	{
		private bool m_IsAbsoluteValueBar;
		private QualityRangesViewModel m_BarRanges;
		private QualityRangesViewModel m_ChartRanges;

		public bool IsAbsoluteValueBar
		{
			get
			{
				return this.m_IsAbsoluteValueBar;
			}

			private set
			{
				if (value == this.m_IsAbsoluteValueBar)
				{
					return;
				}

				this.m_IsAbsoluteValueBar = value;
				this.OnPropertyChanged(() => this.IsAbsoluteValueBar);
			}
		}

		public QualityRangesViewModel BarRanges
		{
			get
			{
				return this.m_BarRanges;
			}

			private set
			{
				if (value == this.m_BarRanges)
				{
					return;
				}

				this.m_BarRanges = value;
				this.OnPropertyChanged(() => this.BarRanges);
			}
		}

		public QualityRangesViewModel ChartRanges
		{
			get
			{
				return this.m_ChartRanges;
			}

			private set
			{
				if (value == this.m_ChartRanges)
				{
					return;
				}

				this.m_ChartRanges = value;
				this.OnPropertyChanged(() => this.ChartRanges);
			}
		}

		public QualityViewModel(IQuality quality)
			: base(string.Empty)
		{
			// All three fields are filled directly from the configuration, so no change
			// notifications fire during construction and each grouping is built once; BarRanges
			// and ChartRanges are distinct QualityRangesViewModel instances even if the underlying
			// lists are the same.
			this.m_IsAbsoluteValueBar = quality.IsAbsoluteValueBar;
			this.m_BarRanges = new QualityRangesViewModel(quality.BarQuality.BarRanges);
			this.m_ChartRanges = new QualityRangesViewModel(quality.ChartQuality.ChartRanges);
		}
	}
}
