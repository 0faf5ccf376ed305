/*
 * Declares an empty public class in the Neptune.Sns namespace.
 */
using UnityEngine;

namespace Neptune.Sns
{
	public class NpTwitteriOS
	{
	}
}
