/*
 * Splits a list of quality ranges into green, yellow and red collections and reports the lowest
 * lower limit and the highest upper limit across them.
 */
namespace LordeNo.UI.Common
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using LordeNo.Configuration.Contracts;

	public class QualityRangesViewModel : ViewModelBase
	{
		public QualityRangesViewModel(IList<IQualityRange> ranges)
			: base(string.Empty)
		{
			this.RedRanges = new ObservableCollection<QualityRangeViewModel>();
			this.GreenRanges = new ObservableCollection<QualityRangeViewModel>();
			this.YellowRanges = new ObservableCollection<QualityRangeViewModel>();

			foreach (IQualityRange range in ranges)
			{
				switch (range.Type)
				{
					case EQualityRangeType.Green:
						this.GreenRanges.Add(new QualityRangeViewModel(range));
						break;
					case EQualityRangeType.Yellow:
						this.YellowRanges.Add(new QualityRangeViewModel(range));
						break;
					case EQualityRangeType.Red:
						this.RedRanges.Add(new QualityRangeViewModel(range));
						break;
					// Ranges of any other type are dropped and do not count toward Min or Max.
					default:
						break;
				}
			}
		}

		public ObservableCollection<QualityRangeViewModel> GreenRanges { get; private set; }

		public ObservableCollection<QualityRangeViewModel> YellowRanges { get; private set; }

		public ObservableCollection<QualityRangeViewModel> RedRanges { get; private set; }

		public double Min
		{
			get
			{
				// Recomputed on each read with no change notification; with no ranges it returns
				// double.MaxValue, and an unbounded range gives negative infinity.
				double localMin = double.MaxValue;
				foreach (QualityRangeViewModel range in this.RedRanges.Union(this.YellowRanges).Union(this.GreenRanges))
				{
					localMin = System.Math.Min(localMin, range.LowerLimit);
				}

				return localMin;
			}
		}

		public double Max
		{
			get
			{
				// Example: red from NoLowerLimit to 0 and green from 0 to 10 give Max 10 and Min
				// negative infinity; with no ranges Max is double.MinValue.
				double localMax = double.MinValue;
				foreach (QualityRangeViewModel range in this.RedRanges.Union(this.YellowRanges).Union(this.GreenRanges))
				{
					localMax = System.Math.Max(localMax, range.UpperLimit);
				}

				return localMax;
			}
		}
	}
}
