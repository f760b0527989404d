/*
 * Byte codes for which parts of a command exchange are zipped.
 */
namespace LordeNo.DataProvider.ArmFluxus.Commands {
	internal enum FluxusCommandCompression : byte {
		None =			0x43,
		BlobZipped =	0x63,
		AnswerZipped =	0x46,
		Zipped =		0x66
	};
}
