/*
 * Word's fixed-format codes start at 17: PDF is 17 and XPS, which Cvtor uses, is 18.
 */
namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// WdExportFormat
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportFormat")]
	public enum WdExportFormat
	{
		wdExportFormatPDF = 17,
		wdExportFormatXPS = 18,
	}
}
