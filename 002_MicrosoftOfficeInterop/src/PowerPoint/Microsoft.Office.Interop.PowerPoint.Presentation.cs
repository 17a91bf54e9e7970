namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Presentation
	/// </summary>
	[ComImport, TypeIdentifier, Guid("9149349D-5A91-11CF-8700-00AA0060263B")]
	public interface Presentation : _Presentation
	{
	}
}
