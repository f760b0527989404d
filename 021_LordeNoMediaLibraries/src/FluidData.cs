/*
 * Defines fixed numeric fluid codes as compile-time ushort constants, along with a count of
 * fluid-specific arrays and a string count derived from it as that count plus one. The codes form
 * two contiguous runs, 10000 through 10118 and 13000 through 13027, and the separator lines group
 * entries without resetting or skipping numbers. The fluid count of 57 is a plain literal, not
 * computed from the codes, so adding or removing a code changes neither it nor the derived string
 * count of 58. Because these are const, each value is copied into every use at compile time.
 */
using System.Diagnostics.CodeAnalysis;

namespace LordeNo.MediaLibraries
{
	/// <summary>
	/// A list of fixed field lengths, used throughout the program.
	/// </summary>
	/// <remarks>
	/// The maximum number of fluids is limited by the data model and the operational 
	/// behaviour of the technical process analysis program
	/// </remarks>
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeCamelCase", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DESC", Justification = "Reviewed. Suppression is OK here." )]
	internal static class FluidData
	{
		/// <summary>
		/// The number of fluid specific arrays.
		/// </summary>
		internal const ushort RBIB_NO_OF_FLUIDS = 57;

		/// <summary>
		/// The total number of strings.
		/// i.e. constant RBIB_NO_OF_FLUID_STRINGS = RBIB_NO_OF_FLUIDS + 1;
		/// </summary>
		internal const ushort RBIB_NO_OF_FLUID_STRINGS = RBIB_NO_OF_FLUIDS + 1;
		//-------------------------------------------------------------------
		internal const ushort cDESC_AnderesMedium = 10000;
		//-------------------------------------------------------------------
		internal const ushort cDESC_Wasser = 10001;
		/// <summary>
		/// Codes here rise by exactly one per line, so inserting an entry in the middle would shift
		/// every later value, while appending above the highest used code in a range leaves all
		/// existing codes unchanged.
		/// </summary>
		internal const ushort cDESC_Benzin = 10002;
		internal const ushort cDESC_Ethylether = 10003;
		internal const ushort cDESC_Methanol = 10004;
		internal const ushort cDESC_Aceton = 10005;
		internal const ushort cDESC_Toluol = 10006;
		internal const ushort cDESC_HCL37 = 10007;
		internal const ushort cDESC_GlycolMEG = 10008;
		internal const ushort cDESC_Vinylchlorid = 10009;
		internal const ushort cDESC_Milch = 10010;
		internal const ushort cDESC_SaureSahne = 10011;
		internal const ushort cDESC_BPTrans_LT = 10012;
		internal const ushort cDESC_BPTrans_N = 10013;
		/// <summary>
		/// This code and the later R134 at 10017, R407C at 10092 and R410A at 10093 sit in
		/// different groups; codes are not ordered by name, so a numeric range test cannot pick out
		/// entries by a shared name part.
		/// </summary>
		internal const ushort cDESC_R22 = 10014;
		internal const ushort cDESC_CaCl2_45 = 10015;
		internal const ushort cDESC_CaCl2_15 = 10016;
		internal const ushort cDESC_R134 = 10017;
		internal const ushort cDESC_h2oEthanGlyk = 10018;
		internal const ushort cDESC_Diesel = 10019;
		internal const ushort cDESC_Milch_3P5 = 10020;
		internal const ushort cDESC_Milch_1P5 = 10021;
		internal const ushort cDESC_Milch_0P3 = 10022;
		//-------------------------------------------------------------------
		internal const ushort cDESC_Ammoniak = 10023;
		/// <summary>
		/// The run carries on from 10023 across the separator above, so group boundaries are visual
		/// only and no value between groups is skipped.
		/// </summary>
		internal const ushort cDESC_Kupfersulfat = 10024;
		internal const ushort cDESC_Cerloesung = 10025;
		internal const ushort cDESC_ZinnChloridloes = 10026;
		internal const ushort cDESC_ZinkStaubSuspens = 10027;
		internal const ushort cDESC_TapteMelk = 10028;
		internal const ushort cDESC_Chocomel = 10029;
		internal const ushort cDESC_ChocomelHV = 10030;
		internal const ushort cDESC_KoffieMelk = 10031;
		internal const ushort cDESC_WasserWMMunter20 = 10032;
		internal const ushort cDESC_WasserWMMueber20 = 10033;
		internal const ushort cDESC_Nutrison = 10034;
		internal const ushort cDESC_Nutridrink = 10035;
		internal const ushort cDESC_KakaoPasta = 10036;
		/// <summary>
		/// Three separate codes carry this name: 10037 here, plus 10101 and 10118 further down with
		/// a prefix added; a comparison against one of them does not match the others.
		/// </summary>
		internal const ushort cDESC_Natronlauge = 10037;
		internal const ushort cDESC_Salpetersaure = 10038;
		internal const ushort cDESC_ShellTerminaB = 10039;
		internal const ushort cDESC_GlycolH2O_30 = 10040;
		internal const ushort cDESC_GlycolH2O_50 = 10041;
		internal const ushort cDESC_Schwefelsaure_80 = 10042;
		internal const ushort cDESC_Schwefelsaure_96 = 10043;
		internal const ushort cDESC_Skydrol_500B4 = 10044;
		internal const ushort cDESC_HLP32 = 10045;
		internal const ushort cDESC_HLP46 = 10046;
		internal const ushort cDESC_HLP68 = 10047;
		internal const ushort cDESC_Quushortolubric200 = 10048;
		internal const ushort cDESC_Quushortolubric300 = 10049;
		/// <summary>
		/// The seven codes with this prefix, 10050 through 10056, are consecutive, so a range check
		/// from 10050 through 10056 covers exactly them as long as nothing is inserted between
		/// them.
		/// </summary>
		internal const ushort cDESC_ISOVG22 = 10050;
		internal const ushort cDESC_ISOVG32 = 10051;
		internal const ushort cDESC_ISOVG46 = 10052;
		internal const ushort cDESC_ISOVG68 = 10053;
		internal const ushort cDESC_ISOVG100 = 10054;
		internal const ushort cDESC_ISOVG150 = 10055;
		internal const ushort cDESC_ISOVG220 = 10056;
		internal const ushort cDESC_Skydrol_500LD4 = 10057;
		internal const ushort cDESC_Seewasser = 10058;
		internal const ushort cDESC_Ethanol = 10059;
		internal const ushort cDESC_GlycolH2O_20 = 10060;
		internal const ushort cDESC_GlycolH2O_40 = 10061;
		internal const ushort cDESC_HCL25 = 10062;
		internal const ushort cDESC_Schwefelsaure_30 = 10063;
		internal const ushort cDESC_Flusssaeure_50 = 10064;
		internal const ushort cDESC_Flusssaeure_80 = 10065;
		internal const ushort cDESC_NaOH_10 = 10066;
		internal const ushort cDESC_NaOH_20 = 10067;
		//-------------------------------------------------------------------
		internal const ushort cDESC_Bier = 10068;
		/// <summary>
		/// These two codes, 10068 and 10069, make up the smallest group, and the next group
		/// continues at 10070.
		/// </summary>
		internal const ushort cDESC_Saft = 10069;
		//-------------------------------------------------------------------
		internal const ushort cDESC_Rohoel_Leicht = 10070;
		internal const ushort cDESC_Rohoel_Schwer = 10071;
		internal const ushort cDESC_Mobiltherm594 = 10072;
		internal const ushort cDESC_Mobiltherm603 = 10073;
		internal const ushort cDESC_Gas_MethanGas = 10074;
		internal const ushort cDESC_Paraffin248 = 10075;
		internal const ushort cDESC_SilikonOel = 10076;
		internal const ushort cDESC_Skydrol_LD4_200 = 10077;
		//-------------------------------------------------------------------
		internal const ushort cDESC_Gas_ErdgasUser = 10078;
		/// <summary>
		/// The group begun by the entry above runs from 10078 to 10091, and not every name in it
		/// carries the Gas prefix, so the prefix alone does not identify this group.
		/// </summary>
		internal const ushort cDESC_Propan_L = 10079;
		internal const ushort cDESC_Gas_Propan_G = 10080;
		internal const ushort cDESC_Gas_Luft = 10081;
		internal const ushort cDESC_Gas_Sauerstoff = 10082;
		internal const ushort cDESC_Gas_Hydrogen = 10083;
		internal const ushort cDESC_Gas_Argon = 10084;
		internal const ushort cDESC_Gas_Helium = 10085;
		internal const ushort cDESC_Gas_Ethylen = 10086;
		internal const ushort cDESC_Gas_Ethylen_sc_Bis50bar = 10087;
		internal const ushort cDESC_Gas_Ethylen_sc_Ab50bar = 10088;
		internal const ushort cDESC_Gas_Nitrogen = 10089;
		// Obsolete.
		internal const ushort cDESC_Gas_Nitrogen_Ab50bar_OBSO = 10090;
		/// <summary>
		/// 10091 follows the obsolete code 10090 directly, so 10090 stays taken: no other constant
		/// in the class reuses it, and removing that line would leave a gap rather than shift this
		/// value.
		/// </summary>
		internal const ushort cDESC_Gas_StandardErdGas = 10091;
		//-------------------------------------------------------------------
		internal const ushort cDESC_R407C = 10092;
		internal const ushort cDESC_R410A = 10093;
		/// <summary>
		/// 10094 closes this short group; the next group resumes at 10095 with no gap.
		/// </summary>
		internal const ushort cDESC_Butane = 10094;
		//-------------------------------------------------------------------
		internal const ushort cDESC_KNZ_Schwefelsaeure = 10095;
		internal const ushort cDESC_KNZ_Salpetersaeure = 10096;
		internal const ushort cDESC_KNZ_Salzsaeure = 10097;
		internal const ushort cDESC_KNZ_Flusssaeure = 10098;
		internal const ushort cDESC_KNZ_Phosphorsaeure = 10099;
		internal const ushort cDESC_KNZ_Kalilauge = 10100;
		internal const ushort cDESC_KNZ_Natronlauge = 10101;
		internal const ushort cDESC_KNZ_Kalziumchlorid = 10102;
		internal const ushort cDESC_KNZ_Kaliumchlorid = 10103;
		internal const ushort cDESC_KNZ_Natriumchorid = 10104;
		internal const ushort cDESC_KNZ_Ammoniumnitrat = 10105;
		internal const ushort cDESC_KNZ_Caporlactam = 10106;
		internal const ushort cDESC_KNZ_Hydrofluorether = 10107;
		internal const ushort cDESC_KNZ_Urea = 10108;
		internal const ushort cDESC_KNZ_Formaldehyd = 10109;
		/// <summary>
		/// 10110 is distinct from the earlier 10059 whose name also ends in Ethanol, so a check
		/// against one code never matches the other.
		/// </summary>
		internal const ushort cDESC_KNZ_Ethanol = 10110;
		internal const ushort cDESC_KNZ_Monoethylenglykol = 10111;
		internal const ushort cDESC_KNZ_Propylenglykol = 10112;
		internal const ushort cDESC_KNZ_Triethylenglykol = 10113;
		/// <summary>
		/// This closes the twenty-code group that began at 10095.
		/// </summary>
		internal const ushort cDESC_KNZ_Isopropanol = 10114;
		//-------------------------------------------------------------------
		internal const ushort cDESC_PxID_NaClO_Chlorbleichlauge = 10115;
		internal const ushort cDESC_PxID_HCl___Salzsaeure = 10116;
		internal const ushort cDESC_PxID_HNO3__Salpetersaeure = 10117;
		/// <summary>
		/// 10118 is the highest code in the first range; the next constant jumps to 13000, so no
		/// code in this class uses 10119 through 12999.
		/// </summary>
		internal const ushort cDESC_PxID_NaOH__Natronlauge = 10118;
		//-------------------------------------------------------------------
		internal const ushort cDESCNL_VEwasser = 13000;
		/// <summary>
		/// Constants with the cDESCNL prefix form a second contiguous range of 28 codes, 13000
		/// through 13027, kept apart from the first range; that range can gain up to 2881 more
		/// codes (10119 to 12999) before it would reach 13000.
		/// </summary>
		internal const ushort cDESCNL_LNG_methane = 13001;
		internal const ushort cDESCNL_propylene = 13002;
		internal const ushort cDESCNL_isobutane = 13003;
		internal const ushort cDESCNL_GAS_ammoniaGas = 13004;
		internal const ushort cDESCNL_GAS_Nordsee_H = 13005;
		internal const ushort cDESCNL_GAS_Hol_L = 13006;
		internal const ushort cDESCNL_GAS_Russ_H = 13007;
		internal const ushort cDESCNL_GAS_Verb_L = 13008;
		internal const ushort cDESCNL_GAS_WEmsL = 13009;
		internal const ushort cDESCNL_GAS_NaturalGas_85p = 13010;
		internal const ushort cDESCNL_GAS_NaturalGas_90p = 13011;
		internal const ushort cDESCNL_GAS_NaturalGas_95p = 13012;
		internal const ushort cDESCNL_GAS_NatGridNorthport = 13013;
		internal const ushort cDESCNL_GAS_Williams_98p = 13014;
		internal const ushort cDESCNL_GAS_MS_HUB_96p = 13015;
		internal const ushort cDESCNL_GAS_EkofiskGas = 13016;
		internal const ushort cDESCNL_GAS_HighCO2andN2 = 13017;
		internal const ushort cDESCNL_GAS_HighN2Gas = 13018;
		internal const ushort cDESCNL_GAS_MedianHde2008 = 13019;
		internal const ushort cDESCNL_GAS_Algerie = 13020;
		internal const ushort cDESCNL_GAS_MerDuNord = 13021;
		internal const ushort cDESCNL_GAS_Slochteren = 13022;
		internal const ushort cDESCNL_GAS_MelangeNordRuss = 13023;
		internal const ushort cDESCNL_GAS_Russe = 13024;
		internal const ushort cDESCNL_GAS_Amarillo_90p = 13025;
		internal const ushort cDESCNL_GAS_GulfCoast = 13026;
		/// <summary>
		/// 13027 is the highest fluid code here, far below the ushort maximum of 65535, so every
		/// code fits its declared type without overflow.
		/// </summary>
		internal const ushort cDESCNL_GAS_Misch_H = 13027;
	}
}
