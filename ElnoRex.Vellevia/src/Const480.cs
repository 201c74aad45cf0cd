/*
 * Groups integer constants named as maximum lengths for a printer text and owner contact fields,
 * usable within the assembly without creating an instance.
 */
using System.Diagnostics.CodeAnalysis;

namespace ElnoRex.Vellevia
{
	/// <summary>
	/// Turns off StyleCop's rule that every element be documented, so these constants need no
	/// per-member comments.
	/// </summary>
	[SuppressMessage( "StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Don't document content description." )]
	internal class Const480
	{
		public const int MaxLengthPrinterText = 24;
		public const int MaxLengthOwnerCity = 20;
		public const int MaxLengthOwnerName = 20;
		public const int MaxLengthOwnerStreet = 20;
		public const int MaxLengthOwnerCompany = 20;
		public const int MaxLengthOwnerPlz = 10;
		public const int MaxLengthOwnerTel = 24;
		public const int MaxLengthOwnerFax = 24;
		public const int MaxLengthOwnerMobile = 24;
		public const int MaxLengthOwnerEmail = 48;
		public const int MaxLengthOwnerHomePage = 48;
	}
}
