/*
 * Request for activity 010502 that sends the deck set list and the attack and defense deck
 * numbers, both for normal play and for the battle tower. PreProc copies these fields into a new
 * APIAccessParameter on masterDataManager.Parameter. APIResponseCardDeckEdit.PostProc later reads
 * the deck set list from there and uses it to reset the equip flags.
 */
using System;
using System.Collections.Generic;

/// <summary>デッキ編集 精霊装備モグモグ(機能追加)</summary>
public class APIRequestCardDeckEditBattle : APIRequestBase {
	public override string activityId { get { return "010502"; } }
	public override Type responseType { get { return typeof(APIResponseCardDeckEdit); } }
	public override void PreProc ()
	{
		// Replacing the object drops any values left there by earlier requests.
		masterDataManager.Parameter = new APIAccessParameter() ;
		masterDataManager.Parameter.m_nCardDeckSetList = userCardDeckSetList ;
		masterDataManager.Parameter.m_nAttackDeckNum = attackDeckNum ;
		masterDataManager.Parameter.m_nDefenseDeckNum = defenseDeckNum ;
		masterDataManager.Parameter.m_nBattleTowerAttackDeckNum = battleTowerAttackDeckNum ;
		masterDataManager.Parameter.m_nBattleTowerDefenseDeckNum = battleTowerDefenseDeckNum ;
	}
	/// <summary>精霊装備の配列</summary>
	public List<object> userCardDeckSetList ;
	/// <summary>攻撃コデッキ</summary>
	public int attackDeckNum ;
	/// <summary>防衛コデッキ</summary>
	public int defenseDeckNum ;
	/// <summary>攻撃コデッキ(バトルタワー用)</summary>
	public int battleTowerAttackDeckNum ;
	/// <summary>防衛コデッキ(バトルタワー用)</summary>
	public int battleTowerDefenseDeckNum ;
};
