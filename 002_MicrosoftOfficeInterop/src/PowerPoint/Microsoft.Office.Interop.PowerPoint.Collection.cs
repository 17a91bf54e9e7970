namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Collection
	/// </summary>
	[ComImport, TypeIdentifier, Guid("91493450-5A91-11CF-8700-00AA0060263B")]
	public interface Collection
	{
	}
}
