/*
 * Dialog that lists the Action-type abilities of the job being edited in statusWork.jobEditData.
 * Init creates one list part per such ability and chooses the table height from the row count. It
 * waits a frame before repositioning the table and another before handing the rows to canvas2.
 * OnShown then fades canvas in, and canvas2 after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UdpLib;

///<summary>必殺技ダイアログ</summary>
public class UIDialogJobDeathblow : UIDialog
{
	[SerializeField]
	UITable				listTable;
	[SerializeField]
	BoxCollider			Collider_DragArea;
	[SerializeField]
	UICanvasWidgetBase	canvas;
	[SerializeField]
	UICanvasWidgetBase	canvas2;

	//保持するターゲットリスト
	private List<UIWidget> m_targetList = new List<UIWidget>();
	//CallBackメソッド
	static System.Action<int> gun;
	
	///<summary>初期化(NGUI)</summary>
	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		//初期化
		int job_id =masterDataManager.statusWork.jobEditData.jobId;
		int avatar_id = masterDataManager.statusWork.jobEditData.avatarId;
		JobData job_data = masterDataManager.Instance.GetJobData(job_id);
		//このジョブが使用可能な必殺技．
		List<AbilityData> ability_data_list = masterDataManager.Instance.GetAbilitySortUseLvList(job_id);
		foreach(AbilityData ability_data in ability_data_list)
		{
			//必殺技の取得
			if(ability_data.AbilityType ==  AbilityData.eType.Action)
			{
				//必殺技対応のパーツ要素を保持しつつ表示.
				UIPartsJobDeathblowList item = RsGUIManager.CreateUI<UIPartsJobDeathblowList>("UIPartsJobDeathblowList",listTable.gameObject);
				item.SetData(ability_data,job_data);
				m_targetList.Add(item.GetComponent<UIWidget>());
			}
		}
		Vector3 pos = listTable.transform.localPosition;
		// With three or more rows, a 2×120 blank widget is added to the table as trailing padding
		// and the table sits at y=500; with fewer rows it sits at y=400.
		if(m_targetList.Count >= 3)
		{
			UIWidget blank = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
			blank.width = 2;
			blank.height = 120;
			pos.y = 500;
		}
		else
		{
			pos.y = 400;
		}
		listTable.transform.localPosition = pos;
		
		// Each yield lets one frame pass: the table is repositioned a frame after the rows are
		// created, and the rows go to canvas2 a frame after that.
		yield return null;
		listTable.Reposition();
		
		yield return null;
		// Mirrors the three-row threshold above, so short lists (e.g. two rows) cannot be dragged.
		if(m_targetList.Count < 3)
		{
			Collider_DragArea.enabled = false;
		}
		// The row widgets are registered with canvas2 before CanvasIn, so they are included when
		// the canvas comes in.
		canvas2.AddTargetList(0,m_targetList);
		canvas2.CanvasIn();
		SubTutorialTalk();
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		// Yielding on the first fade makes canvas2 start fading only after canvas has finished.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		
	}
	//■■■イベント■■■
	private void SubTutorialTalk()
	{
	}

	///<summary>
	///閉じるボタンを押したときの処理
	///</summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	//必殺技とは？とかの文言出す
	private void OnClick_Raid()
	{
		// Shows an OK-only explanation of raid special moves; the callback does nothing.
		UIDialogMsg.ShowDialog(
			"VSレイド必殺技",
			"レイドバトルに発動可能な必殺技です",
			UIDialog.CommandType.OK,
			new Action<int>((x) =>
			{
			})
			);
	}
}
