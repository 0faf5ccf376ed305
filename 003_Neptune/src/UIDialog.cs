using System.Collections;
using UnityEngine;

/// <summary>
/// Base for every dialog. RsGUIManager.ReqDialog hangs it at the tail of a screen's node chain and
/// shows it; the back button removes it again, and once it is hidden the manager hands the last
/// clicked button to the caller's callback.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIDialog : UIBase
{
	/// <summary>
	/// ボタン構成. The value is handed on as an int: 0 shows a close button only, the others two
	/// buttons (OK2 is an OK with a cancel).
	/// </summary>
	public enum CommandType
	{
		OK,
		YesNo,
		OkCancel,
		OK2,
	}

	// NOTE: UIBindからコールするな
	public virtual void OnClick_BackButton()
	{
		RsGUIManager.RemoveDialog(this, true, false);
	}

	protected override void Awake()
	{
		base.Awake();
		OnShownE += OnShowDialogHideBarrier;
	}

	protected override void OnAwake()
	{
	}

	protected override void OnStart()
	{
	}

	protected override void OnUpdate()
	{
	}

	protected override void OnLateUpdate()
	{
	}

	protected override void OnShow()
	{
	}

	protected override void OnHidden()
	{
	}

	protected override void OnShown()
	{
	}

	protected override void OnHide()
	{
	}

	protected override void OnFocusIn()
	{
	}

	protected override void OnFocusOut()
	{
	}

	protected override void OnReload()
	{
	}

	protected override IEnumerator Init()
	{
		yield return null;
	}

	//! 表示時にインターセプターを外す (on every show, as UIAlert does).
	protected virtual void OnShowDialogHideBarrier()
	{
		RsGUIManager.HideBarrier(false);
	}

	//! 前のUIの直前に置く. The dialog keeps the sortingOrder of the chain's head and its panels go
	//! one above the deepest panel of the target.
	public override void SetFrontOf(UIBase _ui)
	{
		if (_ui)
		{
			NormalizePanelDepth(this, _ui.nodeHead.panel.sortingOrder, _ui.maxDepth + 1);
		}
	}
}
