/*
 * Builds a guild battle reward dialog. Init reads the team's grade to pick a grade display, then
 * creates reward rows under one table. Each row is a UIPartsGuildBattleRewardItem whose type is
 * set before its SetView coroutine is awaited. Once the rows are laid out, the window height is
 * fitted to the row count and the canvas is shown. OnShown fades the canvas in, and the back
 * button fades it out before closing.
 */
using UnityEngine;

public class UIDialogGuildBattleReward : UIDialog
{
	// 共通
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UISprite Sprite_Window;
	[SerializeField] private UITable tableListParent;
	[SerializeField] private UICompositeToggle Toggle_RewardGrade;

	private int	m_dispType = 0;
	private int m_firstReward = 0;



	// ////////////////////////////////////////////////////////////
	// Base
	// ////////////////////////////////////////////////////////////
	protected override System.Collections.IEnumerator Init()
	{
		int	teamGrade			= masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
		int	continuesWinCnt		= masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2;

		if( Toggle_RewardGrade != null ){
			// teamGrade is treated as 1-based, so grade 1 selects toggle index 0 and grade 3
			// selects index 2.
			Toggle_RewardGrade.indexValue = (int)(teamGrade - 1);
		}

		int	_listCount = 0;

		{
			// A guild whose FirstBattle is 0 gets a FIRST row in place of the LOSE row. Either way
			// the rows are built in the order FIRST or LOSE, then WIN, then COUNT.
			if( masterDataManager.guildWork.FirstBattle == 0 )
			{
				UIPartsGuildBattleRewardItem _item = RsGUIManager.CreateUI<UIPartsGuildBattleRewardItem>("UIPartsGuildBattleRewardItem", tableListParent.gameObject, true);
				_item.RewardType = UIPartsGuildBattleRewardItem.eRewardType.FIRST;
				yield return RsUtil.StartCoroutineSafe(this, _item.SetView());
				_listCount++;
			}
			else
			{
				UIPartsGuildBattleRewardItem _item = RsGUIManager.CreateUI<UIPartsGuildBattleRewardItem>("UIPartsGuildBattleRewardItem", tableListParent.gameObject, true);
				_item.RewardType = UIPartsGuildBattleRewardItem.eRewardType.LOSE;
				yield return RsUtil.StartCoroutineSafe(this, _item.SetView());
				_listCount++;
			}

			UIPartsGuildBattleRewardItem _item2 = RsGUIManager.CreateUI<UIPartsGuildBattleRewardItem>("UIPartsGuildBattleRewardItem", tableListParent.gameObject, true);
			_item2.RewardType = UIPartsGuildBattleRewardItem.eRewardType.WIN;
			yield return RsUtil.StartCoroutineSafe(this, _item2.SetView());
			_listCount++;

			UIPartsGuildBattleRewardItem _item3 = RsGUIManager.CreateUI<UIPartsGuildBattleRewardItem>("UIPartsGuildBattleRewardItem", tableListParent.gameObject, true);
			_item3.RewardType = UIPartsGuildBattleRewardItem.eRewardType.COUNT;
			yield return RsUtil.StartCoroutineSafe(this, _item3.SetView());
			_listCount++;

		}



		// Reposition runs only after every SetView has finished, so the table lays the rows out at
		// their final sizes.
		tableListParent.Reposition();

		// Three rows give a window height of 580; a count other than 3 or 4 leaves the height
		// unchanged.
		if( _listCount == 3 ){
			Sprite_Window.height = 580;
		}else
		if( _listCount == 4 ){
			Sprite_Window.height = 700;
		}


		canvas.CanvasIn();
		yield break;
	}


	protected override void OnShown(){
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

		base.OnShown();
	}


	public override void OnClick_BackButton() {
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	private System.Collections.IEnumerator FadeOut(){

		// The base close runs only after the fade coroutine has completed.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

	void OnClick_OtherReward(){
		UIDialogWebView.ShowDialog(string.Empty, "simpleView/Index?page=GuildBattleReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
}
