/*
 * Base for views that apply parameter changes step by step. A subclass sets isChanged, and the
 * next update raises OnChancel if an apply is still running, then raises OnChange and starts a new
 * CoApplyParam. That enumerator is advanced by hand in both Update and LateUpdate, so twice per
 * frame. OnComplete fires when it ends, or at once if it is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class UIView : MonoBehaviour
{
	// 変更が必要ならば true にしておく
	public bool isChanged;

	// イベントハンドラーのタイプ
	public delegate void EventHandler(UIView _view);

	// 各イベント
	public event EventHandler OnChange;
	public event EventHandler OnComplete;
	public event EventHandler OnChancel;


	// 更新
	private void Update()
	{
		// 変更があるならば
		if (isChanged)
		{
			isChanged = false;
			this._ChangeParam();
		}

		// 反映
		if (m_CoApply != null)
		{
			if (!m_CoApply.MoveNext())
			{
				m_CoApply = null;
				if( this.OnComplete != null ) { this.OnComplete(this); }
			}
		}
	}

	// 遅延更新
	private void LateUpdate()
	{
			// 更新処理をもう一度行う
			this.Update();
	}

	// パラメーターを変化
	private void _ChangeParam()
	{
		// ハンドラーが入っているならばキャンセル
		if (m_CoApply != null)
		{
			if (OnChancel != null) { this.OnChancel(this); }
		}

		// チェンジイベントの発生
		if (OnChange != null)
		{
			OnChange(this);
		}

		// 適応
		m_CoApply = this.CoApplyParam();

		// 終了
		if (m_CoApply == null)
		{
			if( this.OnComplete != null ) { this.OnComplete(this); }
		}

	}

	// パラメーターの適応処理
	abstract protected System.Collections.IEnumerator CoApplyParam();
	
	// 適応中のハンドラー
	private System.Collections.IEnumerator m_CoApply;

}
