/*
 * Serializable group of references for a web view page: parent, title, web view, and back/next
 * toggles.
 */
using UnityEngine;

[System.Serializable]
public class UIWebViewParts
{
	public GameObject Parent;
	public UILabel labelTitle;
	public UIWebView webview;
	public UICompositeToggle buttonBack;
	public UICompositeToggle buttonNext;
}
