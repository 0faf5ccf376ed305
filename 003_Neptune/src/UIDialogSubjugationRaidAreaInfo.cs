/*
 * Lists raid boss areas. Init brings the canvas in and requests the area dictionary through
 * APIAgent; success stores the response and runs SetAreaList, and an error runs InitFailed.
 * SetAreaList destroys the rows of the previous build and adds a part for each area with status 1
 * and a positive raid boss id. It shows labelAlert only when no area qualifies, and pads the table
 * with DUMMYDATA copies to at least six rows. The other buttons open town screens, help web views
 * or the sort dialog.
 */
using System.Collections;
using System.Collections.Generic;

using UI;
using UnityEngine;
/// <remarks>
///  実際の　各レイドの情報は 各レイドのダイアログを追加して行う予定とする
/// </remarks>
public class UIDialogSubjugationRaidAreaInfo : UIDialog
{
	[SerializeField]
	UITable table = null;

	[SerializeField]
	UIScrollView scrollView = null;

	/// <summary>
	/// Template that SetAreaList clones for the filler rows.
	/// </summary>
	[SerializeField]
	GameObject DUMMYDATA =null;
	
	// アニメーターと溝グラス
	[SerializeField]
	private UICanvasWidgetBase canvasAnim = null;

	[SerializeField]
	UILabel labelAlert = null;

	
	/// <summary>
	/// Response from the area dictionary request; it is set only in the success callback.
	/// </summary>
	private uRaidbossAreaDictionary DATA	=null;

	/// <summary>
	/// Every row added under the table, real or filler, so the next SetAreaList can destroy them.
	/// </summary>
	List<GameObject> objectRaidGroupList = new	List<GameObject> ();

	protected override IEnumerator Init()
	{
		canvasAnim.CanvasIn();
		APIRequestRaidbossAreaDictionary req = new APIRequestRaidbossAreaDictionary ();
		// The rows are built inside the success callback; on failure InitFailed runs and no rows
		// are built.
		yield return APIAgent.Instance.AccessHidden<uRaidbossAreaDictionary> (req, (res)=>{
			DATA = res;
			SetAreaList ();
		}, (e)=>{
			InitFailed();
		});
		yield return null;
	}
	/// <summary>
	/// ダイアログ開始後
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}
	/// <summary>
	/// ダイアログ開始アニメ
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		yield return new WaitForSeconds(0.4f);
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
	}
	protected override void OnUpdate()
	{
		
	}
	/// <summary>
	/// 戻るボタンが押された時の処理
	/// </summary>
	/// <param name="button">Button.</param>
	public override void OnClick_BackButton ()
	{
		UIDialogLoadingBarrier.ShowDialog (0);
		// 一つ戻る
		base.OnClick_BackButton ();
	}

	/// <summary>
	/// エリアのモンスター一覧画面
	/// </summary>
	private void OnClick_AreaMonster()
	{
		RsGUIManager.ReqScreen("Town/UIScreenAreaMonsterTop");
	}	
	
	/// <summary>
	/// 巨大　のモンスター一覧画面
	/// </summary>
	private void OnClick_KingMonster()
	{
		RsGUIManager.ReqScreen("Town/UIScreenSubjugationRareRaidTop");
	}	

	/// <summary>
	/// 世界タワー
	/// </summary>
	private void OnClick_CastleTop()
	{
		RsGUIManager.ReqScreen("Town/UIScreenCastleTop");
	}	

	/// <summary>
	/// 詳細
	/// </summary>
	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("次元獣とは", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// 一覧表示項目を作る
	/// </summary>
	private void SetAreaList()
	{
		List<uRaidbossAreaDictionaryData> areaList = null;

		if (DATA)
		{
			areaList = DATA.collectionList;
		}
		
		//-----------
		// 前回のデータを削除する
		//---------------
		foreach (GameObject Object in objectRaidGroupList)
		{
			Destroy (Object);
		}
		
		objectRaidGroupList.Clear ();
		
		
		
		//---------
		// レイドボスID=0 は表示しない
		// statusが 1以外は表示しない
		foreach (uRaidbossAreaDictionaryData area in areaList)
		{
			// Areas whose raid boss id is 0, and areas whose status is not 1, are skipped.
			if(area.status == 1 && area.raidbossId > 0)
			{
				UIPartsSubjugationRaidAreaInfo data= RsGUIManager.CreateUI<UIPartsSubjugationRaidAreaInfo> ("UIPartsSubjugationRaidAreaInfo", table.gameObject);
				data.raidBossId = area.raidbossId;
				data.SetView();
				objectRaidGroupList.Add (data.gameObject);
			}
		}
		
		//------------
		// 何も追加されていなかったら表示を切り替えき
		//---------------
		if (objectRaidGroupList.Count <= 0)
		{
			// The alert is decided before the fillers are added, so it reflects real rows only.
			labelAlert.gameObject.SetActive (true);
		}else
		{
			labelAlert.gameObject.SetActive (false);
		}

		//-------
		// 枠を補充する
		//--------
		
		GameObject newData = GameObject.Instantiate (DUMMYDATA);
		// One filler row is always added, even when there are already six or more real rows.
		objectRaidGroupList.Add (newData);
		
		RsUtil.Attach (newData, table.gameObject);
		
		
		// Pads to six rows: 2 real rows plus the first filler make 3, so the loop adds 3 more;
		// with 7 real rows the list holds 8 and the loop adds none.
		for (int i = objectRaidGroupList.Count; i < 6; i++)
		{
			newData = GameObject.Instantiate (DUMMYDATA);
			objectRaidGroupList.Add (newData);
			
			RsUtil.Attach (newData, table.gameObject);
		}
		
		// The table is laid out first, then the scroll view is returned to its start.
		table.Reposition ();
		scrollView.ResetPosition ();
	}

	/// <summary>
	/// モンスター討伐トップ画面の呼び出し
	/// </summary>
	private void OnClick_MonsterSubjugationTop()
	{
		RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop");
	}
	
	/// <summary>
	/// 並び変えの呼び出し
	/// </summary>
	private void OnClick_Sort()
	{
		UIDialogAreaMonsterSort dialog = RsGUIManager.ReqDialog<UIDialogAreaMonsterSort> ("UIDialogAreaMonsterSort", false);
		dialog.mCallBack = this.OnClick_SortDelegate;
		// The sort dialog gets the selected world id from shared quest state and reports back
		// through OnClick_SortDelegate.
		dialog.SelectWorldId = masterDataManager.questWork.SelectWorldId;
		// ここからはコールバックで処理を行う
	}	
	private void OnClick_SortDelegate(int val)
	{
		
	}	
	
	/// <summary>
	/// haner inforの呼び出し 次元の裂け目
	/// </summary>
	private void OnClick_AreaRaidBanner()
	{
		
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
	
	/// <summary>
	/// haner inforの呼び出し 空を開くもの
	/// </summary>
	private void OnClick_PlatinaRaidBanner()
	{
		// Both banner buttons open the same help page as OnClick_Help, under a different title.
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
}
