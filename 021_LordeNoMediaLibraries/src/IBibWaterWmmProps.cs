using System.Diagnostics.CodeAnalysis;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
	/// <summary>
	/// Common interface for accessing the properties of BibWaterWmm, which is the entry point for
	/// the API-function that calculates all kinds of properties of the fluid water. The structures for water
	/// contain the thermodynamic properties, such as the density or the enthalpy, as floating point
	/// values that are determined from the coefficient arrays.
	/// </summary>
	[SuppressMessage( "Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Is obvious." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1303:ConstFieldNamesMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeCamelCase", Justification = "Reviewed. Suppression is OK here." )]
	[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifierContainsTypeName", Justification = "Reviewed. Suppression is OK here." )]
	internal interface IBibWaterWmmProps
	{
		/// <summary>
		/// Gets or sets the descriptor and hash for a specific BibWaterWmm accessor.
		/// </summary>
		IDescriptorAndHash DescriptorAndHash { get; set; }

		/// <summary>
		/// Gets or sets the density coefficients for a specific BibWaterWmm accessor.
		/// </summary>
		CoefficientsContainer Density { get; set; }

		/// <summary>
		/// Gets or sets the enthalpy coefficients for a specific BibWaterWmm accessor.
		/// </summary>
		CoefficientsContainer Enthalpy { get; set; }
	}
}
