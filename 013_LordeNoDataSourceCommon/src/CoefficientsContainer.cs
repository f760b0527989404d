/*
 * Exposes one generated characteristic-curve record for editing, reading from and writing into the
 * record object it was given rather than a copy. Scalar fields go through the base SetValue one at
 * a time. The nine K coefficients move as a whole array: the getter packs them, and the setter
 * unpacks them and then raises a single change notification.
 */
namespace LordeNo.DataSource.Common
{
	using System;
	using LordeNo.Contracts.Common;
	using LordeNo.Contracts.DataSource;

	internal class CoefficientsContainer : ModelBase, ICoefficientsContainer
	{
		private readonly Generated.CharacteristicCurves m_Coeffs;

		public CoefficientsContainer(Generated.CharacteristicCurves coeffs, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) { m_Coeffs = coeffs; }

		public EEquation EquId
		{
			// A plain cast, so a stored number with no matching EEquation member comes back as an
			// unnamed enum value, not an error.
			get { return (EEquation)m_Coeffs.EquID_ENUM; }
			set { SetValue(ref m_Coeffs.EquID_ENUM, (uint)value); }
		}

		public UInt32 SpecBits
		{
			get { return m_Coeffs.SpecBits; }
			set { SetValue(ref m_Coeffs.SpecBits, value); }
		}

		public Double Xmin
		{
			get { return m_Coeffs.Bounds_Xmin; }
			set { SetValue(ref m_Coeffs.Bounds_Xmin, value); }
		}
		public Double Xmax
		{
			get { return m_Coeffs.Bounds_Xmax; }
			set { SetValue(ref m_Coeffs.Bounds_Xmax, value); }
		}
		public Double Ymin
		{
			get { return m_Coeffs.Bounds_Ymin; }
			set { SetValue(ref m_Coeffs.Bounds_Ymin, value); }
		}
		public Double Ymax
		{
			get { return m_Coeffs.Bounds_Ymax; }
			set { SetValue(ref m_Coeffs.Bounds_Ymax, value); }
		}

		public Double[] Coeffs
		{
			get
			{
				// Built fresh on each read, so editing the returned array changes nothing until it
				// is assigned back through the setter.
				var result = new Double[] 
				{ 
					m_Coeffs.K_0_, 
					m_Coeffs.K_1_, 
					m_Coeffs.K_2_, 
					m_Coeffs.K_3_, 
					m_Coeffs.K_4_, 
					m_Coeffs.K_5_,
					m_Coeffs.K_6_,
					m_Coeffs.K_7_,
					m_Coeffs.K_8_
				};
				return result;
			}
			set
			{
				// Copies at most nine entries in order. An array of 4 sets K_0_ to K_3_ and leaves
				// K_4_ to K_8_ as they were, and entries past index 8 are ignored. A null array
				// throws at value.Length.
				for (int i = 0; i < Math.Min(9, value.Length); i++)
				{
					switch (i)
					{
						case 0: m_Coeffs.K_0_ = value[0]; break;
						case 1: m_Coeffs.K_1_ = value[1]; break;
						case 2: m_Coeffs.K_2_ = value[2]; break;
						case 3: m_Coeffs.K_3_ = value[3]; break;
						case 4: m_Coeffs.K_4_ = value[4]; break;
						case 5: m_Coeffs.K_5_ = value[5]; break;
						case 6: m_Coeffs.K_6_ = value[6]; break;
						case 7: m_Coeffs.K_7_ = value[7]; break;
						case 8: m_Coeffs.K_8_ = value[8]; break;
					}
				}

				// Fired once after all writes, even when the array was empty and nothing changed.
				FireChanged(EDeviceDataChangeAction.ChangedCurrentSetup);
			}
			
		}



	}
}
