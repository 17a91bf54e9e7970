/*
 * Intent for PowerPoint fixed-format export; the interface default is Screen (1), and Cvtor passes
 * Print (2) instead.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PpFixedFormatIntent
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpFixedFormatIntent"), Guid("2CF9706B-E805-4EF6-BA87-7B7EBBD43D42")]
	public enum PpFixedFormatIntent
	{
		ppFixedFormatIntentScreen = 1,
		ppFixedFormatIntentPrint = 2,
	}
}
