/*
 * Which slides a PowerPoint export covers; Cvtor passes ppPrintAll (1) and leaves the PrintRange
 * argument null.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PpPrintRangeType
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpPrintRangeType"), Guid("F8FB4BD4-ECE4-4009-9FA6-AC93191315EB")]
	public enum PpPrintRangeType
	{
		ppPrintAll = 1,
		ppPrintSelection = 2,
		ppPrintCurrent = 3,
		ppPrintSlideRange = 4,
		ppPrintNamedSlideShow = 5,
		ppPrintSection = 6,
	}

}
