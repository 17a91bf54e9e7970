/*
 * Word's document collection, reached through the application's Documents property; the Word
 * conversion calls Add on it.
 */
namespace Microsoft.Office.Interop.Word
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Documents
	/// </summary>
	[ComImport, DefaultMember("Item"), TypeIdentifier, Guid("0002096C-0000-0000-C000-000000000046")]
	public interface Documents : IEnumerable
	{
		/// <summary>
		/// All four arguments go by ref as VARIANTs, so callers must hold them in object variables;
		/// Cvtor passes the source path as Template.
		/// </summary>
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Document Add([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Template, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object NewTemplate, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object DocumentType, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Visible);

	}

}
