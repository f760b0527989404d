namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;

	/// <summary>
	/// Names of a user substance in up to UBIB_SUBSTANCE_NAMES_NUMBER languages.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_BibLocalizedNames {
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeConstants.UBIB_SUBSTANCE_NAMES_NUMBER, ArraySubType = UnmanagedType.Struct)]
		internal tBI_BibLocalizedName[] Language;
	}
}
