/*
 * Shows a raid boss's image, name, attribute, area, weaknesses and kill progress. The AreaData and
 * UserRaidData setters each copy the boss id and call ApplyParam only when the other value is
 * already set, so whichever arrives second triggers the redraw. The RaidBossId setter redraws at
 * once, even without area data. ApplyParam looks up the boss in masterDataManager and fills each
 * widget that is assigned.
 */
using UnityEngine;

public class UIViewRaidSubjugationStatusSummary : MonoBehaviour {

	[SerializeField] protected UITexture	textureRaidSepiaImage;
	[SerializeField] protected UILabel		labelRaidName;
	[SerializeField] protected UILabel		labelAttribute;
	[SerializeField] protected UILabel		labelAreaName;
	[SerializeField] protected UILabel		labelAreaRank;
	[SerializeField] protected TMPro.TextMeshPro	labelWeakAttributeDamageRate;
	[SerializeField] protected TMPro.TextMeshPro	labeleWaekTypeDamageRate;
	[SerializeField] protected UIToggleGroup		toggleSkillAttribute;
	[SerializeField] protected UIToggleGroup		toggleSkillType;
	//撃破数表示ラベル
	[SerializeField] protected UILabel		labelTargetKillNum;
	//撃破最大数表示ラベル
	[SerializeField] protected UILabel		labelTargetKillMaxNum;
	//討伐完了時に表示
	[SerializeField] protected UISprite		spriteComplateIcon;
	//累計撃破数
	[SerializeField] protected UILabel		labelTotalKillNum;

	//クエスト開始時に必要なクエストエリア情報
	private QuestAreaData areaData = null;
	public QuestAreaData AreaData
	{
		get{ return areaData; }
		set
		{
			areaData = value;

			if(userRaidData != null)
			{
				raidBossId = userRaidData.raidbossId;
				ApplyParam();
			}
		}
	}
	//討伐進捗情報
	private uRaidbossProgressData userRaidData = null;
	public uRaidbossProgressData UserRaidData
	{
		get{ return userRaidData; }
		set
		{
			userRaidData = value;

			// The value must not be null, because its raidbossId is read before any check.
			raidBossId = userRaidData.raidbossId;
			if (areaData != null)
			{
			ApplyParam();
			}
		}
	}
	//表示するレイドID
	private int raidBossId = 0;
	public int RaidBossId
	{
		get{ return raidBossId; }
		set
		{
			raidBossId = value;
			// Redraws without checking areaData. The area name and rank labels read areaData, so
			// it must be set first if those labels are assigned.
			ApplyParam();
		}
	}

	protected void ApplyParam()
	{
		RaidbossData raidData = masterDataManager.Instance.GetRaidbossData(raidBossId);

		//表示するレイド画像の設定
		if( textureRaidSepiaImage )
		{
			RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(raidBossId, (Texture2D x) =>
				{
					textureRaidSepiaImage.mainTexture = x;
				});
		}

		//レイド名
		if( labelRaidName	)
		{
			labelRaidName.text = raidData.RaidbossName;
		}

		if(labelAttribute)
		{
			labelAttribute.text = RsEnumAliasExt.GetAlias((CardData.eCardAttribute)raidData.RaidbossAttribute);
		}

		if( labelAreaName )
		{
			labelAreaName.text = areaData.Name;
		}

		//クエストエリアNo.から表示するランクを取得するテキスト
		if(labelAreaRank)
		{
			// The area's clear reward AssetValue is used as a job id, and that job's rank alias is
			// the text shown.
			int AreaRankRayaltyNum = masterDataManager.Instance.GetQuestAreaClearRewardData(areaData.QuestAreaId).AssetValue;
			JobData jobData = masterDataManager.Instance.GetJobData(AreaRankRayaltyNum);
			labelAreaRank.text = RsEnumAliasExt.GetAlias(jobData.JobRank);
		}

		//弱点属性ダメージ表記
		if(labelWeakAttributeDamageRate)
		{
			labelWeakAttributeDamageRate.text = "1.2";
		}
		//弱点タイプダメージ表記
		if(labeleWaekTypeDamageRate)
		{
			labeleWaekTypeDamageRate.text = "1.2";
		}

		//スキルの弱点属性
		if( toggleSkillAttribute )
		{
			//複数弱点の表示は作っていないので、作るにしてもこのスクリプトは修正が必要
			switch((CardData.eCardAttribute)raidData.WeakAttributeList[0])
			{
				//スキル・火
				case CardData.eCardAttribute.FIRE:
					// Only the first weak attribute is shown, so WeakAttributeList needs at least
					// one entry. FIRE, ICE, THUNDER and LIGHT map to toggles 0 to 3, and any other
					// attribute leaves the toggle unchanged.
					toggleSkillAttribute.SetIndexValue(0);
					break;
				//スキル・氷
				case CardData.eCardAttribute.ICE:
					toggleSkillAttribute.SetIndexValue(1);
					break;
				//スキル・雷
				case CardData.eCardAttribute.THUNDER:
					toggleSkillAttribute.SetIndexValue(2);
					break;
				//スキル・光
				case CardData.eCardAttribute.LIGHT:
					toggleSkillAttribute.SetIndexValue(3);
					break;
			}
		}
		//弱点タイプ
		if( toggleSkillType )
		{
			//複数弱点の表示は作っていないので、作るにしてもこのスクリプトは修正が必要
			switch((CardData.eCardType)raidData.WeakType)
			{
				// FIGHTER, MAGIC, SPEED and MACHINE map to toggles 0 to 3, and any other type
				// leaves the toggle unchanged.
				case CardData.eCardType.FIGHTER:
					toggleSkillType.SetIndexValue(0);
					break;
				case CardData.eCardType.MAGIC:
					toggleSkillType.SetIndexValue(1);
					break;
				case CardData.eCardType.SPEED:
					toggleSkillType.SetIndexValue(2);
					break;
				case CardData.eCardType.MACHINE:
					toggleSkillType.SetIndexValue(3);
					break;
			}
		}

			if(userRaidData != null)
			{
				// Kills are capped at RaidbossMaxLevel. With a max of 10, a winCount of 12 shows
				// 10 and the complete icon, while a winCount of 7 shows 7 and hides the icon.
				if(userRaidData.winCount >= raidData.RaidbossMaxLevel)
				{
					if( labelTargetKillNum	)
					{
						labelTargetKillNum.text = raidData.RaidbossMaxLevel.ToString();
					}
					if( spriteComplateIcon	)
					{
						spriteComplateIcon.gameObject.SetActive(true);
					}
				}
				else
				{
					if( spriteComplateIcon	)
					{
						spriteComplateIcon.gameObject.SetActive(false);
					}
					//撃破数
					if( labelTargetKillNum	)
					{
						labelTargetKillNum.text = userRaidData.winCount.ToString();
					}
				}
				//討伐数
				if( labelTotalKillNum	)
				{
					labelTotalKillNum.text = userRaidData.totalWinCount.ToString();
				}
			}
			//討伐最大数
			if( labelTargetKillMaxNum	)
			{
				// The maximum is shown even when no progress data is set.
				labelTargetKillMaxNum.text = raidData.RaidbossMaxLevel.ToString();
			}
	}
}
