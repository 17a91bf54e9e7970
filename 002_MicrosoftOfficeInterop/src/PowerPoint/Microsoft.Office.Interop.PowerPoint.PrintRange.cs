namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// PrintRange
	/// </summary>
	[ComImport, TypeIdentifier, Guid("9149347F-5A91-11CF-8700-00AA0060263B")]
	public interface PrintRange
	{
	}
}
