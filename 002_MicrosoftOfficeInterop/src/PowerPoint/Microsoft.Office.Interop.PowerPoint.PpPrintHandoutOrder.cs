/*
 * Handout order for PowerPoint export; VerticalFirst (1) is both the interface default and the
 * value Cvtor passes.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PpPrintHandoutOrder
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpPrintHandoutOrder"), Guid("D3A902F8-8526-4DDB-A72E-218C989128DB")]
	public enum PpPrintHandoutOrder
	{
		ppPrintHandoutVerticalFirst = 1,
		ppPrintHandoutHorizontalFirst = 2,
	}
}
