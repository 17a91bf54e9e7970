/*
 * What Word exports: the content alone (0), which Cvtor chooses, or the document with markup (7).
 */
namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// WdExportItem
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportItem")]
	public enum WdExportItem
	{
		wdExportDocumentContent = 0,
		wdExportDocumentWithMarkup = 7,
	}
}
