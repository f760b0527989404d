/*
 * Presents one channel's signal threshold record as four byte limits and a usage switch. Each is a
 * property object built around a private getter and setter pair that reaches the record's field
 * when called. Usage lists factory default, off and on as its supported values. Every property
 * takes its default or range from the shared defaults tables.
 */
namespace LordeNo.DataSource.Common
{
	using LordeNo.Contracts.DataSource;
	using LordeNo.Contracts.Common;
	using LordeNo.DataSource.Common.Models;
	using static LordeNo.Definitions.Units;

	using ArmFluxus = ArmFluxus;

	/// <summary>
	/// Wraps one generated threshold record in place. Setters go through SetValue so the owner is
	/// told of each change.
	/// </summary>
	internal class Thresholds : ModelBase, IThresholds
	{
		readonly Generated.PhysicalChannelSignalThresholds m_Thresholds;

		public Thresholds(Generated.PhysicalChannelSignalThresholds thresholds, DataChangedHandler dataChangedHandler)
			: base(dataChangedHandler)
		{
			m_Thresholds = thresholds;
			Usage = new FluxusPropertySupportedValues<EUsage>("Usage", SetUsage, GetUsage,
				new[] { EUsage.FactoryDefault, EUsage.Off, EUsage.On }, ArmFluxus.ArmFluxusDefaults.Usages.DSPUserThreshold.AsEUsage);
			// The four byte limits share one range and the same unit; only the name and the field
			// they reach differ.
			FrontUpper = new QualifiedFluxusProperty<byte>("FrontUpper", SetFrontUpper, GetFrontUpper, ArmFluxus.ArmFluxusDefaults.MinMax.User.Byte, new GPPUnit("NUM", 1, 0, 0));
			FrontLower = new QualifiedFluxusProperty<byte>("FrontLower", SetFrontLower, GetFrontLower, ArmFluxus.ArmFluxusDefaults.MinMax.User.Byte, new GPPUnit("NUM", 1, 0, 0));
			BackUpper = new QualifiedFluxusProperty<byte>("BackUpper", SetBackUpper, GetBackUpper, ArmFluxus.ArmFluxusDefaults.MinMax.User.Byte, new GPPUnit("NUM", 1, 0, 0));
			BackLower = new QualifiedFluxusProperty<byte>("BackLower", SetBackLower, GetBackLower, ArmFluxus.ArmFluxusDefaults.MinMax.User.Byte, new GPPUnit("NUM", 1, 0, 0));
		}

		public IFluxusPropertyWithSupportedValues<EUsage> Usage { get; private set; }
		public IQualifiedFluxusProperty<byte> FrontUpper { get; private set; }
		public IQualifiedFluxusProperty<byte> FrontLower { get; private set; }
		public IQualifiedFluxusProperty<byte> BackUpper { get; private set; }
		public IQualifiedFluxusProperty<byte> BackLower { get; private set; }



		/// <summary>
		/// Stores the enum as its raw uint. Reading back goes through EUsg.From rather than a cast,
		/// so that converter decides which EUsage the stored number becomes.
		/// </summary>
		private void SetUsage(LordeNo.Contracts.DataSource.EUsage v) { SetValue(ref m_Thresholds.Usage_enum, (uint)v); }
		private LordeNo.Contracts.DataSource.EUsage GetUsage() { return LordeNo.DataSource.ArmFluxus.EUsg.From(m_Thresholds.Usage_enum); }
		
		private void SetFrontUpper(byte v) { SetValue(ref m_Thresholds.FU, v); }
		private byte GetFrontUpper() { return m_Thresholds.FU; }
		
		private void SetFrontLower(byte v) { SetValue(ref m_Thresholds.FL, v); }
		private byte GetFrontLower() { return m_Thresholds.FL; }
		
		private void SetBackUpper(byte v) { SetValue(ref m_Thresholds.BU, v); }
		private byte GetBackUpper() { return m_Thresholds.BU; }
		
		private void SetBackLower(byte v) { SetValue(ref m_Thresholds.BL, v); }
		private byte GetBackLower() { return m_Thresholds.BL; }

	}
}
