namespace Microsoft.Office.Interop.Word
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Document
	/// </summary>
	[ComImport, TypeIdentifier, Guid("0002096B-0000-0000-C000-000000000046")]
	public interface _Document
	{
		/// <summary>
		/// Arguments are the same ref objects as Application.Quit.
		/// </summary>
		[DispId(1105)]
		void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);

		/// <summary>
		/// From and To are read only with wdExportFromTo; FixedFormatExtClassPtr may be Missing.
		/// </summary>
		[DispId(556)]
		void ExportAsFixedFormat([In, MarshalAs(UnmanagedType.BStr)] string OutputFileName, [In] WdExportFormat ExportFormat, [In, DefaultParameterValue(false), Optional] bool OpenAfterExport, [In, DefaultParameterValue(WdExportOptimizeFor.wdExportOptimizeForPrint), Optional] WdExportOptimizeFor OptimizeFor, [In, DefaultParameterValue(WdExportRange.wdExportAllDocument), Optional] WdExportRange Range, [In, DefaultParameterValue(1), Optional] int From, [In, DefaultParameterValue(1), Optional] int To, [In, DefaultParameterValue(WdExportItem.wdExportDocumentContent), Optional] WdExportItem Item, [In, DefaultParameterValue(false), Optional] bool IncludeDocProps, [In, DefaultParameterValue(true), Optional] bool KeepIRM, [In, DefaultParameterValue(WdExportCreateBookmarks.wdExportCreateNoBookmarks), Optional] WdExportCreateBookmarks CreateBookmarks, [In, DefaultParameterValue(true), Optional] bool DocStructureTags, [In, DefaultParameterValue(true), Optional] bool BitmapMissingFonts, [In, DefaultParameterValue(false), Optional] bool UseISO19005_1, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object FixedFormatExtClassPtr);
	}
}
