/*
 * Wraps one ELoggerCol identifier in a view model that can be compared directly with the enum
 * value.
 */
namespace LordeNo.UI.Common
{
	using System;
	using System.Linq.Expressions;
	using LordeNo.Contracts.Common;

	public class MeasurementPropertyViewModel : ViewModelBase, IEquatable<ELoggerCol>
	{
		private ELoggerCol m_MeasurementProperty;

		public MeasurementPropertyViewModel(ELoggerCol propertyIdentifier)
			: base(string.Empty)
		{
			// Goes through the setter, so an identifier equal to the enum's default value raises
			// no notification, because the field already holds it.
			MeasurementProperty = propertyIdentifier;
		}

		public ELoggerCol MeasurementProperty
		{
			get
			{
				return this.m_MeasurementProperty;
			}

			private set
			{
				if (value == this.m_MeasurementProperty)
				{
					return;
				}

				this.m_MeasurementProperty = value;
				this.OnPropertyChanged(() => this.MeasurementProperty);
			}
		}

		public override string ToString()
		{
			return string.Format("Property: {0}", this.m_MeasurementProperty);
		}

		public bool Equals(ELoggerCol other)
		{
			return this.m_MeasurementProperty == other;
		}
	}
}
