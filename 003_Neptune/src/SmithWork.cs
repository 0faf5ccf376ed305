/*
 * Keeps the working state that card screens share through the SmithWork RsSingleton: the target
 * card, a one-shot inventory selection, sort choices, and one data object per card operation
 * (enhance, limit break, decomposition, skill up), each with its own Clear. The file also defines
 * data holders used elsewhere: friend-invite fields, a formatter for colour-tagged social notices,
 * deck-edit state that keeps separate attack and defense deck numbers, and job-edit state that
 * picks a job list by equipFlg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmithWork : RsSingleton<SmithWork>
{
    //--------------------------------
    // 合成対象
    //--------------------------------
    public int CurrentCardId = 0;
    /// <summary>
    /// Backing field for CurrentUserCardData; null until set or until the getter builds a default.
    /// </summary>
    uUserCard _currentUserCardData;

    //--------------------------------
    // カードインベントリで選択された物(装備・交換用)
    //--------------------------------
    uUserCard _selectedUserCardDataInInventory = null;

    /// <summary>
    /// -1 means no user card is chosen; CurrentUserCardIdClear restores that value.
    /// </summary>
    public int CurrentUserCardId = -1;


    [SerializeField]
    EnhanceData _enhanceData = new EnhanceData();
    [SerializeField]
    LimitBreakData _limitBreakData = new LimitBreakData();
    [SerializeField]
    public List<int> decompositionUserCardIdList = new List<int>();
    [SerializeField]
    DecompositionData _decompositionData = new DecompositionData();
    [SerializeField]
    SkillUpData _skillUpData = new SkillUpData();

    public void CurrentUserCardIdClear()
    {
        CurrentUserCardId = -1;
    }
    ///////////////////////////////////////////////////////////
    // 交換用に選択されたカードの情報
    // 武器屋で選択された物
    // 強化されていない武器に付加された、魔法付加情報
    // など、カードインベントリからの選択を扱う
    // 今のところリストは暗黙的にカード屋が表示している物
    // が前提となっている。
    ///////////////////////////////////////////////////////////



    public uUserCard CurrentUserCardData
    {
        set { _currentUserCardData = value; }
        // When unset, builds a uUserCard from an empty dictionary through
        // APIResponseBase.CreateInstanceMethod and caches it, so later reads return that same
        // object until the setter replaces it.
        get
        {
            if (_currentUserCardData == null)
            {
                Dictionary<string, object> calcData = new Dictionary<string, object>();
                _currentUserCardData = APIResponseBase.CreateInstanceMethod<uUserCard>(calcData);

            }
            return _currentUserCardData;
        }
    }

    public uUserCard SelectedUserCardDataInInventory
    {
        set { _selectedUserCardDataInInventory = value; }
        // Reading consumes the selection: the getter returns the stored card and clears the field,
        // so a second read without a new set returns null. Read it once and keep the result.
        get
        {
            uUserCard tmp = _selectedUserCardDataInInventory;
            _selectedUserCardDataInInventory = null;
            return tmp;
        }

    }

    private CardData current_card_data;

    public CardData CurrentCardData
    {
        set { current_card_data = value; }
        get
        {
            return current_card_data;
        }
    }
    #region Sort


    public List<int> SelectedUserCardIdList = new List<int>(); //カードソート画面で選ばれたカードのIDリスト(合成用)
    public bool IsRareUnder1 = false;

    public bool IsMoveFromEquip = false;

    #endregion

    /// <summary>
    /// These return the instances created at field initialisation and have no setters, so callers
    /// change them in place or through their Clear methods.
    /// </summary>
    public EnhanceData enhanceData { get { return _enhanceData; } }
    public LimitBreakData limitBreakData { get { return _limitBreakData; } }
    public DecompositionData decompositionData { get { return _decompositionData; } }
    public SkillUpData skillUpData { get { return _skillUpData; } }

    public SelectedSortType selectedSortType;

    /// <summary>
    /// The sort type comes from masterDataManager's attack or defense sort target, chosen by its
    /// CurrentCardInventoryKind, while cardKind only picks the attack or defense wording. For
    /// example, inventory kind ATTACK with sort target TypeMagic and a DEFENSE cardKind gives "魔防".
    /// Other sort types fall back to GetAlias.
    /// </summary>
    public string selectedSortTypeStr(CardData.eCardKind cardKind)
    {
        string returnValue = string.Empty;
        SelectedSortType sortType = (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK) ? (SelectedSortType)masterDataManager.attackCardSortTargetSort : (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
        switch (sortType)
        {
            case SelectedSortType.TypeTotal:
                returnValue = cardKind == CardData.eCardKind.ATTACK ? "総攻" : "総防";
                break;
            case SelectedSortType.TypePhisical:
                returnValue = cardKind == CardData.eCardKind.ATTACK ? "物攻" : "物防";
                break;
            case SelectedSortType.TypeMagic:
                returnValue = cardKind == CardData.eCardKind.ATTACK ? "魔攻" : "魔防";
                break;
            default:
                returnValue = sortType.GetAlias();
                break;
        }

        return returnValue;
    }
}

[System.Serializable]
public class EnhanceData
{
    public int userCardId = 0;
    public int cardId = 0;
    public int BeforeLevel = 0;
    public int AdditionalLevel = 0;
    public int RequiredMana = 0;
    public uUserCard BeforeUserCard = null;

    /// <summary>
    /// Marks no card with userCardId -1 and zeroes the added level and mana; cardId and BeforeLevel
    /// keep their last values.
    /// </summary>
    public void Clear()
    {
        userCardId = -1;
        AdditionalLevel = 0;
        RequiredMana = 0;
        BeforeUserCard = null;
    }
}


[System.Serializable]
public class LimitBreakData
{
    public enum Type
    {
        None,
        ByCard,
        ByItem,
    }

    /// <summary>
    /// None until a limit break is set up; Clear returns it to None.
    /// </summary>
    public Type type = Type.None;

    public int userCardId = 0;
    public int cardId = 0;
    public int itemId = 0;
    public int itemNum = 0;
    public int additionalEvolutionStep = 0;

    public uUserCard BeforeUserCard = null;
    public uUserCard matUserCard = null;
    public bool isChangeLv = false;

    // 進化に使われるアイテムのUserCardIdのリスト
    public List<int> materialUserCardIdList = new List<int>();

    /// <summary>
    /// Sets ids, count and step to -1 rather than 0, so checks after Clear must treat -1 as empty;
    /// cardId and BeforeUserCard keep their values.
    /// </summary>
    public void Clear()
    {
        userCardId = -1;
        itemId = -1;
        itemNum = -1;
        additionalEvolutionStep = -1;
        type = Type.None;
        isChangeLv = false;
        matUserCard = null;
        materialUserCardIdList.Clear();
    }
}

[System.Serializable]
public class SkillUpData
{
    public int userCardId = 0;
    public int cardId = 0;
    public int itemId = 0;
    public int itemNum = 0;
    public uUserCard BeforeUserCard = null;

    // 強化に使われるアイテムのUserCardIdのリスト
    public List<int> materialUserCardIdList = new List<int>();

    /// <summary>
    /// Like the limit break Clear, uses -1 for ids and count and keeps cardId and BeforeUserCard.
    /// </summary>
    public void Clear()
    {
        userCardId = -1;
        itemId = -1;
        itemNum = -1;
        materialUserCardIdList.Clear();
    }
}


[System.Serializable]
public class DecompositionData
{
    public enum Type
    {
        ForCard,
        ForItem,
    }

    public Type type = Type.ForCard;

    // カード分解時の入力データ
    public List<int> materialUserCardIdList = new List<int>();

    // アイテム分解時の入力データ
    public List<int> materialUserItemIdList = new List<int>();
    public Dictionary<int, int> materialUserItemMap = new Dictionary<int, int>();//Key:UserItemID Value:使用数
    public List<int> materialCardIdList = new List<int>();

    // 分解時にもらえるレアメダル
    public int resultGetRareCoinNum = 0;

    // 分解時にもらえる実績データ
    public uAssetData resultAssetData = new uAssetData();
    // 分解時にもらえる実績データ リスト
    public List<uAssetData> resultAssetDataList = new List<uAssetData>();

    /// <summary>
    /// Empties every list and the item map, but sets resultAssetData to null rather than a new
    /// object, so it must be reassigned before reading; type and resultGetRareCoinNum keep their
    /// values.
    /// </summary>
    public void Clear()
    {
        materialUserCardIdList.Clear();
        materialUserItemIdList.Clear();
        materialUserItemMap.Clear();
        materialCardIdList.Clear();
        resultAssetData = null;
        resultAssetDataList.Clear();
    }
}

public class SocialFriendInviteData
{
    /// <summary>
    /// Starts with zero invites and empty strings, so the string properties are never null until a
    /// caller assigns one.
    /// </summary>
    public SocialFriendInviteData()
    {
        inviteNum = 0;
        inviteUrl = string.Empty;
        inviteTitle = string.Empty;
        inviteMessage = string.Empty;
    }
    public int inviteNum { get; set; }
    public string inviteUrl { get; set; }
    public string inviteTitle { get; set; }
    public string inviteMessage { get; set; }

    /// <summary>
    /// Values run from 1 to 8 with no member for 0, so an unset field of this type matches none of
    /// the names.
    /// </summary>
    public enum INVITE_TYPE
    {
        FACEBOOK = 1,
        TWITTER = 2,
        LINE = 3,
        MAIL = 4,
        FRIEND_CODE = 5,
        LINE_MULTI = 6,
        COPY = 7,
        LINE_BROTHER = 8
    };

}

/// <summary>
///ソーシャル機能の通報系文言クラス 
/// </summary>
public class SocialMessageUtil
{
    /// <summary>
    /// ユーザー名の文字部分の色
    /// </summary>
    const string USER_NAME_COLOR_TAG = "ff9c00";
    /// <summary>
    /// ランクアップの文字部分の色
    /// </summary>
    const string RANK_UP_COLOR_TAG = "65ceff";
    /// <summary>
    /// アイテムの文字部分の色
    /// </summary>
    const string GET_ITEM_COLOR_TAG = "ffff00";

    /// <summary>
    /// メッセージを作成する
    /// </summary>
    /// <param name="userName">ユーザー名</param>
    /// <param name="rankUp">ランクアップ物</param>
    /// <param name="getItem">獲得アイテム</param>
    /// <returns>作成メッセージ</returns>
    public static string CreateMessage(string userName, string rankUp, string getItem)
    {
        // A rank-up takes precedence over an item; each name is wrapped in a [rrggbb]...[-] colour
        // tag. For example, userName "A" and rankUp "B" give "[ff9c00]A[-]さんが[65ceff]B[-]に昇格しました";
        // with rankUp and getItem both null or empty the result is an empty string.
        if (!string.IsNullOrEmpty(rankUp))
        {
            return string.Format("[{0}]{1}[-]さんが[{2}]{3}[-]に昇格しました", USER_NAME_COLOR_TAG, userName,
                RANK_UP_COLOR_TAG, rankUp);
        }
        else if (!string.IsNullOrEmpty(getItem))
        {
            return string.Format("[{0}]{1}[-]さんが[{2}]{3}[-]を獲得しました", USER_NAME_COLOR_TAG, userName,
                GET_ITEM_COLOR_TAG, getItem);
        }
        
        return string.Empty;
    }

}

[System.Serializable]
public class DeckEditData
    {
    public int SingleTargetUserCardId = 0;
    public int SingleTargetIndex = 0;
    /// <summary>
    /// Starts in ALL mode with the regular deck category and the attack deck kind.
    /// </summary>
    public Type EditType = Type.ALL;
    public uUserCardDeckSet.DECK_CATEGORY SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
    public uUserCardDeck.DECK_KIND SelectingDeckKind = uUserCardDeck.DECK_KIND.ATTACK;


    public enum Type
    {
        NONE,   // デキない
        SINGLE, // 単体選択
        ALL,    // 一括指定
    };
    public uUserCardDeckSet.DECK_NUM SelectingAttackDeckNum { set; get; }
    public uUserCardDeckSet.DECK_NUM SelectingDefenseDeckNum { set; get; }
    /// <summary>
    /// Reads and writes whichever of the attack or defense deck numbers matches SelectingDeckKind,
    /// so set the kind before the number. With SelectingDeckKind DEFENSE, assigning updates only
    /// SelectingDefenseDeckNum.
    /// </summary>
    public uUserCardDeckSet.DECK_NUM SelectingDeckNum { 
        set
        {
            if (SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK)
                SelectingAttackDeckNum = value;
            else
                SelectingDefenseDeckNum = value;
        }
        get
        {
            return SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK ? SelectingAttackDeckNum: SelectingDefenseDeckNum;
        }
    }
    public SelectedSortType DeckDisplayParamType;
    public SelectedSortType DeckEditSortParamType;


    /// <summary>
    /// チュートリアルのデック編成のサブの処理に入る前の
    /// 進行ステップを格納
    /// </summary>
    public int stepSubTutorialColosseum = 0;


    public void Clear()
    {
    }
}

[System.Serializable]
public class JobEditData
{
    public int jobId = 0;
    public int avatarId = 0;
    public int equipFlg = 0;
	public int abilityId = 0;
	public List<object> itemList;
	public Dictionary<string ,object> itemDict;
	public int beforeUpLv;
	public int beforeUpExp;
    public bool JobChangeButton;

    /// <summary>
    /// Resets ids and level data but leaves equipFlg as it was, and sets JobChangeButton to true.
    /// </summary>
    public void Clear()
    {
        jobId = 0;
        avatarId = 0;
        abilityId = 0;
        itemList = null;
        itemDict = null;
        beforeUpLv = 0;
        beforeUpExp = 0;
        JobChangeButton = true;
    }

    /// <summary>
    /// equipFlg 1 selects masterDataManager's UserJob; any other value, including the default 0,
    /// selects UserJobColosseum.
    /// </summary>
    public uJobListData UserJobData
    {
        get
        {
            return equipFlg == 1?
            masterDataManager.Instance.UserJob : masterDataManager.Instance.UserJobColosseum;
        }
    }
}
