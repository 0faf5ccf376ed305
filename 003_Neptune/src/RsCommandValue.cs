/*
 * Exposes the Values result codes as plain int constants, so callers can compare and store them as
 * ints without casting the enum.
 */
using UnityEngine;

public class RsCommandValue
{
	#region Values
	public enum Values : int
	{
		Custom = -1,
		None = 0,

		/// <summary>
		/// Numbering continues from None, so OK through Cancel are 1 to 5.
		/// </summary>
		OK,
		NG,
		Yes,
		No,
		Cancel,
	}
	#endregion

	#region Properties
	static public int	None
	{
		get { return (int)Values.None; }
	}
	static public int	Custom
	{
		get { return (int)Values.Custom; }
	}
	static public int	OK
	{
		get { return (int)Values.OK; }
	}
	static public int	NG
	{
		get { return (int)Values.NG; }
	}
	static public int	Yes
	{
		get { return (int)Values.Yes; }
	}
	static public int	No
	{
		get { return (int)Values.No; }
	}
	static public int	Cancel
	{
		get { return (int)Values.Cancel; }
	}
	#endregion
}
