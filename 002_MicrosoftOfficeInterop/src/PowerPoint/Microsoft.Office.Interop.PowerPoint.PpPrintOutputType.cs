/*
 * Kinds of output for PowerPoint export pages; Cvtor passes ppPrintOutputSlides, which is 1.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PpPrintOutputType
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpPrintOutputType"), Guid("8D624138-9944-443C-8BE1-EB10E90DD8C6")]
	public enum PpPrintOutputType
	{
		ppPrintOutputSlides = 1,
		ppPrintOutputTwoSlideHandouts = 2,
		ppPrintOutputThreeSlideHandouts = 3,
		ppPrintOutputSixSlideHandouts = 4,
		ppPrintOutputNotesPages = 5,
		ppPrintOutputOutline = 6,
		ppPrintOutputBuildSlides = 7,
		/// <summary>
		/// The values do not follow slide count: FourSlideHandouts is 8 and NineSlideHandouts is 9,
		/// both after Outline and BuildSlides, and OneSlideHandouts comes last at 10.
		/// </summary>
		ppPrintOutputFourSlideHandouts = 8,
		ppPrintOutputNineSlideHandouts = 9,
		ppPrintOutputOneSlideHandouts = 10,
	}

}
