/*
 * PowerPoint application interface: Presentations gives the collection that opens the source file,
 * and Quit runs after the presentation is closed.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Application
	/// </summary>
    [ComImport, Guid("91493442-5A91-11CF-8700-00AA0060263B"), DefaultMember("Name"), TypeIdentifier]
    public interface _Application
	{
		Presentations Presentations
		{
			[DispId(2001)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(2021)]
		void Quit();
	}
}
