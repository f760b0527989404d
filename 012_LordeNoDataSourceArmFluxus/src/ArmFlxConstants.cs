using LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.ArmFluxus
{
	// ReSharper disable InconsistentNaming
	internal class ArmFlxConstants
	{
		/// <summary>
		/// Size in bytes of every blob header; payload sizes below exclude it.
		/// </summary>
		public const int BlobHeaderSize = 32;
		
		// INPS
		public const int InputsBlobSize = 2000;
		/// <summary>
		/// The 1736 used bytes plus 232 reserved bytes come to 1968 of the 2000-byte blob.
		/// </summary>
		public const int InputsUsedSize = 1736;
		public const int InputsFileReservedSize = 232;

		// OUPS
		public const int OutputsFileReservedSize = 184;

		// DASO
		public const int DataSeriesHeaderSize = 55;
		public const int ChunkDescriptionHeaderSize = 13;
		public const int ChunkDescriptionSize = 388;


		// EOIS
		public const int EoiReservedSize = 32;
		public const int EoiLoggerItemSize = 44;

		// PicPROM binary data
		public const int PicPromReservedSize = 32;
		public const int PicPromSize = 132;

		// DDHW
		public const int DeviceDescriptionFileReservedSize = 264;
		
		// DGST
		public const int DeviceSetupFileReservedSize = 992;
		public const int ConfigPromFileReservedSize = 60;
		/// <summary>
		/// One item is 11 bytes: 8 + 1 + 2.
		/// </summary>
		public const int MinMaxItemSize = 11;      // 8+1+2
		public const int FactoryDefaultUsageItemSize = 4;
		public const int FactoryDefaultValueItemSize = 7;

		// SENP
		public const int SensorPromFileReservedSize = 32;
		public const int SensorPromSize = 260;

		// SSCR
		public const int SubstanceListFileReservedSize = 386;

		// UBKR
		public const int UserConcentrationFileReservedSize = 32; // Still reserves 32 bytes in the data file
		/// <summary>
		/// An empty blob is 68 bytes: the 32-byte header plus 36 payload bytes. The same holds for
		/// UBFL and UBMA.
		/// </summary>
		public const int UserConcentrationEmptyBlobSize = 68;
		public const int ConcentrationSize = 4096;
		public const int UserSubstancesNamesCount = 9;
		public const int UserSubstancesNameLength = 25;

		// UBFL
		public const int UserFluidReservedFileSize = 32; // Still reserves 32 bytes in the data file
		public const int UserFluidEmptyBlobSize = 68;
		/// <summary>
		/// Two fluid record sizes exist. 1800 is the older layout and 2304 the newer one; the same
		/// pairing applies to materials with 768 and 1280.
		/// </summary>
		public const int FluidDataOldSize = 1800;
		public const int FluidDataNewSize = 2304;

		// INIS / EmbeddedFile
		public const int EmbeddedFileReservedSize = 27;
		public const int EmbeddedFileItemSize = 25;
		public const int EmbeddedFileItemFileSize = 64;

		public const int OldUnsupportedEmbeddedFileSize = 68;


		// AFCP
		public const int AnalyticProbeSize = 512;
		public const int AnalyticProbeReservedSize = 31;


		// CACS
		public const int CalcChannelSetupFileSize = 2048;
		public const int CalcChannelSetupSize = 1496;

		// UBCO
		public const int UserLibraryCommentsFileReservedSize = 31;

		// UBMA
		public const int UserMaterialsFileReservedSize = 32; // Still reserves 32 bytes in the data file
		public const int UserMaterialsEmptyBlobSize = 68;
		public const int MaterialOldSize = 768;
		public const int MaterialNewSize = 1280;

		public class CurrentOutputSpecs
		{
			private const int PicModSpecIsPassive = 1;
			private const int PicModSpecIsSemiActive = 2;
			private const int PicModSpecIsActive = 3;
			private const int PicModSpecIsActivePassive = 4;

			private static byte mask = 0x07;

			/// <summary>
			/// Only the low three bits of the spec byte count. For example, 0x0B &amp; 0x07 = 3
			/// gives Active. Unknown codes such as 0 or 5 to 7 fall back to Switchable.
			/// </summary>
			public static ECurrentOutputType GetCurrentOutputType(byte specByte)
			{
				switch (specByte & mask)
				{
					// Semi-active outputs are reported as Active, because the output type has no
					// separate semi-active value.
					case PicModSpecIsSemiActive:
					case PicModSpecIsActive:
						return ECurrentOutputType.Active;
					case PicModSpecIsPassive:
						return ECurrentOutputType.Passive;
					case PicModSpecIsActivePassive:
						return ECurrentOutputType.Switchable;
					default:
						return ECurrentOutputType.Switchable;
				}
			}
		}
	}
}
