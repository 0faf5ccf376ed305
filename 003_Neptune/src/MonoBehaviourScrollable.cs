using UnityEngine;

/// <summary>
/// スクロールビューの中で動く部品. It keeps the scroll view it is in and the one it was in before.
/// </summary>
public class MonoBehaviourScrollable : MonoBehaviour
{
	public UIScrollView scrollView;
	public UIScrollView prevScrollView;
}
