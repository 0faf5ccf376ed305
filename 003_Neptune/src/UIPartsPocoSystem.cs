using UnityEngine;

/// <summary>
/// ポコシステム: the footer's Poco button, which opens a menu of shortcuts. Created the way
/// UIPartsCommonBack is, on the opposite side of the footer; the one created last answers
/// PocoInstanceInit.
/// </summary>
public class UIPartsPocoSystem : MonoBehaviour
{
	private static UIPartsPocoSystem current;

	[SerializeField]	private	UIButtonTween	buttonPoco;		//! ポコのボタン
	[SerializeField]	private	GameObject		objMenu;		//! メニュー

	public bool FixedPos = false;

	public static UIPartsPocoSystem Create(UIBase _ui)
	{
		UIPartsPocoSystem poco = RsGUIManager.CreateUI<UIPartsPocoSystem>("UIPartsPocoSystem", _ui, true);
		poco.GetComponent<UIPanel>().depth = _ui.maxDepth + 1;
		return poco;
	}

	public static UIPartsPocoSystem Create(GameObject _parentObj, bool _fixedPos = true)
	{
		UIPartsPocoSystem poco = RsGUIManager.CreateUI<UIPartsPocoSystem>("UIPartsPocoSystem", _parentObj, true);
		poco.FixedPos = _fixedPos;
		return poco;
	}

	public static UIPartsPocoSystem Create(UIPanel _ui, bool _fixedPos = true)
	{
		UIPartsPocoSystem poco = RsGUIManager.CreateUI<UIPartsPocoSystem>("UIPartsPocoSystem", _ui, true);
		poco.GetComponent<UIPanel>().depth = _ui.depth + 1;
		poco.FixedPos = _fixedPos;
		return poco;
	}

	/// <summary>
	/// 表示中のポコを待機状態に戻す
	/// </summary>
	public static void PocoInstanceInit()
	{
		if (current != null)
		{
			current.ProcInit();
		}
	}

	private void Awake()
	{
		current = this;
	}

	/// <summary>
	/// With FixedPos the button goes 320 units right of the centre at the bottom of an 1136-tall
	/// reference screen, mirroring UIPartsCommonBack.
	/// </summary>
	private void Start()
	{
		if (FixedPos)
		{
			transform.position = RsGUIManager.uiCamera.cachedCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f + 320f * Screen.height / 1136f, 0f, 0f));
		}
	}

	private void OnDestroy()
	{
		if (current == this)
		{
			current = null;
		}
	}

	/// <summary>
	/// ポコを待機状態に戻す: the menu closed and the button usable.
	/// </summary>
	public void ProcInit()
	{
		DirectClose(true);
		if (buttonPoco != null)
		{
			UISupporter.SetEnableButtonTween(buttonPoco, true);
		}
	}

	/// <summary>
	/// メニューを閉じる
	/// </summary>
	public void DirectClose(bool _immediate)
	{
		if (objMenu != null)
		{
			objMenu.SetActive(false);
		}
	}

	public UIButtonTween GetButtonTween()
	{
		return buttonPoco;
	}
}
