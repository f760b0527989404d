using System.Diagnostics.CodeAnalysis;

namespace LordeNo.MediaLibraries
{
	/// <summary>
	/// Contains all material-related constants and literals for a BibMaterial.
	/// </summary>
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeCamelCase", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "UBIB", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BIB", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "RBIB", Justification = "Reviewed. Suppression is OK here." )]
	internal static class MaterialConstants
	{
		/// <summary>
		/// These limits are private and nothing else in this class refers to them.
		/// </summary>
		private const uint UbibMaxNoOfMaterials = 16u;
		private const uint UbibMaterialNameLength = 25u;
		private const uint BibMaterialNameLength = 17u;
		/// <summary>
		/// This limit of 16 differs from MaterialData.RbibNoOfMaterials, which is 26, so the two
		/// values must not be taken as the same count.
		/// </summary>
		private const uint RbibNoOfMaterials = 16u;
		private const uint MaxMaterialListLength = 42u;

		/// <summary>
		/// True if the sound speed should be used for calculating 'Esw' for clamp-on flowmeters.
		/// </summary>
		internal const uint BIB_MATER_PROP_SOUND_SPEED_LONG_CLAMPON = (1 << 0);
		/// <summary>
		/// True if the material is plastic.
		/// </summary>
		internal const uint BIB_MATER_PROP_IS_PLASTIC = (1 << 1);
	}
}
