/*
 * Byte codes that mark a device answer as uncompressed or zipped.
 */
namespace LordeNo.DataProvider.ArmFluxus.Commands {
	internal enum FluxusAnswerCompression : byte {
		None = 0x41,
		Zipped = 0x61
	};
}
