/*
 * Represents a UIBase panel whose GameObject is switched on in OnShow and off in OnHidden, tagged
 * with a FaceType of Root, Header or Footer. The focus hooks are sealed as no-ops, so subclasses
 * cannot react to focus. SetFrontOf and SetDepth both set drawing depth.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIFace : UIBase
{
	public enum FACE_TYPE
	{
		Root,
		Header,
		Footer,
	};
	public FACE_TYPE FaceType = FACE_TYPE.Root;
    
    protected override void OnAwake() { }
	protected override void OnStart() { }
	protected override void OnUpdate() { }
	protected override void OnLateUpdate() { }
	/// <summary>
	/// Activation happens in OnShow, but deactivation waits for OnHidden rather than OnHide, so the
	/// object stays active while hiding is still in progress.
	/// </summary>
	protected override void OnShow() { this.gameObject.SetActive(true); }
	protected override void OnShown() { }
	protected override void OnHide() { }
	protected override void OnHidden() { this.gameObject.SetActive(false); }
	protected sealed override void OnFocusIn() { }
	protected sealed override void OnFocusOut() { }
	protected override void OnReload() { }

	protected override IEnumerator Init()
	{
		yield break;
	}
	/// <summary>
	/// Raises this face above another UI by passing that UI's head sortingOrder and a new depth to
	/// NormalizePanelDepth.
	/// </summary>
	public override void SetFrontOf(UIBase _ui)
	{
		// Returns without change when _ui is null or a destroyed Unity object.
		if(!_ui) return;
		var lastMaxDepth = _ui.nodeHead.panel.sortingOrder;
		var _depth = _ui.culculateMaxDepth() + 1;
		// The depth never goes below 5. For example, a max depth of 2 gives 3, which becomes 5,
		// while a max depth of 9 gives 10.
		_depth = (_depth < 5)? 5 : _depth;
        NormalizePanelDepth(this, lastMaxDepth, _depth);
    }

    public void SetDepth(int depth)
    {
        var panel = this.gameObject.GetComponent<UIPanel>();
        if (panel != null)
            panel.depth = depth;
    }
}
