/*
 * Packed firmware bank record; Pack = 1 puts ui32MemStartAddr at offset 1 and ui32MemSizeMax at
 * offset 5, followed by sParamsDate.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_FWBank {
		internal byte ui8BankIsValid;
		internal uint ui32MemStartAddr;
		internal uint ui32MemSizeMax;
		internal sParamsDate_t sParamsDate;
	}
}
