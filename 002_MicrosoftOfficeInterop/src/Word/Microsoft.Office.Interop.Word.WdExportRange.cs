/*
 * Part of a Word document to export; Cvtor passes wdExportAllDocument (0) with From and To both 0.
 */
namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// WdExportRange
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportRange")]
	public enum WdExportRange
	{
		wdExportAllDocument = 0,
		wdExportSelection = 1,
		wdExportCurrentPage = 2,
		wdExportFromTo = 3,
	}
}
