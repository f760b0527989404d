/*
 * Bundles four miscellaneous sections with a flag for differences from defaults and a method to
 * make them read-only or editable.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMiscellaneous : IEditState
	{
		ILogicSpecialMeasurement SpecialMeasurementSettings { get; }
		ILogicThresholds Thresholds { get; }
		ILogicWindowStretch WindowStretch { get; }
		ILogicLwtDispersion LwtDispersion { get; }

		bool AreMiscellaneousSettingsDifferentFromDefault { get; }

		void SetMiscellaneousSettingsReadOnly(bool isReadOnly);
	}
}
