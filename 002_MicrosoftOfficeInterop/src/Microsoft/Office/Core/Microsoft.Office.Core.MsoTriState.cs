/*
 * Office tri-state flag: msoTrue is -1, with all bits set, not 1, while msoCTrue is 1. Cvtor uses
 * msoTrue and msoFalse when it opens presentations.
 */
namespace Microsoft.Office.Core
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// MsoTriState
	/// </summary>
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse = 0,
		msoCTrue = 1,
		msoTriStateToggle = -3,
		msoTriStateMixed = -2,
	}
}
