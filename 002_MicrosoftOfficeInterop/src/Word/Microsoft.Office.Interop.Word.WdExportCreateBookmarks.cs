/*
 * Bookmark modes for Word export; no values are written, so they run 0, 1 and 2 in order, and
 * Cvtor passes the first.
 */
namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// WdExportCreateBookmarks
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportCreateBookmarks")]
	public enum WdExportCreateBookmarks
	{
		wdExportCreateNoBookmarks,
		wdExportCreateHeadingBookmarks,
		wdExportCreateWordBookmarks,
	}
}
