/*
 * Represents a page widget that looks up its parent UIPageView and its own UIWidget on first
 * access and caches them. It stores the page index given by OnPageChanged, which is -1 until the
 * first call.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIPage : MonoBehaviour {

	private UIPageView _pageView;
	public UIPageView pageView{ get { _pageView = _pageView ?? GetComponentInParent<UIPageView>(); return _pageView; } }
	private UIWidget widget;
	public UIWidget Widget{ get { widget = widget ?? GetComponent<UIWidget>(); return widget; } }
	public bool Initialized = false;
	[SerializeField] private int _page = -1;

	public virtual void OnPageChanged(int _page)
	{
		page = _page;
	}
	public int page { get { return this._page; } private set { this._page = value; } }
}
