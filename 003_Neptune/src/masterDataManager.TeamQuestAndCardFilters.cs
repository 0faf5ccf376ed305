/*
 * Answers lookups over the user's cached team, trophy, guild-battle, solicitation and world-quest
 * data, and rebuilds the filtered, sorted card lists that card and orb-exchange screens read. The
 * team and trophy sorters copy the cached lists through LINQ's stable ordering, so items with
 * equal keys keep their stored order. The trophy sorter first copies rank and event type from
 * trophy master data onto each held trophy, and both the grade sort and GetSqueezeTeamTrophyList
 * depend on that. Quest lookups walk world, then area, then quest, returning null at the first
 * missing level. The card sorters save their settings to static fields and PlayerPrefs, then
 * refill static lists using the bitDisplay tests at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class masterDataManager : MonoBehaviour
{
	/// <summary>
	/// Returns a new list over the same member objects, ordered by one of three keys: totalStatus
	/// highest first, createTime oldest first, or last login newest first. Wrapping each member in
	/// an anonymous object and unwrapping it again does not change the order. LINQ ordering is
	/// stable, so members with equal keys keep their memberList order. A sort type without a case
	/// returns null, so callers must check for it.
	/// </summary>
	public List<uTeamMemberList> GetSortedTeamMemberList( MemberSortType type )
	{
		switch( type )
		{
		case MemberSortType.TypeBattlePower :
			{
				return UserTeamInfo.memberList.Select( x => new { x = x } ).OrderByDescending( x => x.x.totalStatus ).Select( x => x.x ).ToList();
			}

		case MemberSortType.TypeJoinTime :
			{
				return UserTeamInfo.memberList.Select( x => new { x = x } ).OrderBy( x => x.x.createTime ).Select( x => x.x ).ToList();
			}

		case MemberSortType.TypeLoginTime :
			{
				return UserTeamInfo.memberList.Select( x => new { x = x } ).OrderByDescending( x => x.x.userData.lastLoginTime ).Select( x => x.x ).ToList();
			}
		}

		return null;
	}

    public uTeamMemberList GetUserTeamInfoRoleId(int teamRoleId)
    {
		// Zero counts as no role and returns null at once. Otherwise Find gives the first member
		// holding that role, or null when no member holds it.
		if( teamRoleId == 0 ) return null;
        return UserTeamInfo.memberList.Find(x => x.teamRoleId == teamRoleId);
	}

	public uTrophyList GetUserTeamTrophyDisplay()
	{
		// Returns only the first trophy flagged for display, or null when none is flagged.
		return UserTeamInfo.teamTrophyList.Find( x => x.displayFlg == true );
	}

	/// <summary>
	/// Each case overwrites rankCategory and eventType on the cached trophy objects themselves, so
	/// the values persist after the call and are what GetSqueezeTeamTrophyList filters on. The
	/// grade cases need this fill before sorting, because rankCategory comes from master data
	/// looked up by trophyId. An unmatched sort type returns null without filling anything.
	/// </summary>
	public List<uTrophyList> GetSortedTeamTrophyList( TrophySortType type )
	{
		switch( type )
		{
		case TrophySortType.TypeGetDateDesc :
			{
				foreach( uTrophyList trophy in UserTeamInfo.teamTrophyList )
				{
					TrophyData data = Instance.GetTrophyData( trophy.trophyId );
					trophy.rankCategory = (int)data.RankCategory;
					trophy.eventType = (int)data.EventType;
				}												
				// Puts the newest createDate first. The returned list is new, but it holds the
				// same trophy objects.
				return UserTeamInfo.teamTrophyList.Select( x => new { x = x } ).OrderByDescending(x => x.x.createDate ).Select( x => x.x ).ToList();
			}

		case TrophySortType.TypeGetDateAsc :
			{
				foreach( uTrophyList trophy in UserTeamInfo.teamTrophyList )
				{
					TrophyData data = Instance.GetTrophyData( trophy.trophyId );
					trophy.rankCategory = (int)data.RankCategory;
					trophy.eventType = (int)data.EventType;
				}			
				return UserTeamInfo.teamTrophyList.Select( x => new { x = x } ).OrderBy(x => x.x.createDate ).Select( x => x.x ).ToList();
			}

		case TrophySortType.TypeGradeDesc :
			{
				foreach( uTrophyList trophy in UserTeamInfo.teamTrophyList )
				{
					TrophyData data = Instance.GetTrophyData( trophy.trophyId );
					trophy.rankCategory = (int)data.RankCategory;
					trophy.eventType = (int)data.EventType;
				}	
				// Puts the higher rankCategory value first. Trophies of equal grade keep their
				// stored order because OrderByDescending is stable.
				return UserTeamInfo.teamTrophyList.Select( x => new { x = x } ).OrderByDescending(x => x.x.rankCategory ).Select( x => x.x ).ToList();
			}

		case TrophySortType.TypeGradeAsc :
			{
				foreach( uTrophyList trophy in UserTeamInfo.teamTrophyList )
				{
					TrophyData data = Instance.GetTrophyData( trophy.trophyId );
					trophy.rankCategory = (int)data.RankCategory;
					trophy.eventType = (int)data.EventType;
				}	
				return UserTeamInfo.teamTrophyList.Select( x => new { x = x } ).OrderBy(x => x.x.rankCategory ).Select( x => x.x ).ToList();
			}
		}
		return null;
	}

    /// <summary>
    /// Keeps, in sorted order, the trophies whose grade is switched on in
    /// guildWork.TrophySortSettingData and whose event type is not switched off. A trophy has one
    /// rankCategory, so at most one of the four grade blocks can add it and no duplicates arise. A
    /// grade outside Platina, Gold, Silver and Bronze is never kept. Example: with gradeGold on and
    /// typeGuildBattle off, a Gold GuildBattle trophy is dropped, while a Gold HugeDragonWarfare
    /// trophy is kept if typeRareRaid is on.
    /// </summary>
    public List<uTrophyList> GetSqueezeTeamTrophyList(TrophySortType type)
    {
        List<uTrophyList> _list = GetSortedTeamTrophyList(type);

        List<uTrophyList> _SqueezeList = new List<uTrophyList>();

        if (_list != null)
        {
            foreach (uTrophyList _trophy in _list)
            {
                if (guildWork.TrophySortSettingData.gradePlatina && _trophy.rankCategory == (int)TrophyData.eRankCategory.Platina)
                {
                    // Starts as allowed. Each disabled event-type flag that matches this trophy
                    // clears it, so one match is enough to drop the trophy. An event type outside
                    // the four checked always passes.
                    bool _typeAllowed = true;

                    if (!guildWork.TrophySortSettingData.typeRareRaid && _trophy.eventType == (int)TrophyData.eEventType.HugeDragonWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeGuildBattle && _trophy.eventType == (int)TrophyData.eEventType.GuildBattle)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSelection && _trophy.eventType == (int)TrophyData.eEventType.FullMoon)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSubjugation && _trophy.eventType == (int)TrophyData.eEventType.SubdueWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (_typeAllowed)
                    {
                        _SqueezeList.Add(_trophy);
                    }
                }

                if (guildWork.TrophySortSettingData.gradeGold && _trophy.rankCategory == (int)TrophyData.eRankCategory.Gold)
                {
                    bool _typeAllowed = true;

                    if (!guildWork.TrophySortSettingData.typeRareRaid && _trophy.eventType == (int)TrophyData.eEventType.HugeDragonWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeGuildBattle && _trophy.eventType == (int)TrophyData.eEventType.GuildBattle)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSelection && _trophy.eventType == (int)TrophyData.eEventType.FullMoon)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSubjugation && _trophy.eventType == (int)TrophyData.eEventType.SubdueWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (_typeAllowed)
                    {
                        _SqueezeList.Add(_trophy);
                    }
                }

                if (guildWork.TrophySortSettingData.gradeSilver && _trophy.rankCategory == (int)TrophyData.eRankCategory.Silver)
                {
                    bool _typeAllowed = true;

                    if (!guildWork.TrophySortSettingData.typeRareRaid && _trophy.eventType == (int)TrophyData.eEventType.HugeDragonWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeGuildBattle && _trophy.eventType == (int)TrophyData.eEventType.GuildBattle)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSelection && _trophy.eventType == (int)TrophyData.eEventType.FullMoon)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSubjugation && _trophy.eventType == (int)TrophyData.eEventType.SubdueWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (_typeAllowed)
                    {
                        _SqueezeList.Add(_trophy);
                    }
                }

                if (guildWork.TrophySortSettingData.gradeBronze && _trophy.rankCategory == (int)TrophyData.eRankCategory.Bronze)
                {
                    bool _typeAllowed = true;

                    if (!guildWork.TrophySortSettingData.typeRareRaid && _trophy.eventType == (int)TrophyData.eEventType.HugeDragonWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeGuildBattle && _trophy.eventType == (int)TrophyData.eEventType.GuildBattle)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSelection && _trophy.eventType == (int)TrophyData.eEventType.FullMoon)
                    {
                        _typeAllowed = false;
                    }

                    if (!guildWork.TrophySortSettingData.typeSubjugation && _trophy.eventType == (int)TrophyData.eEventType.SubdueWarfare)
                    {
                        _typeAllowed = false;
                    }

                    if (_typeAllowed)
                    {
                        _SqueezeList.Add(_trophy);
                    }
                }
            }

            return _SqueezeList;
        }
        else
        {
            // Null here means GetSortedTeamTrophyList had no case for the sort type. An empty list
            // means the sort worked but nothing matched the filters.
            return null;
        }
    }

    public uTeamData GetUserTeamSolicitationList( int teamId )
    {
        // A teamId of zero returns null at once. Otherwise the result is the first solicitation
        // entry with that team id, or null when there is none.
        if( teamId == 0 ) return null;
        return UserTeamSolicitationList.teamSolicitationList.Find(x => x.teamId == teamId);
    }

    public uTeamSolicitationMemberData GetUserTeamSolicitationMember( int userId )
    {
        if( userId == 0 ) return null;
        // When the member list is absent, the method returns null instead of searching.
        if( UserTeamSolicitationMember.solicitationMemberList == null ) return null;
        return UserTeamSolicitationMember.solicitationMemberList.Find( x => x.userData.userId == userId );
    }

    public bool OpenGvG
    {
        get
        {
            // True only when entry info has been loaded and its sequence is IN_PROCESS. Without
            // entry info it reports false.
            return UserGuildbattleEntryInfo != null ? UserGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS : false;
        }
    }

    /// <summary>
    /// Resolves a quest by walking world, then area, then quest id, with each step going through
    /// the helper below. Any missing level yields null. The generic constraint accepts any
    /// uWorldQuestList subtype without a cast.
    /// </summary>
    public uQuestListData GetQuestData<T>(T questList, int worldId, int areaId, int questId) where T : uWorldQuestList
    {
        uAreaListData area = GetAreaData(questList, worldId, areaId);

        if (area == null || area.questList == null)
            return null;

        return area.questList.Find(x => x.worldQuestId == questId);
    }

    public uAreaListData GetAreaData<T>(T questList, int worldId, int areaId) where T : uWorldQuestList
    {
        uWorldListData world = GetWorldData(questList, worldId);

        if (world == null || world.areaList == null)
            return null;

        return world.areaList.Find(x => x.worldAreaId == areaId);
    }

    public uWorldListData GetWorldData<T>(T questList, int worldId) where T : uWorldQuestList
    {
        // A null container, a null world list or an empty world list all mean there is no world to
        // find.
        if (questList == null ||
            questList.worldList == null ||
            questList.worldList.Count <= 0)
            return null;

        return questList.worldList.Find(x => x.worldId == worldId);
    }

    /// <summary>
    /// Gives the area id of the quest that the world status currently points at. It returns 0 when
    /// that quest cannot be found or when worldlist is null.
    /// </summary>
    public static int GetNowAreaId(uWorldQuestList worldlist)
    {
        uQuestListData questlist = GetNowQuestData(worldlist);

        if (questlist != null)
        {
            return questlist.worldAreaId;
        }

        return 0;
    }

    public static uAreaListData GetNowAreaData(uWorldQuestList worldlist)
    {
        // The id is computed before the null check. GetNowQuestData handles a null worldlist, so
        // in that case the id is 0.
        int nowAreaId = GetNowAreaId(worldlist);

        if (worldlist != null)
        {
            // Scans the worlds in order and returns the first area with the current id. When the
            // current quest was not found the id is 0, so only an area numbered 0 would match.
            foreach (var item in worldlist.worldList)
            {
                uAreaListData area = item.areaList.Find(x => x.worldAreaId == nowAreaId);
                if (area != null)
                {
                    return area;
                }
            }
        }

        return null;
    }

    public static uQuestListData GetNowQuestData(uWorldQuestList worldlist)
    {
        if (worldlist != null)
        {
            // worldStatus.worldQuestId names the current quest. The search covers every area of
            // every world and stops at the first quest with that id.
            int nowQuestlistId = worldlist.worldStatus.worldQuestId;

            foreach (var worldItem in worldlist.worldList)
            {
                foreach (var areaItem in worldItem.areaList)
                {
                    uQuestListData nowQuest = areaItem.questList.Find(x => x.worldQuestId == nowQuestlistId);
                    if (nowQuest != null)
                    {
                        return nowQuest;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Saves the chosen filter and sort for attack or defense cards in static fields. It also saves
    /// the target sort and order to PlayerPrefs under that kind's own keys, storing orderBy as 0 or
    /// 1. It then rebuilds that kind's list from UserCardList. Any kind other than ATTACK takes the
    /// defense branch.
    /// </summary>
    public static void SetUserCardListSort(CardData.eCardKind kind, bool equipFlg, int bitDisplay, int targetSort, bool orderBy)
    {
        if (kind == CardData.eCardKind.ATTACK)
        {
            attackCardSortEquipFlg = equipFlg;
            attackCardSortBitDisplay = bitDisplay;
            attackCardSortTargetSort = targetSort;
            attackCardSortOrderBy = orderBy;

            PlayerPrefs.SetInt("cardSortTargetSort", targetSort);
            PlayerPrefs.SetInt("cardSortOrderBy", Convert.ToInt32(orderBy));

            // A fresh list replaces the old one, so no card from the previous filter carries over.
            userAttackCardListSort = new List<uUserCard>();
        }
        else
        {
            defenseCardSortEquipFlg = equipFlg;
            defenseCardSortBitDisplay = bitDisplay;
            defenseCardSortTargetSort = targetSort;
            defenseCardSortOrderBy = orderBy;

            PlayerPrefs.SetInt("cardDefenseSortTargetSort", targetSort);
            PlayerPrefs.SetInt("cardDefenseSortOrderBy", Convert.ToInt32(orderBy));

            userDefenseCardListSort = new List<uUserCard>();
        }

        foreach (uUserCard _uCard in Instance.UserCardList.userCardList)
        {
            //装備中のみ
            if (equipFlg)
            {
                // With equipFlg set, a card whose statusFlgs is 0 is skipped, and a card with any
                // nonzero flag is kept.
                if ((int)_uCard.statusFlgs == 0)
                {
                    continue;
                }
            }

            //指定のカードを取得
            CardData _card = Instance.GetCardData(_uCard.cardId);

            //問題のあるカードは除く
            if (_card == null)
            {
                continue;
            }

            // All three bit tests below must pass. Each test lets a card through when its value is
            // NONE, whatever bitDisplay holds.
            if (!IsCardAttributeUse(_card.Attribute, bitDisplay))
            {
                continue;
            }

            if (!IsCardTypeUse(_card.CardTypeId, bitDisplay))
            {
                continue;
            }

            if (!IsCardRareUse(_card.Rare, bitDisplay))
            {
                continue;
            }

            // The filters above do not check kind, so this step keeps only cards whose master kind
            // matches the list being built.
            if (kind == CardData.eCardKind.ATTACK)
            {
                //攻撃カードの場合だけ
                if (_card.CardKindId == CardData.eCardKind.ATTACK)
                {
                    userAttackCardListSort.Add(_uCard);
                }
            }
            else
            {
                //防御カードの場合だけ
                if (_card.CardKindId == CardData.eCardKind.DEFENSE)
                {
                    userDefenseCardListSort.Add(_uCard);
                }
            }

            // This sort runs inside the loop, once for every card that passed the filters. Each
            // addition is followed by a sort in the same pass, so the list has gone through
            // UserCardListSortStart after its last addition.
            if (kind == CardData.eCardKind.ATTACK)
            {
                userAttackCardListSort = UserCardListSortStart(userAttackCardListSort, CardData.eCardKind.ATTACK, targetSort, orderBy);
            }
            else
            {
                userDefenseCardListSort = UserCardListSortStart(userDefenseCardListSort, CardData.eCardKind.DEFENSE, targetSort, orderBy);
            }
        }
    }

    /// <summary>
    /// Builds the orb-exchange card list from a shop's products rather than from cards the user
    /// owns. It writes the same PlayerPrefs keys as the attack branch of SetUserCardListSort, so
    /// each of the two calls overwrites the other's saved sort. Only the attribute and type bits
    /// filter cards here; rarity is not tested.
    /// </summary>
    public static void SetOrbExchangeCardListSort(bool equipFlg, int bitDisplay, int targetSort, bool orderBy, bool _isTicket = false)
    {
        orbCardSortEquipFlg = equipFlg;
        orbCardSortBitDisplay = bitDisplay;
        orbCardSortTargetSort = targetSort;
        orbCardSortOrderBy = orderBy;

        PlayerPrefs.SetInt("cardSortTargetSort", targetSort);
        PlayerPrefs.SetInt("cardSortOrderBy", Convert.ToInt32(orderBy));

        userOrbCardListSort = new List<uOrbCardData>();

        uShopListData _shop;
        // Without a ticket, a CurrentOrbCardRareKind of 1 selects RaibowOrbSR and any other value
        // selects RaibowOrbSSR. With a ticket, the first ticket shop whose shopId equals
        // ExchangeTicketShopId is used.
        if (!_isTicket)
        {
            if (Instance.CurrentOrbCardRareKind == 1)
            {
                _shop = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
            }
            else
            {
                _shop = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
            }
        }
        else
        {
            _shop = RsSingleton<UISupporter>.Instance.ExchangeTicketShopList.Find(x => x.shopId == RsSingleton<UISupporter>.Instance.ExchangeTicketShopId);
        }

        // Each product's card id is read from the assetValue of its first acquireList entry. A
        // product whose id has no card data is skipped.
        foreach (uShopListProductList _product in _shop.productList)
        {
            //指定のカードを取得
            CardData _card = Instance.GetCardData(_product.acquireList[0].assetValue);

            //問題のあるカードは除く
            if (_card == null)
            {
                continue;
            }

            if (!IsCardAttributeUse(_card.Attribute, bitDisplay))
            {
                continue;
            }

            if (!IsCardTypeUse(_card.CardTypeId, bitDisplay))
            {
                continue;
            }

            uOrbCardData _orbCard = new uOrbCardData();
            _orbCard.cardData = _card;
            // The product's openTime is kept in createTime next to the card data.
            _orbCard.createTime = _product.openTime;

            userOrbCardListSort.Add(_orbCard);
        }

        // Sorts the list once after the loop, always passing ATTACK as the kind.
        userOrbCardListSort = OrbCardListSortStart(userOrbCardListSort, CardData.eCardKind.ATTACK, targetSort, orderBy);

        foreach (uOrbCardData _card in userOrbCardListSort)
        {
            // Logs the id and createTime of each card, in the final sorted order.
            LogHelper.Log("dev_log @@@@@ _card.CardId : " + _card.cardData.CardId);
            LogHelper.Log("dev_log @@@@@ _card.createTime : " + _card.createTime);
        }
    }

    // The sort dialogs' bitDisplay: bits 0-4 the five attributes, bits 5-8 the four card types,
    // bits 9-14 the rarities from the lowest up (UIDialogSmithSort sets them so).
    static bool IsCardAttributeUse(CardData.eCardAttribute attribute, int bitDisplay)
    {
        if (attribute == CardData.eCardAttribute.NONE)
        {
            return true;
        }
        // ALL_ATTRIBUTE tests the whole five-bit attribute field, so it passes if any attribute is
        // ticked. Any other attribute uses its own integer value as the mask. Example: bitDisplay
        // 0x1E0 has only type bits set, and 0x1E0 & 0x1F = 0, so an ALL_ATTRIBUTE card is filtered
        // out.
        int mask = (attribute == CardData.eCardAttribute.ALL_ATTRIBUTE) ? 0x1F : (int)attribute;
        return (bitDisplay & mask) != 0;
    }

    static bool IsCardTypeUse(CardData.eCardType cardType, int bitDisplay)
    {
        // A type value n is tested at bit 4 + n, so values 1 to 4 land on bits 5 to 8. Example: a
        // type of value 2 tests 1 << 6 = 0x40.
        return cardType == CardData.eCardType.NONE || (bitDisplay & (1 << (4 + (int)cardType))) != 0;
    }

    /// <summary>
    /// A rarity value n is tested at bit 8 + n. Value 1 checks 1 &lt;&lt; 9 = 0x200 and value 6
    /// checks 1 &lt;&lt; 14 = 0x4000. Value 7 is clamped to 6 by Math.Min, so it also checks
    /// 0x4000.
    /// </summary>
    static bool IsCardRareUse(CardData.eCardRare rare, int bitDisplay)
    {
        // Rarities above the sixth share its bit, the highest the mask has.
        return rare == CardData.eCardRare.NONE || (bitDisplay & (1 << (8 + Math.Min((int)rare, 6)))) != 0;
    }
}
