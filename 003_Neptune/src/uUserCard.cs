/*
 * Represents one card owned by the user, combining server fields with the master CardData looked
 * up by cardId. UpdateInstance snapshots the received physical and magic values as the original
 * ones and attaches the master data. Status flags form a bit set that isEquip, IsFavorite and
 * IsLeader read one bit at a time.
 */
using System;

#region UserCard information

/// <summary>
/// カードのユーザー情報
/// </summary>
[Serializable]
public class uUserCard : APIResponseBase
{
	//キャッシュデータ
	public int            originalPhysicalValue;
	public int            originalMagicValue;
	public int            CalcDeckValue;
	public float          CalcDeckRate;

	//データベースからのデータ
	public int userCardId;        // カードデータのID
	public int userId;             // ユーザーID
	public int cardId;             // カードID
	public int level {get;set;}              // カードレベル
	public int exp {get;set;}                // カード累計経験値
	public int levelExp {get;set;}           // カードレベル経験値
	public int nextLevelExp {get;set;}       // カード次のレベルまでに必要な経験値
	public int physicalValue {get;set;}      // カード物理攻撃力
	public int magicValue {get;set;}         // カード魔法攻撃力
	public int cardSkillId {get;set;}        // カードスキルID
	public int cardSkillLevel {get;set;}     // カードスキルレベル
	public eStatusFlgs statusFlgs; // ステータスフラグ

	// マスターから補完するデータ
	public CardData cardData;

	/// <summary>
	/// These are bit flags: equip is 1, favo is 2 and leader is 4. The upper-case names stand for
	/// the same bits and their combinations, so ALL is 7.
	/// </summary>
	public enum eStatusFlgs
	{
		NONE           = 0   ,
		equip          = 1<<0,
		favo           = 1<<1,
		leader         = 1<<2,

		EQUIP          = equip,
		FAVO           = favo,
		EQUIP_FAVO     = equip | favo,
		LEADER         = leader,
		LEADER_EQUIP   = leader | equip,
		LEADER_FAVO    = leader |         favo,
		ALL            = leader | equip | favo,
	};

	#region Public  members

	/// <summary>
	/// Each test masks statusFlgs with one bit. For LEADER_FAVO (5), the EQUIP mask gives 0, so
	/// isEquip is false, while the FAVO mask gives 2, so IsFavorite is true.
	/// </summary>
	public bool isEquip {get{return 0 < (statusFlgs & eStatusFlgs.EQUIP) ;}}
	public bool IsFavorite {get{return 0 < (statusFlgs & eStatusFlgs.FAVO) ;}}
	public bool IsLeader {get{return 0 < (statusFlgs & eStatusFlgs.LEADER) ;}}

	public bool IsKira{
		get{
			// This looks the master card up again on every access instead of using the cardData
			// field, and it returns false when the lookup finds nothing.
			CardData cardData = masterDataManager.Instance.GetCardData(cardId);
			if (cardData != null)
			 return cardData.KiraFlg; 
			return false;
		}
	}

	public int totalValue{
		get{
			// The current sum, e.g. 120 physical and 80 magic give 200; originalTotalValue adds
			// the values cached by UpdateInstance instead.
			return physicalValue + magicValue;
		}
	}

	public int originalTotalValue{
		get{
			return originalPhysicalValue + originalMagicValue;
		}
	}

	#endregion

	protected override void UpdateInstance()
	{
		base.UpdateInstance();

		// This snapshots the values as received, so originalTotalValue can be compared with
		// totalValue after physicalValue or magicValue change.
		originalPhysicalValue = physicalValue;
		originalMagicValue = magicValue;
		cardData = masterDataManager.Instance.GetCardData(cardId);
		// A card whose master data has no skill (CardSkillId of 0 or below) gets cardSkillLevel 0,
		// whatever level was received.
		if (cardData.CardSkillId <= 0)
			cardSkillLevel = 0;
	}

	public void Reflesh(){
	}
}

#endregion
