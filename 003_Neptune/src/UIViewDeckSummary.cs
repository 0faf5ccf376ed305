using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// デッキの概要. Shows a deck's name and one toggle for each kind of skill effect the deck's cards
/// add up to, in the order of the effect types.
/// </summary>
public class UIViewDeckSummary : MonoBehaviour
{
	[SerializeField]	private		UILabel			labelDeckName;		//! デッキ名
	[SerializeField]	private		UIWidget[]		toggleSkillList = new UIWidget[0];	//! スキル効果の表示枠

	private uUserCardDeck deck;

	/// <summary>
	/// 表示するデッキを設定する
	/// </summary>
	public void SetDeckData(uUserCardDeck _deck)
	{
		ApplyParam(_deck);
	}

	/// <summary>
	/// 表示を更新する; without a deck the one set last is shown again.
	/// </summary>
	protected virtual void ApplyParam(uUserCardDeck _deck = null)
	{
		deck = _deck ?? deck;
		if (deck == null)
		{
			return;
		}
		if (labelDeckName != null)
		{
			labelDeckName.text = deck.DeckName;
		}
		int shown = 0;
		if (deck.totallSkillValueList != null)
		{
			foreach (KeyValuePair<int, int> skill in deck.totallSkillValueList)
			{
				if (0 < skill.Value && shown < toggleSkillList.Length)
				{
					toggleSkillList[shown++].gameObject.SetActive(true);
				}
			}
		}
		for (int i = shown; i < toggleSkillList.Length; i++)
		{
			toggleSkillList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 表示中のスキル効果の数
	/// </summary>
	public int GetToggleMaxCount()
	{
		int count = 0;
		foreach (UIWidget toggle in toggleSkillList)
		{
			if (toggle.gameObject.activeSelf) ++count;
		}
		return count;
	}

	/// <summary>
	/// 表示中のスキル効果の枠の高さの合計, from the toggle at _index on.
	/// </summary>
	public int GetToggleMaxHeightSize(int _index)
	{
		int height = 0;
		for (int i = _index; i < toggleSkillList.Length; i++)
		{
			if (toggleSkillList[i].gameObject.activeSelf) height += toggleSkillList[i].height;
		}
		return height;
	}
}
