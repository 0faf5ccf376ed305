/*
 * Runs the rare-monster appear screen. Init fetches one raid boss master record and resets the
 * appear flag, in that order. setRareAppearData then uses the record and the flag to pick the
 * button caption. The gacha button pushes the monster gacha screen through RsGUIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreenMonsterSubjugationRareAppear : UIScreen
{
	/// <summary>
	/// 名刺部分のナビ文言
	/// </summary>
	[SerializeField]
	private UILabel naviText;

	/// <summary>
	/// レアモンスター出現画面へ遷移するためのボタンの文言
	/// </summary>
	[SerializeField]
	private UILabel raidBossButtonText;

	/// <summary>
	/// 出現するレアモンスターの画像
	/// </summary>
	[SerializeField]
	private UITexture rareRaidBossBanner;

	/// <summary>
	/// 貸出中のレアモンスターのマスターデータ
	/// </summary>
	private RaidbossData appearRareRaidBossData;

	/// <summary>
	/// レアモンスター出現中かどうか
	/// </summary>
	private bool isAppearRareRaidBoss = false;

	#region implementation
	/// <summary>
	/// The steps are ordered so the record is in place and the flag is cleared before
	/// setRareAppearData reads them. If the record comes back null, no caption is set.
	/// </summary>
	protected override System.Collections.IEnumerator Init()
	{
		// 貸し出し中のレアモンスターのマスターデータを持っておく
		appearRareRaidBossData = masterDataManager.Instance.GetRaidbossData (11);

		// 渡されてきたデータを画面ごとにひとまとめにする
		initData ();

		// 取得したデータから表示するものを決定して表示するための設定を行っていく
		setRareAppearData ();

		yield return null;
	}

	protected override void OnUpdate()
	{
	}
	#endregion

	#region callback
	#endregion

	#region Function
	private void initData()
	{
		// Since Init clears this just before setRareAppearData, that call takes the not-appeared
		// branch, and the button reads the search caption.
		isAppearRareRaidBoss = false;
	}

	/// <summary>
	/// 取得したレアモンスター出現予告API情報をもとに出現予告画面の状態を変更する
	/// </summary>
	private void setRareAppearData()
	{
		// レアモンスター情報がnull以外の場合
		if (null != appearRareRaidBossData)
		{
			// Both branches check each widget reference before use, so an unassigned label or
			// banner in the inspector is skipped without error.
			if (isAppearRareRaidBoss)
			{
				// 出現していた場合は【レアモンスターと戦う】ボタンにしておく
				if (rareRaidBossBanner)
				{
				}
				if (raidBossButtonText)
				{
					raidBossButtonText.text = "レアモンスターと戦う";
				}
			}
			else
			{
				// おしらせから飛ばないと出現していないので処理ない
				// 【レアモンスターを探す】ボタンにしておく
				if (rareRaidBossBanner)
				{
				}
				if (raidBossButtonText)
				{
					raidBossButtonText.text = "レアモンスターを探す";
				}
			}
		}
		else
		{
			// レアモンスター情報がnullの場合
			// 何かの理由でレアモンスターをbanner_listに持っていない場合
		}
	}
	#endregion

	#region debug

	#endregion

	/// <summary>
	/// Only forwards to the base back handling.
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton ();
	}

	/// <summary>
	/// レアモンスターが出現していた時にバナーをタッチしたときの処理
	/// </summary>
	private void OnClick_RareMonster()
	{
	}

	/// <summary>
	/// レアモンスターを探すボタンを押した時の処理
	/// </summary>
	private void OnClick_GachaButton()
	{
		//スクリーン遷移クラスを使ってスクリーンを積む
		RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationGacha", true, false, false, null);
	}
}
