namespace Microsoft.Office.Interop.Word
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	/// <summary>
	/// _Application
	/// </summary>
	[ComImport, TypeIdentifier, DefaultMember("Name"), Guid("00020970-0000-0000-C000-000000000046")]
	public interface _Application
	{
		/// <summary>
		/// Collection whose Add creates a document from a template file.
		/// </summary>
		Documents Documents
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The document last added or opened in this instance.
		/// </summary>
		Document ActiveDocument
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// All three arguments are ref objects; Missing leaves each at Word's default.
		/// </summary>
		[DispId(1105)]
		void Quit([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
	}
}
