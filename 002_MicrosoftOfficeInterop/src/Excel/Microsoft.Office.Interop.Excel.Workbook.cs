namespace Microsoft.Office.Interop.Excel
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Workbook
	/// </summary>
	[ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
	public interface Workbook : _Workbook
	{
	}
}
