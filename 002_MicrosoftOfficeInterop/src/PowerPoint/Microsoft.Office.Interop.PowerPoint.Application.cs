namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Application
	/// </summary>
	[ComImport, TypeIdentifier, Guid("91493442-5A91-11CF-8700-00AA0060263B"), CoClass(typeof(ApplicationClass))]
	public interface Application : _Application
	{
	}
}
