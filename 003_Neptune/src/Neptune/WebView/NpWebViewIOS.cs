/*
 * Declares an empty public class in the Neptune.WebView namespace.
 */
using UnityEngine;

namespace Neptune.WebView
{
	public class NpWebViewIOS
	{
	}
}
