/*
 * Shows the raid boss areas of one quest world in pages of four and lets the player switch to a
 * platinum raid view. Init asks for world info, and its success handler picks a world and asks for
 * that world's area list. Init then waits on the isEndAPIAccess flag, which only the area list
 * success handler sets, before SetAreaList builds icons, pages, arrows and pager dots and fetches
 * raid progress in the background. SetAreaList stores pageMaxNum, which CenterObjectChange later
 * reads. The sort dialog's result either reloads the area view through ReloadAreaList or, for
 * value 0, swaps to the platinum container, whose active state then decides which detail dialog
 * opens.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 抹殺指定Top画面
/// </summary>
public class UIScreenAreaMonsterTop : UIScreen
{
		/// <summary>
		/// Area container, shown when area raid progress loads and hidden when platinum progress
		/// loads, always the opposite of objectPlatinaRaid.
		/// </summary>
		[SerializeField]	private GameObject					objectAreaRaid = null;														//!< レイド障害
		/// <summary>
		/// Its activeSelf is how OnClick_RaidDetail tells which of the two views is on screen.
		/// </summary>
		[SerializeField]	private GameObject					objectPlatinaRaid = null;													//!< プラチナレイド障害
		/// <summary>
		/// Each child is one page; CenterObjectChange and OnClick_RaidDetailDelegate find pages by
		/// their position in its child list.
		/// </summary>
		[SerializeField]	private UIGrid						gridRaid = null;															//!< レイド障害用Grid
		[SerializeField]	private RsUICenterOnChild			centerOnChildRaid = null;													//!< レイド障害中央寄せ
		/// <summary>
		/// One group per page; SetAreaList activates only the first pageMaxNum groups.
		/// </summary>
		[SerializeField]	private List<GameObject>			objectRaidGroupList = null;													//!< レイドグループ配列
		/// <summary>
		/// Slot i shows area i of the area list and pairs with textureRaidList[i].
		/// </summary>
		[SerializeField]	private List<GameObject>			objectRaidList = null;														//!< レイド配列
		[SerializeField]	private List<UITexture>				textureRaidList = null;														//!< レイドアイコン配列
		[SerializeField]	private UISprite					spriteArrowLeft = null;														//!< 左矢印アイコン
		[SerializeField]	private UISprite					spriteArrowRight = null;													//!< 右矢印アイコン
		[SerializeField]	private UITable						tablePager = null;															//!< ページャー用テーブル
		[SerializeField]	private UIToggleGroup				toggleGroupPager = null;													//!< ページャー用ToggleGourp
		/// <summary>
		/// One dot per page, shown only when there are two or more pages.
		/// </summary>
		[SerializeField]	private List<UISprite>				spritePagerList = null;														//!< ページャー配列
		[SerializeField]	private UILabel						labelSortName = null;														//!< ソート対象名
		[SerializeField]	private GameObject					objectPlatinaLittle = null;													//!< プラチナレイドボタン小
		[SerializeField]	private GameObject					objectPlatinaBig = null;													//!< プラチナレイドボタン大

		/// <summary>
		/// Count of pages of four unlocked areas, rounded up; 0 when every area is locked.
		/// </summary>
		private Int32										pageMaxNum = 0;																//!< ページ数最大
		/// <summary>
		/// Init polls this each frame; it is set only by OnSuccess_API_AreaList.
		/// </summary>
		private bool										isEndAPIAccess = false;

		#region Init
		/// <summary>
		/// 画面の初期セットアップ
		/// </summary>
		protected override IEnumerator Init()
		{
				// Cleared first so a true value left from an earlier run cannot end the wait at
				// once.
				isEndAPIAccess = false;
				APIAccessParameter param = new APIAccessParameter();
				param.m_nQuestWorldTypeList = new List<object>();
				param.m_nQuestWorldTypeList.Add(1);
				List<APIRequestBase> requestList = APIAgent.Instance.GetWorldInfoRequestList(param);
				// On success this chains into the area list request, so the wait below covers both
				// requests.
				APIAgent.Instance.Access<uQuestWorldInfo>(requestList, (res) => OnSuccess_API_WorldInfo(), OnError_API_WorldInfo);
				// Only a successful area list response ends this loop; the error handlers call
				// InitFailed instead.
				while (!isEndAPIAccess) {
						yield return null;
				}
				SetAreaList();
				yield return null;
		}

		/// <summary>
		/// WorldInfo取得成功時
		/// </summary>
		private void OnSuccess_API_WorldInfo()
		{
				// Keeps the largest worldId, at least 1, whose status is neither 0 nor Lock,
				// whatever the list order. With worlds 1 open, 2 open and 3 locked it picks 2;
				// with none open it stays 1.
				Int32 selectWorldId = 1;
				if(masterDataManager.questWork.SelectWorldId <= 0)
				{
						foreach(uQuestWorldInfoData tmpData in masterDataManager.Instance.QuestWorldInfo.questWorldInfo)
						{
								//1番目のIDよりもWorldIdが小さかったら、また、ステータスがアクセスしていない場合は弾く
								if(selectWorldId > tmpData.worldId) continue;
								if((Int32)tmpData.status == 0 || tmpData.status == uQuestWorldInfoData.eWorldStatus.Lock) continue;
								selectWorldId = tmpData.worldId;
						}
				}
				
				// A world chosen earlier, for example from the sort dialog, is kept; only 0 or
				// less counts as unset.
				if(masterDataManager.questWork.SelectWorldId <= 0) masterDataManager.questWork.SelectWorldId = selectWorldId;
				APIAccessParameter param = new APIAccessParameter();
				param.m_nQuestWorldId = masterDataManager.questWork.SelectWorldId;
				List<APIRequestBase> requestList = APIAgent.Instance.GetMissionInfoRequestList(param);
				APIAgent.Instance.Access<uQuestAreaList>(requestList, OnSuccess_API_AreaList, OnError_API_AreaList);
		}
		#endregion

		#region CenterChange
		/// <summary>
		/// センターオブジェクトチェンジデリゲート
		/// </summary>
		/// <param name="centerChangeObject">Center change object.</param>
		private void CenterObjectChange(GameObject centerChangeObject)
		{
				List<Transform> childList = gridRaid.GetChildList();
				// FindIndex gives -1 when the object is not a direct child of the grid, and that
				// hides the left arrow.
				Int32 index = childList.FindIndex(x => x == centerChangeObject.transform);

				// With 3 pages, index 2 hides the right arrow and index 0 hides the left one.
				spriteArrowRight.gameObject.SetActive(index < pageMaxNum - 1);
				spriteArrowLeft.gameObject.SetActive(0 < index);
				toggleGroupPager.SetIndexValue(index);
		}

		#endregion

		#region ReloadAreaList
		/// <summary>
		/// エリアリスト再取得
		/// </summary>
		/// <returns>The area list.</returns>
		private IEnumerator ReloadAreaList()
		{
				APIAccessParameter param = new APIAccessParameter();
				param.m_nQuestWorldId = masterDataManager.questWork.SelectWorldId;
				List<APIRequestBase> requestList = APIAgent.Instance.GetMissionInfoRequestList(param);
				// The callbacks do nothing, so SetAreaList runs afterward whatever the result and
				// reads the data held in masterDataManager.
				yield return APIAgent.Instance.Access<uQuestAreaList>(requestList, (res) => { }, (e) => { });
				SetAreaList();
		}
		#endregion

		#region APIResponseCallBack
		/// <summary>
		/// AreaList取得成功時
		/// </summary>
		/// <param name="res">Res.</param>
		private void OnSuccess_API_AreaList(uQuestAreaList res)
		{
				isEndAPIAccess = true;
		}

		/// <summary>
		/// API WorldInfoエラー時
		/// </summary>
		/// <param name="apiData">API data.</param>
		private void OnError_API_WorldInfo(APIError apiData)
		{
				InitFailed();
		}

		/// <summary>
		/// システムエラー時
		/// </summary>
		/// <param name="apiData">API data.</param>
		private void OnError_API_AreaList(APIError apiData)
		{
				InitFailed();
		}
		#endregion

		#region AreaList
		/// <summary>
		/// エリアリスト設定
		/// </summary>
		private void SetAreaList()
		{
				List<uQuestAreaListData> tmpList = masterDataManager.Instance.QuestAreaList.areaList;
				// The rank label comes from the first area's clear reward, whose AssetValue is
				// used as a job id; this needs a non-empty area list.
				Int32 jobId = (Int32)masterDataManager.Instance.GetQuestAreaClearRewardData((Int32)tmpList[0].areaId).AssetValue;
				JobData jobData = masterDataManager.Instance.GetJobData(jobId);
				labelSortName.text = "ランク" + jobData.JobRank.GetAlias();
				Int32 statusCount = tmpList.FindAll((x) => x.areaStatus != uQuestAreaListData.eAreaStatus.Lock).Count;
				// Locked areas are not counted wherever they sit: 6 unlocked areas give 6 / 4f =
				// 1.5, so 2 pages, and 4 give exactly 1.
				pageMaxNum = Mathf.CeilToInt( statusCount / 4f);

				//ページ数だけオブジェクトを表示
				for(Int32 i = 0; i < this.objectRaidGroupList.Count; ++i)
				{
						if(i < pageMaxNum)
						{
								this.objectRaidGroupList[i].SetActive(true);
						}
						else
						{
								this.objectRaidGroupList[i].SetActive(false);
						}
				}
				APIAccessParameter paramRaidInfo = new APIAccessParameter();
				paramRaidInfo.m_nRaidbossIdList = new List<object>();

				//超討伐時間を取得するためのカウントダウンタイマーとレイドボス情報の取得
				for(Int32 i = 0; i < tmpList.Count; i++)
				{
						QuestAreaData data = masterDataManager.Instance.GetQuestAreaData((Int32)tmpList[i].areaId);
						// Areas past the last slot match neither branch, so they are not shown and
						// their boss ids are not requested.
						if(i < this.objectRaidList.Count && tmpList[i].areaStatus != uQuestAreaListData.eAreaStatus.Lock)
						{
								this.objectRaidList[i].SetActive(true);
								// Copied to a local so the async callback fills this slot's
								// texture and not a later one.
								UITexture _tex = textureRaidList[i];
								RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(data.RaidbossId, (_iconTexture) => { _tex.mainTexture = _iconTexture; } );
								// The button tween of each slot carries that area's raid boss id.
								this.objectRaidList[i].GetComponent<UIButtonTween>().commandValue = data.RaidbossId;
								paramRaidInfo.m_nRaidbossIdList.Add(data.RaidbossId);
						}
						else if(i < this.objectRaidList.Count)
						{
								this.objectRaidList[i].SetActive(false);
						}
				}
				
				//オフにしているエリアを非表示
				for(Int32 i = tmpList.Count; i < this.objectRaidList.Count; ++i)
				{
						this.objectRaidList[i].SetActive(false);
				}
				
				//最大値4つにしているので常に0番目にセンター位置を設定する
				Transform centerTransfrom = gridRaid.GetChild(0);
				centerOnChildRaid.CenterOn(centerTransfrom);
				gridRaid.Reposition();

				// Both arrows start hidden; only the right one comes back when there is more than
				// one page, because the view sits on page 0.
				spriteArrowLeft.gameObject.SetActive(false);
				spriteArrowRight.gameObject.SetActive(false);

				if(pageMaxNum > 1)
				{
						spriteArrowRight.gameObject.SetActive(true);
						toggleGroupPager.SetIndexValue(0);
				}

				//ページャーはページ数以外および最低2ページにならないと表示しない
				for(Int32 i = 0; i < spritePagerList.Count; ++i)
				{
						// With 2 pages dots 0 and 1 show; with 1 page none show.
						if(pageMaxNum > i && pageMaxNum > 1)
						{
								spritePagerList[i].gameObject.SetActive(true);
						}
						else
						{
								spritePagerList[i].gameObject.SetActive(false);
						}
				}

				// Runs after the dots are toggled so the table lays out only the visible ones.
				tablePager.Reposition();

				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestRaidbossProgress progress = new APIRequestRaidbossProgress();
				progress.raidbossIds = paramRaidInfo.m_nRaidbossIdList;
				requestList.Add(progress);
				requestList.Add(new APIRequestRaidbossOccurrence());
				// Progress and occurrence requests go out together without the usual access
				// display; only success switches to the area container, and failure leaves both
				// containers as they were.
				APIAgent.Instance.AccessHidden<uUserRaidbossProgress>(requestList, (res) => OnSuccess_API_RaidProgress(), (e) => OnFailed_API_RaidProgress());
		}

		/// <summary>
		/// 討伐状況取得成功時
		/// </summary>
		private void OnSuccess_API_RaidProgress()
		{
				this.objectAreaRaid.SetActive(true);
				this.objectPlatinaRaid.SetActive(false);
		}

		/// <summary>
		/// 討伐状況取得失敗時
		/// </summary>
		private void OnFailed_API_RaidProgress()
		{
		}
		#endregion

		#region OnClick
		/// <summary>
		/// 目パッチ一覧モーダル
		/// </summary>
		private void OnClick_MonsterSubjugationTop()
		{
				RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop", true);
		}

		/// <summary>
		/// レイド障害モーダル
		/// </summary>
		private void OnClick_RaidDetail(Int32 raidbossId)
		{
				// Both dialogs get the same boss id and the same close callback.
				if(objectPlatinaRaid.activeSelf)
				{
						var dialog = RsGUIManager.ReqDialog<UIDialogPlatinaMonsterDetail>("UIDialogPlatinaMonsterDetail");
						dialog.selectRaidbossId = raidbossId;
						dialog.mCallBack = OnClick_RaidDetailDelegate;
				}
				else
				{
						var dialog = RsGUIManager.ReqDialog<UIDialogAreaMonsterDetail>("UIDialogAreaMonsterDetail");
						dialog.selectRaidbossId = raidbossId;
						dialog.mCallBack = OnClick_RaidDetailDelegate;
				}
		}

		/// <summary>
		/// レイド障害モーダルデリゲート
		/// </summary>
		/// <param name="val">Value.</param>
		private void OnClick_RaidDetailDelegate(Int32 val)
		{
				List<uQuestAreaListData> tmpList = masterDataManager.Instance.QuestAreaList.areaList;
				for(Int32 i = 0; i < tmpList.Count; i++)
				{
						QuestAreaData  data = masterDataManager.Instance.GetQuestAreaData((Int32)tmpList[i].areaId);
						// Stops at the first area whose boss matches the id the dialog hands back.
						if(data.RaidbossId == val)
						{
								// Turns the area index into a 1-based page: i 0 to 3 gives page 1,
								// and i = 5 gives ceil(6 / 4) = 2, so the grid's child 1 is
								// centered.
								Int32 centerPage = Mathf.CeilToInt(((float)i + 1) / 4);
								List<Transform> childList = gridRaid.GetChildList();
								centerOnChildRaid.CenterOn(childList[centerPage - 1]);
								break;
						}
				}
		}

		/// <summary>
		/// ソートモーダル
		/// </summary>
		private void OnClick_Sort()
		{
				var dialog = RsGUIManager.ReqDialog<UIDialogAreaMonsterSort>("UIDialogAreaMonsterSort");
				dialog.mCallBack = OnClick_SortDelegate;
				// The dialog gets the current world id, and its callback returns a world id, or 0
				// for platinum.
				dialog.SelectWorldId = masterDataManager.questWork.SelectWorldId;
		}

		/// <summary>
		/// ソートモーダルデリゲート
		/// </summary>
		/// <param name="val">Value.</param>
		private void OnClick_SortDelegate(Int32 val)
		{
				// Stored before branching, so platinum mode saves 0, and a later Init treats that
				// as unset and chooses a world again.
				masterDataManager.questWork.SelectWorldId = val;
				//プラチナのときは検索APIを呼ばない
				if(val == 0)
				{
					APIAccessParameter param = new APIAccessParameter();
					param.m_nRaidbossIdList = new List<object>();
					// Entries 1 and 2 of the platinum boss data are also the ones that
					// OnSuccess_API_PlatinaRaidProgress sets on the small and large buttons.
					param.m_nRaidbossIdList.Add(masterDataManager.Instance.GetPlatinaRaidbossData(1).RaidbossId);
					param.m_nRaidbossIdList.Add(masterDataManager.Instance.GetPlatinaRaidbossData(2).RaidbossId);
					
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					APIRequestRaidbossProgress progress = new APIRequestRaidbossProgress();
					progress.raidbossIds = param.m_nRaidbossIdList;
					requestList.Add(progress);
					requestList.Add(new APIRequestRaidbossOccurrence());
					APIAgent.Instance.AccessHidden<uUserRaidbossProgress>(requestList, (res) => OnSuccess_API_PlatinaRaidProgress(), (e) => OnFailed_API_PlatinaRaidProgress());
				}
				else
				{
				// Any non-zero world rebuilds the area view through the reload coroutine.
				RsUtil.StartCoroutineSafe(this, ReloadAreaList());
				}
		}

		/// <summary>
		/// プラチナレイドの討伐状況取得成功時
		/// </summary>
		private void OnSuccess_API_PlatinaRaidProgress()
		{
				// The reverse of OnSuccess_API_RaidProgress, so only the platinum buttons stay on
				// screen.
				this.objectAreaRaid.SetActive(false);
				this.objectPlatinaRaid.SetActive(true);
				objectPlatinaLittle.GetComponent<UIButtonTween>().commandValue = masterDataManager.Instance.GetPlatinaRaidbossData(1).RaidbossId;
				objectPlatinaBig.GetComponent<UIButtonTween>().commandValue = masterDataManager.Instance.GetPlatinaRaidbossData(2).RaidbossId;
				// Replaces the rank text that SetAreaList wrote.
				labelSortName.text = "プラチナ";
		}

		/// <summary>
		/// プラチナレイドの討伐状況取得失敗時
		/// </summary>
		private void OnFailed_API_PlatinaRaidProgress()
		{
		}

		/// <summary>
		/// 障害ヘルプ
		/// </summary>
		private void OnClick_AreaRaidBanner()
		{
			// Opens the help page in a web view dialog with an OK command and no callback.
			const string MONSTER_SUBJUGATION_HELP_URL = "help/HelpView/?helpId=2&isWebViewLaunch=1&id=section12";

			// ヘルプURLを開く.
			UIDialogWebView.ShowDialog( "ヘルプ"
										, MONSTER_SUBJUGATION_HELP_URL
										, UIDialog.CommandType.OK
										, null
										, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
										, false
										, false
										);
		}

		/// <summary>
		/// プラチナヘルプ
		/// </summary>
		private void OnClick_PlatinaRaidBanner()
		{
			// Uses the same dialog settings as the area banner help.
			const string PLATINA_MONSTER_SUBJUGATION_HELP_URL = "help/HelpView/?helpId=2&isWebViewLaunch=1&id=section12";

			// ヘルプURLを開く.
			UIDialogWebView.ShowDialog( "ヘルプ"
										, PLATINA_MONSTER_SUBJUGATION_HELP_URL
										, UIDialog.CommandType.OK
										, null
										, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
										, false
										, false
										);
		}

		/// <summary>
		/// UI画面の説明ダイアログを格納する
		/// </summary>
		private void OnClick_Help()
		{
				// Uses the same web view dialog settings as both banner help handlers.
				const string HELP_URL = "help/HelpView/?helpId=2&isWebViewLaunch=1&id=section12";

				// ヘルプURLを開く.
				UIDialogWebView.ShowDialog( 
											"ヘルプ",
											HELP_URL,
											UIDialog.CommandType.OK,
											null,
											UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
											false,
											false
											);
		}

		/// <summary>
		/// 左移動
		/// </summary>
		private void OnClick_Left()
		{
		}

		/// <summary>
		/// 右移動
		/// </summary>
		private void OnClick_Right()
		{
		}
		#endregion
}
