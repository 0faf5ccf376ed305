/*
 * Card collection response. PostProc returns early and registers nothing when the list is null.
 * Otherwise it records the first leader card of each kind, registers the instance with
 * masterDataManager and then sorts the defense and attack lists with the saved sort settings.
 * Reflesh forwards to every card, and GetArray gives an empty array instead of null.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using System.Collections.Generic;

#region 実際にDLするデータ構造

/// <summary>
/// ユーザーカードリスト
/// </summary>
[Serializable]
public class uUserCardList : APIResponseBase
{
    public int AttackLeaderUserCardId;
    public int DefenseLeaderUserCardId;

    public List<uUserCard> userCardList;

    public override void PostProc(string activityId)
    {
        if(userCardList == null)
        {
            return;
        }

        // Takes the first card flagged IsLeader for each kind, using each card's cardData.
        var attack_list = userCardList.Find(x => (x.IsLeader && (x.cardData.CardKindId == CardData.eCardKind.ATTACK)));
        var defense_list = userCardList.Find(x => (x.IsLeader && (x.cardData.CardKindId == CardData.eCardKind.DEFENSE)));
        // When no leader of a kind is found, the corresponding id field is left unchanged.
        if(attack_list != null)
        {
            this.AttackLeaderUserCardId = attack_list.userCardId;
        }
        if(defense_list != null)
        {
            this.DefenseLeaderUserCardId = defense_list.userCardId;
        }

        masterDataManager.Instance.UserCardList = this;

        // ユーザーカードリストをソートしておく
        masterDataManager.SetUserCardListSort(
            CardData.eCardKind.DEFENSE,
            masterDataManager.defenseCardSortEquipFlg,
            masterDataManager.defenseCardSortBitDisplay,
            masterDataManager.defenseCardSortTargetSort,
            masterDataManager.defenseCardSortOrderBy
        );
        // Both sorts run only after the list has been registered above.
        masterDataManager.SetUserCardListSort(
            CardData.eCardKind.ATTACK,
            masterDataManager.attackCardSortEquipFlg,
            masterDataManager.attackCardSortBitDisplay,
            masterDataManager.attackCardSortTargetSort,
            masterDataManager.attackCardSortOrderBy
        );
    }

    public void Reflesh()
    {
        foreach(uUserCard card in userCardList)
        {
            card.Reflesh();
        }
    }

    public uUserCard[] GetArray()
    {
        // Null gives an empty array, so callers can iterate without checking.
        return userCardList == null ? new uUserCard[0] : userCardList.ToArray();
    }
}

#endregion
