namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;

	/// <summary>
	/// Materials of the device's built-in library: count and up to DD_RBIB_MATERIAL_DESC_MAX_NUMBER
	/// descriptors.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DevDesc_RBibMaterialDesc {
		internal uint ItemsNumber;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeConstants.DD_RBIB_MATERIAL_DESC_MAX_NUMBER, ArraySubType = UnmanagedType.Struct)]
		internal tBI_DevDesc_RBibDescItem[] Items;
	}
}
