/*
 * Dialog whose advice toggle index comes from one of two sources. Before BootDummy has ever been
 * called, Init sends a batched server request for the quest count-stop state and then uses the
 * banner ID stored in masterDataManager. Once BootDummy has raised the static counter, every later
 * instance skips the request and uses the counter as the index. The buttons open the PvP, story,
 * guild, status or world quest screens.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// クエストクリア時画面
/// 
/// 仕様：クエストを全てクリアした時に表示する
/// 　　　クリアしていれば表示されずにスルーする
/// 　　　画面遷移をしてきた場合はスルーされる
/// </summary>
public class UIDialogQuestAllClear : UIDialog {

	/// <summary>
	/// アドバイスビルボード
	/// </summary>
	#region SerializeField
		
	[SerializeField] UICompositeToggle adviceToggle;

	APIResponseSystemBannerListData banner;

	#endregion
	
	#region Member Function

	// ダミー分娩
	private static int dummyIndex = 0;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init()
	{
		// dummyIndex is static, so one BootDummy call affects every instance created after it.
		if(dummyIndex <= 0)
		{
			bool isAPIFinished = false;
	
			// クエスト一時停止状態API・バナーID取得API要求.
			var requestList = new System.Collections.Generic.List<APIRequestBase>();

			requestList.Add( new APIRequestQuestCountStop());

			// The detect-add request carries the WORLD category with the COUNTSTOP bit. It goes in
			// one batch with the count-stop request and a detect-get request.
			APIRequestSystemDetectAdd request = new APIRequestSystemDetectAdd();
			request.categoryId = APIDetect.CATEGORY.WORLD;
			request.detectBits = new System.Collections.Generic.List<int>();
			request.detectBits.Add( APIDetectBit.World.COUNTSTOP );
			//クエスト再開確認検知APIを追加。
			requestList.Add(request);
			requestList.Add(APIAgent.Instance.GetSystemDetectGet());

			// Waits for the batch to finish. Both callbacks return at once, and the banner ID is
			// read afterwards in either case.
			yield return APIAgent.Instance.Access<uQuestCountStop>(requestList
			                                                       , delegate(uQuestCountStop res)	// 成功時の処理
			                                                       {
				return ;
			}
			                                                       
			, delegate(APIError e) 	// 失敗時の処理
			                                                       {
				return ;
			}
			                                                       
			);
			
			this.adviceToggle.indexValue = masterDataManager.Instance.QuestCountStop.bannerId;
		}
		else
		{
			this.adviceToggle.indexValue = dummyIndex;
		}
	}

	/// <summary>
	/// ダミー分娩
	/// </summary>
	public void BootDummy()
	{
		// Each call moves the dummy toggle index one step further.
		dummyIndex ++;
	}

	protected override void OnShown()
	{
		base.OnShown();
	}
	//対人戦
	void OnClick_Pvp()
	{
		System.Action<UIScreenColosseumTop> action = delegate(UIScreenColosseumTop screen)
		{
			// Sets the logo animation flag through the action passed to ReqScreen.
			screen.IsLogoAnim = true;
		};
		RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false,false, action);
	}

	//ストーリー
	void OnClick_StoryMode()
	{
		RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop",true, false,false);
	}

	//ギルド
	void OnClick_Guild()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData",true);
	}

	//戦績
	void OnClick_Status()
	{
		RsGUIManager.ReqScreen("UIScreenMyStatus", true,false,false);
	}

	//クエスト
	void OnClick_Quest()
	{
		// 前回の場所を最新に上書き
		masterDataManager.questWork.SelectWorldId = UISupporter.GetLatestWorldId();

		// The selected world is set to the latest world before the screen is requested. The action
		// then starts that screen on its area list.
		System.Action<UIScreenWorldQuestList> action = delegate(UIScreenWorldQuestList _s)
		{
			_s.BootAreaList();
		};
		RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList",true, false,false, action);
	}
	#endregion Member Function
}
