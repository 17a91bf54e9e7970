/*
 * Excel workbook interface with the two calls made on an opened workbook: ExportAsFixedFormat
 * writes the XPS file, then the finally block calls Close.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Workbook
	/// </summary>
	[TypeIdentifier, ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
	public interface _Workbook
	{
		/// <summary>
		/// LCIDConversion(3) passes the locale ID fourth, after SaveChanges, Filename and
		/// RouteWorkbook; Cvtor omits all three with Type.Missing.
		/// </summary>
		[DispId(277), LCIDConversion(3)]
		void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

		/// <summary>
		/// Only Type is required and it goes as a plain enum; the other parameters are VARIANTs, so
		/// booleans, the quality enum or Type.Missing all fit.
		/// </summary>
		[DispId(2493)]
		void ExportAsFixedFormat([In] XlFixedFormatType Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Quality, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IncludeDocProperties, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnorePrintAreas, [In, Optional, MarshalAs(UnmanagedType.Struct)] object From, [In, Optional, MarshalAs(UnmanagedType.Struct)] object To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object OpenAfterPublish, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FixedFormatExtClassPtr);
	}
}
