/*
 * PowerPoint's collection of open presentations, reached through the application's Presentations
 * property; Cvtor calls Open on it.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using Microsoft.Office.Core;
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Presentations
	/// </summary>
	[ComImport, DefaultMember("Item"), TypeIdentifier, Guid("91493462-5A91-11CF-8700-00AA0060263B")]
	public interface Presentations : Collection, IEnumerable
	{
		/// <summary>
		/// Unlike Excel's Open, these flags are typed MsoTriState, with C# defaults of read-only
		/// false, untitled false and with-window true. Cvtor passes msoTrue, msoTrue and msoFalse.
		/// </summary>
		[DispId(2005)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Presentation Open([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] MsoTriState ReadOnly = MsoTriState.msoFalse, [In] MsoTriState Untitled = MsoTriState.msoFalse, [In] MsoTriState WithWindow = MsoTriState.msoTrue);
	}
}
