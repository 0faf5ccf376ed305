/*
 * Declares an empty public class in the Neptune.Push namespace.
 */
using UnityEngine;


namespace Neptune.Push
{
	public class NpPushIOS
	{
	}
}
