/*
 * Shows the own team's overdrive state: a countdown to the team's OverDriveLimit and, through an
 * object and a set of toggles, whether today is an overdrive day. Each serialized reference is
 * checked before use, and UILayoutOrder adjusts the dialog's ordering once everything is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGOverDriveTowa : UIDialog
{
	[SerializeField] private UICanvasWidgetBase				canvas;
	[SerializeField] private UIPartsCountDownTimer			CDTimer;

	[SerializeField] private GameObject						Obj_OverDriveDay;
	[SerializeField] private List<UICompositeToggle>		Toggle_OverDriveDay;

	//////////////////////////////////////////////////////////////////////
	// オーバーライド
	//////////////////////////////////////////////////////////////////////
	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		
		GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
		if(_gvgStatus == null)
		{
			InitFailed();
			yield break;
		}

		// カウントダウンを設定する
		if(CDTimer)
		{
			CDTimer.SetEndTime(_gvgStatus.MyTeam.OverDriveLimit);
		}

		if(Obj_OverDriveDay)
		{
			Obj_OverDriveDay.SetActive(_gvgStatus.IsOverDriveDay);
		}

		// 画像感
		if(Toggle_OverDriveDay != null)
		{
			foreach(UICompositeToggle _toggle in Toggle_OverDriveDay)
			{
				_toggle.booleanValue = _gvgStatus.IsOverDriveDay;
			}
		}		
		
		// UIのオーダー調整
		UILayoutOrder.AdjustLayout(gameObject);
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}
}
