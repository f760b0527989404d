/*
 * One quality range with lower and upper limits and a range type, where infinite limits mean that
 * side is unbounded; instances sort by lower limit.
 */
namespace LordeNo.UI.Common
{
	using System;
	using System.Linq.Expressions;
	using LordeNo.Configuration.Contracts;

	public class QualityRangeViewModel : ViewModelBase, IComparable<QualityRangeViewModel>
	{
		/// <summary>
		/// Infinity sentinels: HasUpperLimit and HasLowerLimit are false exactly when a limit
		/// equals these values.
		/// </summary>
		public const double NoUpperLimit = double.PositiveInfinity;
		public const double NoLowerLimit = double.NegativeInfinity;

		private double m_LowerLimit;
		private double m_UpperLimit;
		private EQualityRangeType m_QualityType;

		public double LowerLimit
		{
			get
			{
				return this.m_LowerLimit;
			}

			set
			{
				if (this.m_LowerLimit == value)
				{
					return;
				}

				this.m_LowerLimit = value;
				this.OnPropertyChanged(() => this.LowerLimit);
				// The Has flag is derived from the limit, so it is notified alongside it.
				this.OnPropertyChanged(() => this.HasLowerLimit);
			}
		}

		public bool HasLowerLimit
		{
			get
			{
				return this.m_LowerLimit != NoLowerLimit;
			}
		}

		public double UpperLimit
		{
			get
			{
				return this.m_UpperLimit;
			}

			set
			{
				if (this.m_UpperLimit == value)
				{
					return;
				}

				this.m_UpperLimit = value;
				this.OnPropertyChanged(() => this.UpperLimit);
				this.OnPropertyChanged(() => this.HasUpperLimit);
			}
		}

		public bool HasUpperLimit
		{
			get
			{
				return this.m_UpperLimit != NoUpperLimit;
			}
		}

		public EQualityRangeType QualityType
		{
			get
			{
				return this.m_QualityType;
			}

			set
			{
				if (value == this.m_QualityType)
				{
					return;
				}

				this.m_QualityType = value;
				this.OnPropertyChanged(() => this.QualityType);
			}
		}

		public QualityRangeViewModel(IQualityRange range)
			: base(string.Empty)
		{
			// Fields are set directly, so construction raises no change notifications.
			this.m_QualityType = range.Type;
			this.m_LowerLimit = range.LowerLimit;
			this.m_UpperLimit = range.UpperLimit;
		}

		public override string ToString()
		{
			return string.Format("Min: {0} Max: {1} Type: {2}", this.m_LowerLimit, this.m_UpperLimit, this.m_QualityType);
		}

		public int CompareTo(QualityRangeViewModel other)
		{
			// Any instance ranks after null; otherwise only lower limits are compared, so a range
			// from NoLowerLimit sorts before one starting at 0, and ranges with equal lower limits
			// compare as 0 whatever their upper limit or type.
			if (other == null)
			{
				return 1;
			}

			return this.m_LowerLimit.CompareTo(other.LowerLimit);
		}
	}
}
