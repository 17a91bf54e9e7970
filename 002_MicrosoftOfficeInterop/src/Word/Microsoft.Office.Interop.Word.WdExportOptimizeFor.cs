/*
 * Optimization target for Word export; Cvtor passes wdExportOptimizeForPrint, which is 0.
 */
namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// WdExportOptimizeFor
	/// </summary>
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportOptimizeFor")]
	public enum WdExportOptimizeFor
	{
		wdExportOptimizeForPrint = 0,
		wdExportOptimizeForOnScreen = 1,
	}
}
