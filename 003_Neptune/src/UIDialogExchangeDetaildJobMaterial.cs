/*
 * Shows a job's abilities as material details, with at most two action and two support abilities.
 * SetView fetches the job's abilities sorted by unlock level and sends each one, by type, to its
 * adder. Each adder fills the next free slot of its parallel serialized arrays and then advances
 * its own counter, so the lowest-level abilities of each type take the slots. Abilities of any
 * other type are skipped. Icons load asynchronously and are applied later to the slot that was
 * current when the load was requested.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ジョブマテリアル詳細
/// </summary>
public class UIDialogExchangeDetaildJobMaterial : UIDialog
{
	// 能力の数
	private const int ACTION_ABILITY_NUM = 2; // アクション
	/// <summary>
	/// These caps bound the running counters, which index the arrays below from 0 to 1; for
	/// example, a third action ability gets no slot.
	/// </summary>
	private const int SUPPORT_ABILITY_NUM = 2; // サポート

	// アクション能力テクスチャ
	[SerializeField]
	private UITexture[] actionAbilityTextures;
	// レイド能力アイコン
	[SerializeField]
	private UISprite[] actionRaidSprite;
	// 能力名
	[SerializeField]
	private UILabel[] actionAbilityNames;
	// 能力説明文
	[SerializeField]
	private UILabel[] actionAbilityComments;
	/// <summary>
	/// Second description line per action slot, holding the job level at which the ability becomes
	/// a material.
	/// </summary>
	[SerializeField]
	private UILabel[] actionAbilityComments2;
	// サポート能力テクスチャ
	[SerializeField]
	private UITexture[] supportAbilityTextures;
	// レイド能力アイコン
	[SerializeField]
	private UISprite[] supportRaidSprite;
	// 能力名
	[SerializeField]
	private UILabel[] supportAbilityNames;
	// 能力説明文
	[SerializeField]
	private UILabel[] supportAbilityComments;
	[SerializeField]
	private UILabel[] supportAbilityComments2;

	// アクション能力数
	private int actionAbilityCount;
	// サポート能力数
	private int supportAbilityCount;

	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetView(int jobId)
	{
		// 解放Lv順に能力情報をソートして、取得
		List<AbilityData> jobAbilityList = masterDataManager.Instance.GetAbilitySortUseLvList(jobId);

		// 能力一覧を種類ごとに表示
		for (int i = 0; i < jobAbilityList.Count; i++)
		{
			switch (jobAbilityList[i].AbilityType)
			{
				case AbilityData.eType.Action:
					AddActionAbility(jobAbilityList[i]);
					break;

				case AbilityData.eType.Support:
					AddSupportAbility(jobAbilityList[i]);
					break;
			}
		}
	}

	/// <summary>
	/// サポート能力の追加
	/// </summary>
	/// <param name="data">データ.</param>
	private void AddSupportAbility(AbilityData data)
	{
		// Once both slots are filled, any later support ability is dropped entirely and starts no
		// icon load.
		if (supportAbilityCount >= SUPPORT_ABILITY_NUM)
		{
			// これ以上表示しない
			return;
		}

		// レイド能力アイコン表示
		if (true
			&& supportRaidSprite[supportAbilityCount] != null 
			&& (data.ModeTypeBit & 4) == 4
			)
		{
			// The raid icon is only ever activated, when bit value 4 of ModeTypeBit is set, so
			// otherwise it keeps whatever state it already had.
			supportRaidSprite[supportAbilityCount].gameObject.SetActive(true);
		}

		// 能力名
		if (supportAbilityNames[supportAbilityCount] != null)
		{
			supportAbilityNames[supportAbilityCount].text = data.AbilityTitle;
		}

		// 能力説明文
		if (supportAbilityComments[supportAbilityCount] != null)
		{
			supportAbilityComments[supportAbilityCount].text = data.AbilityDetail;
		}
		if (supportAbilityComments2[supportAbilityCount] != null)
		{
			// For example, a MaterialJobLevel of 10 produces "※JLv.10でマテリアル化されます".
			supportAbilityComments2[supportAbilityCount].text = "※JLv." + data.MaterialJobLevel + "でマテリアル化されます";
		}

		// ローカル変数をキャプチャするため
		int count = supportAbilityCount;

		// アイコン読み込み
		RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(
			data.AbilityId,
			(tex) =>
			{
				// The callback can run after later abilities have advanced the field, so it uses
				// the copied slot index; a null texture leaves the slot unchanged.
				if ((tex != null) && (supportAbilityTextures[count] != null))
				{
					supportAbilityTextures[count].mainTexture = tex;
				}
			});

		// カウント変更
		supportAbilityCount++;
	}

	/// <summary>
	/// アクション能力の追加
	/// </summary>
	/// <param name="data">アビリティデータ</param>
	private void AddActionAbility(AbilityData data)
	{
		// カウント完了で処理終了
		if (actionAbilityCount >= ACTION_ABILITY_NUM)
		{
			return;
		}

		// レイド能力アイコン表示
		if (true
			&& actionRaidSprite[actionAbilityCount] != null 
			&& (data.ModeTypeBit & 4) == 4
			)
		{
			actionRaidSprite[actionAbilityCount].gameObject.SetActive(true);
		}

		// アクション能力名
		if (actionAbilityNames[actionAbilityCount] != null)
		{
			actionAbilityNames[actionAbilityCount].text = data.AbilityTitle;
		}

		// アビリティ説明文
		if (actionAbilityComments[actionAbilityCount] != null)
		{
			actionAbilityComments[actionAbilityCount].text = data.AbilityDetail;
		}
		if (actionAbilityComments2[actionAbilityCount] != null)
		{
			actionAbilityComments2[actionAbilityCount].text = "※JLv." + data.MaterialJobLevel + "でマテリアル化されます";
		}

		// ローカル変数をキャプチャするため
		int count = actionAbilityCount;

		// アイコン
		RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(
			data.AbilityId,
			(tex) =>
			{
				// Same rule as the support callback: it uses the copied index, and a null texture
				// changes nothing.
				if ((tex != null) && (actionAbilityTextures[count] != null))
				{
					actionAbilityTextures[count].mainTexture = tex;
				}
			});

		// カウント変更
		actionAbilityCount++;
	}

	/// <summary>
	/// 戻るボタンを押した時のアクション
	/// UIDialogBase継承
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
