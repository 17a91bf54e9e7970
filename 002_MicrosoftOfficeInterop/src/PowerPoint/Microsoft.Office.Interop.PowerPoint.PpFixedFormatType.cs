/*
 * Format codes for PowerPoint export: XPS is 1 and PDF is 2, the reverse of Excel's enum, where
 * PDF is 0 and XPS is 1.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// PpFixedFormatType
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpFixedFormatType"), Guid("CD470FBB-4284-4670-87E5-F315EF63D556")]
	public enum PpFixedFormatType
	{
		ppFixedFormatTypeXPS = 1,
		ppFixedFormatTypePDF = 2,
	}

}
