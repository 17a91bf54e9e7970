/*
 * Excel application interface: Workbooks gives the collection that opens the source file, and
 * Cvtor calls Quit last, after the workbook is closed.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Application
	/// </summary>

	[TypeIdentifier, ComImport, DefaultMember("_Default"), Guid("000208D5-0000-0000-C000-000000000046")]
	public interface _Application
	{
		Workbooks Workbooks
		{
			[DispId(572)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(302)]
		void Quit();
	}
}
