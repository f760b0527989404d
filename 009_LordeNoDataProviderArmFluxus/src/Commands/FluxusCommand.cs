/*
 * Byte codes for the main command groups of a device request, running from Connect at zero up to
 * 0x18.
 */
namespace LordeNo.DataProvider.ArmFluxus.Commands {
	public enum FluxusCommand : byte {
		Connect =		0x00,
		DateTime =		0x0A,
		Setup =			0x0B,
		Bib =			0x0C,
		Logger =		0x0D,
		Measure =		0x0E,
		Info =			0x0F,
		System =		0x10,
		EOI =			0x11,
		ProcOut =		0x12,
		ProcInp =		0x13,
		LCD =			0x14,
		Beep =			0x15,
		DSP =			0x16,
		FieldBus =		0x17,
		MainCommand =	0x18
	};
}
