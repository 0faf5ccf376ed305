/*
 * Orders a player's card list or orb-card list for display by a key picked with an integer sort
 * code, with a boolean choosing between descending (true) and ascending (false).
 * UserCardListSortStart casts the code to SelectedSortType. Its acquisition-order case and its
 * fallback build a fresh list with LINQ, while every stat case reorders the caller's list in place
 * with List.Sort and returns that same list. Its comparers all break ties on Attribute ascending
 * and then cardId ascending, whichever direction was asked. OrbCardListSortStart casts the code to
 * SelectedOrbSortType and returns a new LINQ-ordered list in every case, leaving its input order
 * untouched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using JsonFx.Json;

public partial class masterDataManager : MonoBehaviour
{

#region sort

    /// <summary>
    /// Returns either a new list (TypeGet and unmatched codes) or the very list passed in after
    /// sorting it in place, so callers holding a reference to the input see its order change for
    /// the stat sorts. An empty list gives an empty result on every path. A null list throws on
    /// both paths, and a card whose cardData is null throws once a comparer reads cardData.
    /// </summary>
    public static List<uUserCard> UserCardListSortStart(List<uUserCard> userCardList, CardData.eCardKind cardKind, int targetSort, bool orderBy)
    {
        // True makes the primary key descending, because each comparer computes b minus a. False
        // takes the else branch, where each comparer computes a minus b. Only the primary key
        // flips; the Attribute and cardId tie-breaks stay ascending in both branches.
        if(orderBy)
        {
            // targetSort is an int cast straight to the enum, so a value matching no listed case
            // falls to default and gets userCardId order.
            switch ((GameGlobalVariable.SelectedSortType)targetSort)
            {
                //入手順に並び替え
                case GameGlobalVariable.SelectedSortType.TypeGet:
                    // The anonymous wrapper is unwrapped right away, so the result holds the same
                    // card objects ordered by userCardId, highest first. OrderByDescending is
                    // stable, so equal ids keep their input order, and the caller's list is not
                    // reordered.
                    return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.userCardId).Select(x => x.x).ToList();

                //レアリティに並び替え
                case GameGlobalVariable.SelectedSortType.TypeRare:
                    // A comparer returns a negative number to place a before b. With b minus a,
                    // the card of higher Rare gets a negative result and lands earlier. Example:
                    // a.Rare 5 and b.Rare 3 give 3 - 5 = -2, so a comes first.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if ((int)b.cardData.Rare - (int)a.cardData.Rare != 0)
                        {
                            return (int)b.cardData.Rare - (int)a.cardData.Rare;
                        }
                        // Reached only when the primary key ties. Attribute is ordered ascending
                        // in both directions, so of two cards of equal rarity with Attribute 1 and
                        // 3, the Attribute 1 card comes first.
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        // Final tie-break on the master cardId, ascending. Two copies of the same
                        // card share cardId and compare as 0, and because List.Sort is not stable,
                        // their relative order after the sort is not fixed.
                        return a.cardId - b.cardId;
                    });
                // break leaves the switch and reaches the shared return of the now-sorted input
                // list.
                break;

                //レベルに並び替え
                case GameGlobalVariable.SelectedSortType.TypeLv:
                    // Same three-level pattern as the rarity case, with the per-copy level as the
                    // primary key, so higher-level cards come first.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.level - a.level != 0)
                        {
                            return b.level - a.level;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //COSTに並び替え
                case GameGlobalVariable.SelectedSortType.TypeCost:
                    // Cost is read from the master cardData, so different cards with equal Cost
                    // are separated only by Attribute and then cardId.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.cardData.Cost - a.cardData.Cost != 0)
                        {
                            return b.cardData.Cost - a.cardData.Cost;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //スキルLvに並び替え
                case GameGlobalVariable.SelectedSortType.TypeSkillLv:
                    // cardSkillLevel is read from the user card itself, not from cardData, so
                    // copies of the same master card can differ on this key.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.cardSkillLevel - a.cardSkillLevel != 0)
                        {
                            return b.cardSkillLevel - a.cardSkillLevel;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //限界に並び替え
                case GameGlobalVariable.SelectedSortType.TypeLimit:
                    // EvolutionStep is a master-data value on cardData, so cards are grouped by
                    // that step, highest first.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.cardData.EvolutionStep - a.cardData.EvolutionStep != 0)
                        {
                            return b.cardData.EvolutionStep - a.cardData.EvolutionStep;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //総合力に並び替え
                case GameGlobalVariable.SelectedSortType.TypeTotal:
                    // totalValue, physicalValue and magicValue in this and the next two cases are
                    // read directly off the user card rather than from cardData.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.totalValue - a.totalValue != 0)
                        {
                            return b.totalValue - a.totalValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //物理防御に並び替え
                case GameGlobalVariable.SelectedSortType.TypePhisical:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.physicalValue - a.physicalValue != 0)
                        {
                            return b.physicalValue - a.physicalValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //特殊防御に並び替え
                case GameGlobalVariable.SelectedSortType.TypeMagic:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (b.magicValue - a.magicValue != 0)
                        {
                            return b.magicValue - a.magicValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //呪力に並び替え
                case GameGlobalVariable.SelectedSortType.TypeMana:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        // The mana key is computed on the fly as Price + level * PrizeRise for
                        // each card. Example: Price 100, PrizeRise 5, level 10 gives 150, while
                        // Price 120, PrizeRise 2, level 10 gives 140, so the first card sorts
                        // ahead here.
                        if ((b.cardData.Price + (b.level * b.cardData.PrizeRise)) - (a.cardData.Price + (a.level * a.cardData.PrizeRise)) != 0)
                        {
                            // The key is not stored, so when the two values differ the comparer
                            // evaluates both expressions a second time to return the difference.
                            return (b.cardData.Price + (b.level * b.cardData.PrizeRise)) - (a.cardData.Price + (a.level * a.cardData.PrizeRise));
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                default:
                    // Unmatched sort codes fall back to the TypeGet ordering, highest userCardId
                    // first, and also return a new list.
                    return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.userCardId).Select(x => x.x).ToList();

            }
        }
        else
        {
            // Ascending mirror of the branch above. Each primary comparison becomes a minus b, so
            // the smallest key comes first, while the Attribute and cardId tie-breaks are
            // unchanged.
            switch ((GameGlobalVariable.SelectedSortType)targetSort)
            {
                //入手順に並び替え
                case GameGlobalVariable.SelectedSortType.TypeGet:
                    // Lowest userCardId first, in a new list; the input is not reordered.
                    return userCardList.Select(x => new { x }).OrderBy(x => x.x.userCardId).Select(x => x.x).ToList();

                //レアリティに並び替え
                case GameGlobalVariable.SelectedSortType.TypeRare:
                    // Example: a.Rare 3 and b.Rare 5 give 3 - 5 = -2, so the lower rarity now
                    // comes first.
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if ((int)a.cardData.Rare - (int)b.cardData.Rare != 0)
                        {
                            return (int)a.cardData.Rare - (int)b.cardData.Rare;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //レベルに並び替え
                case GameGlobalVariable.SelectedSortType.TypeLv:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.level - b.level != 0)
                        {
                            return a.level - b.level;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //COSTに並び替え
                case GameGlobalVariable.SelectedSortType.TypeCost:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.cardData.Cost - b.cardData.Cost != 0)
                        {
                            return a.cardData.Cost - b.cardData.Cost;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //スキルLvに並び替え
                case GameGlobalVariable.SelectedSortType.TypeSkillLv:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.cardSkillLevel - b.cardSkillLevel != 0)
                        {
                            return a.cardSkillLevel - b.cardSkillLevel;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //限界に並び替え
                case GameGlobalVariable.SelectedSortType.TypeLimit:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.cardData.EvolutionStep - b.cardData.EvolutionStep != 0)
                        {
                            return a.cardData.EvolutionStep - b.cardData.EvolutionStep;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //総合力に並び替え
                case GameGlobalVariable.SelectedSortType.TypeTotal:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.totalValue - b.totalValue != 0)
                        {
                            return a.totalValue - b.totalValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //物理防御に並び替え
                case GameGlobalVariable.SelectedSortType.TypePhisical:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.physicalValue - b.physicalValue != 0)
                        {
                            return a.physicalValue - b.physicalValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //特殊防御に並び替え
                case GameGlobalVariable.SelectedSortType.TypeMagic:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        if (a.magicValue - b.magicValue != 0)
                        {
                            return a.magicValue - b.magicValue;
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                //呪力に並び替え
                case GameGlobalVariable.SelectedSortType.TypeMana:
                    userCardList.Sort(delegate(uUserCard a, uUserCard b)
                    {
                        // Same Price + level * PrizeRise key as in the descending branch. With the
                        // earlier example, the 140 card now precedes the 150 card.
                        if ((a.cardData.Price + (a.level * a.cardData.PrizeRise)) - (b.cardData.Price + (b.level * b.cardData.PrizeRise)) != 0)
                        {
                            return (a.cardData.Price + (a.level * a.cardData.PrizeRise)) - (b.cardData.Price + (b.level * b.cardData.PrizeRise));
                        }
                        if ((int)a.cardData.Attribute - (int)b.cardData.Attribute != 0)
                        {
                            // 2014/8/12 属性の並び順昇順修正
                            return (int)a.cardData.Attribute - (int)b.cardData.Attribute;
                        }
                        return a.cardId - b.cardId;
                    });
                break;

                default:
                    // The fallback mirrors the ascending TypeGet case and returns a new list.
                    return userCardList.Select(x => new { x }).OrderBy(x => x.x.userCardId).Select(x => x.x).ToList();

            }
        }

        // Reached only through the break of an in-place case, and returns the same list reference
        // the caller passed.
        return userCardList;
    }
    // ------------------END---------------------

    #region <orb_sort_card>


    public static List<uOrbCardData> OrbCardListSortStart(List<uOrbCardData> userCardList, CardData.eCardKind cardKind, int targetSort, bool orderBy)
    {
        // Unlike the user-card version, every case here returns a new list built with LINQ, so the
        // caller's list keeps its order. OrderBy and ThenBy are stable, so orbs tied on every key
        // keep their input order. The sort code is logged before sorting.
        LogHelper.Log("sort_log @@@@@ targetSort : " + targetSort);

        // True orders the main stat descending. For the four attack and defense sorts only the
        // second key flips with this flag, because the CardKindId grouping direction is fixed per
        // case.
        if(orderBy)
        {
            // targetSort is cast to SelectedOrbSortType here, not to SelectedSortType as in the
            // user-card method.
            switch ((GameGlobalVariable.SelectedOrbSortType)targetSort)
            {
            //入手順に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypeGet:
                // Acquisition order for orbs uses createTime rather than an id, largest first.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.createTime).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypeCost:
                // Cost has no tie-break, so orbs of equal Cost keep their input order.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.Cost).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypePhisicalAtk:
                // Orbs are grouped by CardKindId ascending first, and then PhysicalAtk is ordered
                // highest first within each kind. Example: an orb of kind 1 with PhysicalAtk 10
                // still precedes one of kind 2 with PhysicalAtk 90. The MagicAtk case below works
                // the same way.
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.CardKindId).ThenByDescending(x => x.x.cardData.PhysicalAtk).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypeMagicAtk:
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.CardKindId).ThenByDescending(x => x.x.cardData.MagicAtk).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypePhisicalDef:
                // Defense sorts group CardKindId descending, the opposite of the attack sorts, and
                // then order PhysicalDef highest first within each kind. MagicDef below follows
                // the same pattern.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.CardKindId).ThenByDescending(x => x.x.cardData.PhysicalDef).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypeMagicDef:
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.CardKindId).ThenByDescending(x => x.x.cardData.MagicDef).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypeTotal:
                // TotalValue here comes from cardData, unlike the user-card totalValue, which is
                // read off the card itself.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.TotalValue).Select(x => x.x).ToList();

            default:
                // Unmatched codes order by the master CardId, highest first.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.CardId).Select(x => x.x).ToList();

            }
        }
        else
        {
            // In the ascending branch the single-key sorts reverse. The attack and defense sorts
            // keep their CardKindId direction, while the stat within each kind turns lowest first.
            switch ((GameGlobalVariable.SelectedOrbSortType)targetSort)
            {
            //入手順に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypeGet:
                // Smallest createTime first.
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.createTime).Select(x => x.x).ToList();

            case GameGlobalVariable.SelectedOrbSortType.TypeCost:
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.Cost).Select(x => x.x).ToList();

            // Orb物理強化に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypePhisicalAtk:
                // CardKindId stays ascending as in the descending branch; only PhysicalAtk flips
                // to lowest first within each kind, and MagicAtk follows the same rule.
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.CardKindId).ThenBy(x => x.x.cardData.PhysicalAtk).Select(x => x.x).ToList();

            // Orb魔法強化に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypeMagicAtk:
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.CardKindId).ThenBy(x => x.x.cardData.MagicAtk).Select(x => x.x).ToList();

            // Orb物理防御に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypePhisicalDef:
                // For the defense sorts, CardKindId stays descending in both branches; only
                // PhysicalDef within a kind becomes lowest first, and likewise MagicDef below.
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.CardKindId).ThenBy(x => x.x.cardData.PhysicalDef).Select(x => x.x).ToList();

            // Orb魔法防御に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypeMagicDef:
                return userCardList.Select(x => new { x }).OrderByDescending(x => x.x.cardData.CardKindId).ThenBy(x => x.x.cardData.MagicDef).Select(x => x.x).ToList();

            // Orb総合力に並び替え
            case GameGlobalVariable.SelectedOrbSortType.TypeTotal:
                // Lowest TotalValue first, with no tie-break beyond input order.
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.TotalValue).Select(x => x.x).ToList();

            default:
                // Unmatched codes order by CardId ascending.
                return userCardList.Select(x => new { x }).OrderBy(x => x.x.cardData.CardId).Select(x => x.x).ToList();

            }
        }
    }

    #endregion
    // ------------------END---------------------


#endregion
}
