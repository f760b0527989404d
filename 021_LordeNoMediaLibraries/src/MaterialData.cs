/*
 * Defines fixed numeric material codes as compile-time ushort constants, plus a material count of
 * 26 and a string count derived as that count plus one, giving 27. Codes run contiguously from 0
 * to 32 and then in a separate range from 3000 to 3003, so 37 codes exist in all, and the count is
 * a plain literal rather than derived from them.
 */
using System.Diagnostics.CodeAnalysis;

namespace LordeNo.MediaLibraries
{
	/// <summary>
	/// A list of fixed data that represent a material, i.e. plastic, steel, iron, etc.
	/// </summary>
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeCamelCase", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "RBIB", Justification = "Reviewed. Suppression is OK here." )]
	internal static class MaterialData
	{
		/// <summary>
		/// This literal is independent of the private constant of the same name in
		/// MaterialConstants, which holds 16; the two are not linked.
		/// </summary>
		internal const ushort RbibNoOfMaterials = 26;

		internal const ushort RbibNoOfMaterialStrings = RbibNoOfMaterials + 1;
		//---------------------------------------------------------------

		internal const ushort cDESC_AnderesMaterial = 0;
		/// <summary>
		/// Code 0 on the line above is a defined entry, so a default-initialized ushort already
		/// equals it.
		/// </summary>
		internal const ushort cDESC_StahlNormal = 1;
		internal const ushort cDESC_StahlNiro = 2;
		internal const ushort cDESC_Plastik = 3;
		internal const ushort cDESC_KronGlas = 4;
		internal const ushort cDESC_Kupfer = 5;
		internal const ushort cDESC_Aluminium = 6;
		internal const ushort cDESC_Messing = 7;
		internal const ushort cDESC_Blei = 8;
		internal const ushort cDESC_GraugussLoew = 9;
		internal const ushort cDESC_DuktilerGus = 10;
		internal const ushort cDESC_Asbestzement = 11;
		internal const ushort cDESC_PVC = 12;
		internal const ushort cDESC_PE = 13;
		internal const ushort cDESC_PP = 14;
		internal const ushort cDESC_GraugussSEBA = 15;
		internal const ushort cDESC_Bitumen = 16;
		internal const ushort cDESC_Gummi = 17;
		internal const ushort cDESC_Plexiglas = 18;
		internal const ushort cDESC_TekaPEEK = 19;
		internal const ushort cDESC_TekaSON = 20;
		internal const ushort cDESC_Sintimid = 21;
		internal const ushort cDESC_CuNiFe = 22;
		internal const ushort cDESC_Titan = 23;
		internal const ushort cDESC_PFA = 24;
		internal const ushort cDESC_PVDF = 25;
		internal const ushort cDESC_Pi = 26;
		internal const ushort cDESC_Pei = 27;
		internal const ushort cDESC_Ppsu = 28;
		internal const ushort cDESC_GFK = 29;
		internal const ushort cDESC_DUPLEX = 30;
		internal const ushort cDESC_Edelstahl316Ti = 31;
		internal const ushort cDESC_HastelloyC22 = 32;
		/// <summary>
		/// The codes with the nl prefix start at 3000, leaving 33 through 2999 unused.
		/// </summary>
		internal const ushort cDESC_nlCuNi7030 = 3000;
		internal const ushort cDESC_nlCuNi9010 = 3001;
		internal const ushort cDESC_nlInconel = 3002;
		internal const ushort cDESC_nlNickel = 3003;
	}
}
