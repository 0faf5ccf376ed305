/*
 * Fills one avatar gacha pattern panel from job mapping data: three item groups, a main image per
 * job and per-group bonus labels. Groups are filled in turn, each item's SetData coroutine run to
 * its end before the next, while owned and owned-character counts are gathered per group. Item
 * animations start only after every group is loaded, so all items cycle together. The counts then
 * drive the type, attack and defence labels through GetJobTypeBonusNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGachaAvatarPattern : MonoBehaviour
{
	public IEnumerator SetData(AvatarGachaJobMappingData data)
	{
		Debug.LogWarning("UIPartsGachaAvatarPattern.SetData ThemeId = " + data.GachaThemeId);
		List<int> jobIds = data.JobIdList;
		Debug.LogWarning("AvatarIdList1=" + data.AvatarIdList1.Count);
		Debug.LogWarning("AvatarIdList2=" + data.AvatarIdList2.Count);
		List<int>[] avatarIds = null;
		List<int>[] cardIds = null;
		List<UIPartsGachaAvatarItem>[] list = null;
		// Index j pairs avatarIds[j], cardIds[j] and list[j]; within a group, card i, avatar i and
		// slot i belong together, so a group's slot list and avatar list need at least as many
		// entries as its card list.
		avatarIds = new List<int>[]
		{
			data.AvatarIdList1,
			data.AvatarIdList2,
			data.AvatarIdList3
		};
		cardIds = new List<int>[]
		{
			data.CardIdList1,
			data.CardIdList2,
			data.CardIdList3
		};
		list = new List<UIPartsGachaAvatarItem>[]
		{
			this.List_1,
			this.List_2,
			this.List_3
		};
		List<int> getNumList = new List<int>();
		List<int> charaGetNumList = new List<int>();
		List<float> typeNumList = new List<float>();
		bool isShowTypeBonus = true;
		int j = 0;
		while (j < list.Length)
		{
			List<UIPartsGachaAvatarItem> List = list[j];
			List<int> CardIds = cardIds[j];
			List<int> AvatarIds = avatarIds[j];
			// Every slot is hidden first so slots beyond this pattern's card count stay hidden.
			for (int i = 0; i < List.Count; i++)
			{
				List[i].gameObject.SetActive(false);
			}
			if (CardIds != null && CardIds.Count > 0)
			{
				int getNum = 0;
				int charaGetNum = 0;
				for (int i = 0; i < CardIds.Count; i++)
				{
					List[i].gameObject.SetActive(true);
					JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(AvatarIds[i]);
					// Character avatars get no type bonus badge.
					isShowTypeBonus = !avatarData.CharaAvatarFlg;
					// An avatar that is not the first is counted as owned and passed as got, which
					// greys its icons.
					bool isFirst = UIScreenGachaAvatar.CheckIsFirstAvatar(AvatarIds[i]);
					yield return RsUtil.StartCoroutineSafe(this, List[i].SetData(CardIds[i], AvatarIds[i], !isFirst, isShowTypeBonus, false));
					if (!isFirst)
					{
						getNum++;
						if (avatarData.CharaAvatarFlg)
						{
							charaGetNum++;
						}
					}
				}
				getNumList.Add(getNum);
				charaGetNumList.Add(charaGetNum);
				// Groups with no cards add a zero entry, so each group's counts keep its
				// index.
				UIGrid grid = (this.gridList != null) ? this.gridList[j] : null;
				// Only groups with more than two cards ask their grid to reposition.
				if (grid != null && CardIds.Count > 2)
				{
					grid.repositionNow = true;
				}
			}
			else
			{
				getNumList.Add(0);
				charaGetNumList.Add(0);
			}
			j++;
		}
		int j2 = 0;
		// Second pass: animations start only after all loads have finished.
		while (j2 < list.Length)
		{
			List<UIPartsGachaAvatarItem> List = list[j2];
			List<int> CardIds = cardIds[j2];
			if (CardIds != null && CardIds.Count > 0)
			{
				for (int i = 0; i < CardIds.Count; i++)
				{
					List[i].StartAnim();
				}
			}
			j2++;
		}
		// Each main image loads the material named by the theme id and jobIds[i], so jobIds needs
		// an entry per texture; the loaded material is instantiated so each texture gets its own
		// copy.
		for (int i = 0; i < this.texMainImageList.Count; i++)
		{
			string filename = string.Format("UIParts/Gacha/Avatar/Gacha_Avatar_MainImage_{0}_{1}", data.GachaThemeId, jobIds[i]);
			// The callback may run after i has moved on; a for variable is shared across
			// iterations, so a per-iteration copy is captured.
			int index = i;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<Material>(filename, delegate(Material x)
			{
				this.texMainImageList[index].material = UnityEngine.Object.Instantiate<Material>(x);
			});
		}
		// One entry per group was added above, so at most three get-number labels can be filled;
		// the type, attack and defence label lists are indexed alongside.
		for (int i = 0; i < this.labelGetNumList.Count; i++)
		{
			// Example: 3 owned, 1 of them a character avatar, gives getNum = 2 + 3 - 1 = 4 and the
			// type label reads "+4"; 6 owned with none a character gives 8, shown capped as "+6".
			// The get label shows the raw owned count, 3 in the first case.
			int getNum = 2 + getNumList[i];
			if (this.labelGetNumList[i])
			{
				this.labelGetNumList[i].text = getNumList[i].ToString();
			}
			getNum -= charaGetNumList[i];
			if (this.labelTypeNumList[i])
			{
				this.labelTypeNumList[i].text = "+" + ((6 >= getNum) ? getNum : 6);
			}
			int bonusValue = masterDataManager.Instance.GetJobTypeBonusNum(getNum, 1);
			global::LogHelper.Log("AvatarGacha : bonusValue : " + bonusValue);
			// bonusValue is divided by 100: 250 gives 2.5, so both attack and defence labels read
			// "+2.5%".
			float adjustRate = (float)bonusValue / 100f;
			global::LogHelper.Log("AvatarGacha : adjustRate : " + adjustRate);
			if (this.labelAttackNumList[i])
			{
				this.labelAttackNumList[i].text = "+" + adjustRate + "%";
			}
			if (this.labelDefenceNumList[i])
			{
				this.labelDefenceNumList[i].text = "+" + adjustRate + "%";
			}
		}
		yield break;
	}

	[SerializeField]
	private List<UIPartsGachaAvatarItem> List_1;

	[SerializeField]
	private List<UIPartsGachaAvatarItem> List_2;

	[SerializeField]
	private List<UIPartsGachaAvatarItem> List_3;

	[SerializeField]
	private List<UIGrid> gridList;

	[SerializeField]
	private List<UITexture> texMainImageList;

	[SerializeField]
	private List<UILabel> labelGetNumList;

	[SerializeField]
	private List<UILabel> labelTypeNumList;

	[SerializeField]
	private List<UILabel> labelAttackNumList;

	[SerializeField]
	private List<UILabel> labelDefenceNumList;

	[SerializeField]
	private UIPartsJobTypeBonus jobTypeBonus;

	[SerializeField]
	private AnimationTransformController uiAnimation;
}
