namespace Microsoft.Office.Interop.Word
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Document
	/// </summary>
	[ComImport, TypeIdentifier, Guid("0002096B-0000-0000-C000-000000000046")]
	public interface Document : _Document
	{
	}
}
