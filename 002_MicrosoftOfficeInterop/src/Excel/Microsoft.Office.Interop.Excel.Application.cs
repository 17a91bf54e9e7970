namespace Microsoft.Office.Interop.Excel
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Application
	/// </summary>
	[ComImport, TypeIdentifier, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
	public interface Application : _Application
	{
	}
}
