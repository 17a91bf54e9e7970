/*
 * Quality levels for Excel fixed-format export; Cvtor boxes xlQualityStandard, which is 0, into
 * the Quality argument.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// XlFixedFormatQuality
	/// </summary>
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFixedFormatQuality")]
	public enum XlFixedFormatQuality
	{
		xlQualityStandard = 0,
		xlQualityMinimum = 1,
	}
}
