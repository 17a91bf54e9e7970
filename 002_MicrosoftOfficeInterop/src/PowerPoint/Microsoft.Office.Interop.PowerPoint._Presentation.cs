/*
 * Interface for an open presentation: ExportAsFixedFormat writes the XPS output, and Close, called
 * from the finally block, releases it before PowerPoint quits.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using Microsoft.Office.Core;
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Presentation
	/// </summary>
	[ComImport, Guid("9149349D-5A91-11CF-8700-00AA0060263B"), TypeIdentifier]
	public interface _Presentation
	{
		/// <summary>
		/// Takes no arguments, unlike the Excel and Word Close calls, which take three VARIANTs
		/// each.
		/// </summary>
		[DispId(2039)]
		void Close();

		/// <summary>
		/// Path and FixedFormatType are required; every other parameter has a
		/// DefaultParameterValue, so a call may stop after the type. Only ExternalExporter is a
		/// VARIANT that takes Type.Missing. PrintRange is a COM interface that defaults to null.
		/// </summary>
		[DispId(2096)]
		void ExportAsFixedFormat([In, MarshalAs(UnmanagedType.BStr)] string Path, [In] PpFixedFormatType FixedFormatType, [In, DefaultParameterValue(PpFixedFormatIntent.ppFixedFormatIntentScreen), Optional] PpFixedFormatIntent Intent, [In, DefaultParameterValue(MsoTriState.msoFalse), Optional] MsoTriState FrameSlides, [In, DefaultParameterValue(PpPrintHandoutOrder.ppPrintHandoutVerticalFirst), Optional] PpPrintHandoutOrder HandoutOrder, [In, DefaultParameterValue(PpPrintOutputType.ppPrintOutputSlides), Optional] PpPrintOutputType OutputType, [In, DefaultParameterValue(MsoTriState.msoFalse), Optional] MsoTriState PrintHiddenSlides, [In, DefaultParameterValue(null), MarshalAs(UnmanagedType.Interface), Optional] PrintRange PrintRange, [In, DefaultParameterValue(PpPrintRangeType.ppPrintAll), Optional] PpPrintRangeType RangeType, [In, MarshalAs(UnmanagedType.BStr), DefaultParameterValue(""), Optional] string SlideShowName, [In, DefaultParameterValue(false), Optional] bool IncludeDocProperties, [In, DefaultParameterValue(true), Optional] bool KeepIRMSettings, [In, DefaultParameterValue(true), Optional] bool DocStructureTags, [In, DefaultParameterValue(true), Optional] bool BitmapMissingFonts, [In, DefaultParameterValue(false), Optional] bool UseISO19005_1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ExternalExporter);
	}
}
