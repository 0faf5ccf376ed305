/*
 * Lists the cards whose skills added damage in a raid attack, with the total bonus, inside a
 * foldable table. Initialize clones the template item for each qualifying card in the attack and
 * defense decks and adds up the bonus. It then hides the template, moves the "tail" child to the
 * end and repositions the table. With no bonus, the fold collider is turned off.
 * SetInitializeFoldableScale closes the fold separately and is not called by Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキル効果チャートビューのトグル表示切替
/// </summary>
public class UIPartsRaidBattleResultDetailBonus : MonoBehaviour
{
    /// <summary>
    /// トグルの種類
    /// </summary>
    public enum TOGGLE_TYPE
    {
        NORMAL = 0,		//!< ノーマル
		CHAIN,			//!< 連鎖強化
	}

    /// <summary>
    /// スキル効果件数画像
    /// </summary>
    [SerializeField]
    private UIViewRaidBattleResultSkillActiveItem		m_ViewSkillActiveItem				= null;

    /// <summary>
    /// テーブル
    /// </summary>
    [SerializeField]
    private UITable										m_Table								= null;

    /// <summary>
    /// 合計ダメージ
    /// </summary>
    [SerializeField]
    private UILabel										m_LabelSkillAllDamage				= null;

    /// <summary>
    /// 折り畳みコンポーネント
    /// </summary>
    [SerializeField]
    private UIFoldableScale								m_FoldableScale						= null;

	/// <summary>
	/// 折りたたみのコライダー
	/// </summary>
    [SerializeField]
    private BoxCollider									m_Collider							= null;

    /// <summary>
    /// スキル効果なし表示
    /// </summary>
    [SerializeField]
    private UILabel										labelNoSkill						= null;

    /// <summary>
    /// 初期化
    /// </summary>
	public void Initialize( uRaidbossAttack AttackData )
	{
        int skillActivateNum = 0;
        // Limits each deck separately, so there are at most 30 items; a 20-card attack deck has
        // only its first 15 checked.
        const int cardMax = 15;
		int all_damage = 0;

		Action<List<uBattleDeckData>> fnc_addList = (deckList)=>
		{
			for ( int i = 0 ; i < Mathf.Min( deckList.Count, cardMax ) ; i++ )
			{

				CardData card = masterDataManager.Instance.GetCardData( deckList[ i ].cardId );

				// A card counts only if its skill fired and it added positive damage, so a fired
				// skill with a bonus of 0 adds no item.
				if ( deckList[ i ].skillActivateFlg == true && deckList[ i ].plusDamage > 0 )
				{
					UIViewRaidBattleResultSkillActiveItem item = UnityEngine.Object.Instantiate( m_ViewSkillActiveItem ) as UIViewRaidBattleResultSkillActiveItem;

					item.gameObject.SetActive( true );
					item.gameObject.Attach( m_Table );

					item.RaidAttackCardData = deckList[ i ];
					// For example, bonuses of 1200 and 800 give a total of 2000, shown as
					// "+2,000".
					all_damage += deckList[ i ].plusDamage;
					++skillActivateNum;
				}
			}
		};

        // スキルを発動したカードを集計
		fnc_addList( AttackData.battleResult.userDeck.attackDeck );
		fnc_addList( AttackData.battleResult.userDeck.defenseDeck );

		// With no bonus, labelNoSkill stays in its prefab state and the total label is not
		// written.
		if ( all_damage == 0 )
		{
			m_Collider.enabled = false;
		}
        else
        {
            // スキルアニメーションの文字表記
			labelNoSkill.gameObject.SetActive( false );

			if ( m_LabelSkillAllDamage != null )
			{
				m_LabelSkillAllDamage.text = "+" + string.Format( "{0:#,0}", all_damage );
			}
        }

		// 参照用プレハブを非表示
		m_ViewSkillActiveItem.gameObject.SetActive( false );

        // Table用最後尾の調整
        m_Table.transform.FindChild("tail").SetAsLastSibling();

        // ソートと再描画を要求
        m_Table.Reposition();

	}

	/// <summary>
	/// 折りたたみの初期化
	/// </summary>
	public void SetInitializeFoldableScale()
	{
		m_FoldableScale.Close( false );
	}
}
