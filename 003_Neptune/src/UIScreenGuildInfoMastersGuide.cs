/*
 * Shows a completion message naming the player's new guild and, in the tutorial, relabels the back
 * button. Its forward button leads to the tutorial guild battle screen after a fade during the
 * tutorial, otherwise to the guild top screen.
 */
using UnityEngine;
using System.Collections;

using DeviceKit = RS.DeviceKit;

public class UIScreenGuildInfoMastersGuide : UIScreen
{
	//==============================================================
	//@@@Unity上でアタッチされているStateVariable
	//それぞれのGameObject
	
	[SerializeField] private UILabel labelGuildName = null;
	[SerializeField] private UILabel labelBackButtonText = null;

	//==============================================================

	/// <summary>初期化</summary>
	protected override IEnumerator Init()
	{
		//----------------
		//ギルド名称設定
		labelGuildName.text = string.Format("コレで[ffcc00]{0}[-]の設立完了デス！\nちなみにこの[ff6600]ギルドマスターの手引き[-]は重要なので飛ばし読みとかダメ､絶対！",
			masterDataManager.Instance.UserTeamInfo.teamData.teamName );

		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			labelBackButtonText.text = "戻る";
		}

		yield break;
	}

	/// <summary>ギルドTOPへ</summary>
	private void OnClick_GotoGuildTop()
	{
		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			// The screen request is made only after the 0.5 s fade-out completes.
			RsSingleton<TutorialManager>.Instance.CameraFadeBlackOut(0.5f, ()=> {
				RsGUIManager.ReqScreen("UIScreenTutorialGuildBattle", true);
			});
		}
		else
		{
			RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true);
		}
	}

}
