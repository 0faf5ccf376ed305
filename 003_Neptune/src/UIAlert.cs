/*
 * Alert dialog built on UIBase that requires a UIPanel, with nearly all lifecycle hooks left
 * empty. On Awake it subscribes to OnShownE, so the manager's barrier is hidden once the alert is
 * shown, and it unsubscribes in OnDestroy. SetFrontOf places its panels above a given UI. The back
 * button removes the alert through RsGUIManager.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Alert用Window
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIAlert : UIBase
{
	/// <summary>
	/// コマンドタイプ列挙
	/// </summary>
	public enum CommandType
	{
		OK,
		YesNo,
		YesNoCancel,
		OkCancel
	}
	
	protected sealed  override void Awake()
	{
		base.Awake();
		// Paired with the removal in OnDestroy, so the handler does not outlive this object.
		OnShownE += OnShowDialogHideBarrier;
	}
	
	protected sealed override void Start()
	{
		base.Start();
	}

	protected sealed override void Update()
	{
		base.Update();
	}

	// NOTE: UIBindからコールするな
	public virtual void OnClick_BackButton()
	{
		RsGUIManager.RemoveAlert(this, true, false);
	}
	
	protected override void OnDestroy()
	{
		OnShownE -= OnShowDialogHideBarrier;
		base.OnDestroy();
	}
	
	
	// template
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


	//! UIScreenと、Topの兄弟関係になるように設定する.
	public override void SetFrontOf(UIBase _ui)
	{
		if(_ui) {
			// The base sorting order is taken from the target UI's head panel.
			int baseSortingOrder = _ui.nodeHead.panel.sortingOrder;
			// Starts 10 above the target's maxDepth, with a floor of 20. A maxDepth of 3 gives 13,
			// which is raised to 20, while a maxDepth of 40 gives 50.
			int sortingOrder = _ui.maxDepth + 10;

			sortingOrder = (sortingOrder < 20) ? 20 : sortingOrder;
			NormalizePanelDepth(this, baseSortingOrder, sortingOrder);
		}
	}

	//! 表示時にインターセプターを外す. 
	protected virtual void OnShowDialogHideBarrier () {
		// 表示時にスクリーンに穴を空ける
		RsGUIManager.HideBarrier (false);
	}
}
