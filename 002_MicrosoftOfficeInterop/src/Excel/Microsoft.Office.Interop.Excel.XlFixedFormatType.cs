/*
 * Output formats for Excel export; XPS is 1 here and in PowerPoint's enum but 18 in Word's, so
 * these enums are not interchangeable.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// XlFixedFormatType
	/// </summary>
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFixedFormatType")]
	public enum XlFixedFormatType
	{
		xlTypePDF = 0,
		xlTypeXPS = 1,
	}
}
