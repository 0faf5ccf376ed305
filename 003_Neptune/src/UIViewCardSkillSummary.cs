/*
 * Shows a card skill's name and description from master data. Assigning CardSkillId stores the id
 * and immediately calls ApplyParam, which looks the skill up and fills only the label references
 * that are set.
 */
using UnityEngine;

/// <summary>
/// CardListScene等でカードの詳細ダイアログを出す時に使用
/// FriendListのユニットアイコンのスキル情報と勘違いしないように注意
/// </summary>
public class UIViewCardSkillSummary : MonoBehaviour
{
	[SerializeField]	public		UITexture			textureIcon;			//! アイコンテクスチャ

	// テキスト
	[SerializeField]	private		UILabel			labelName;			//! 名称
	[SerializeField]	private		UILabel			Label_Description;			//! 説明文
	[SerializeField]	private		UILabel			Label_Power;			//! スキル発動力
	[SerializeField]	private		UILabel			Label_Rate;			//! 確率

	[SerializeField]	private		int			cardSkillId;			//! カードスキルマスターデータId

	/// <summary>
	/// カードスキルマスターId取得、設定
	/// </summary>
	public int		CardSkillId
	{
		get{return this.cardSkillId;}
		set
		{
			this.cardSkillId = value;
			// The labels refresh on every assignment, even when the same id is assigned again.
			this.ApplyParam();
		}
	}

	/// <summary>
	/// パラメータのデータを更新する
	/// </summary>
	public void ApplyParam()
	{
		CardSkillData dat = masterDataManager.Instance.GetCardSkillData( CardSkillId );
		// An id with no master data entry leaves the labels with their previous text.
		if ( dat != null )
		{
			if ( labelName ) labelName.text = dat.CardSkillName;
			if ( Label_Description ) Label_Description.text = dat.CardSkillDetail;
		}
	}
}
