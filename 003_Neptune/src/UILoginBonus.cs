/*
 * Static login bonus helpers. They find a group's pickup reward, classify today's login into a
 * presentation scene from the cumulative login count and special bonuses, and collect campaign
 * IDs.
 */
using System.Collections.Generic;

public class UILoginBonus
{
    public enum SCENE
    {
        FIRST,
        SECOND,
        WITH_15DAYS,
        NORMAL,
    }

    public static readonly int MAX_DAY = 7;
    public static LoginBonusRewardData GetPickupAsset(int loginBonusId, int groupId)
    {
        // Groups span MAX_DAY logins, so the group's last day is looked up: groupId 2 matches a
        // reward with LoginCount 14 and PickupFlg above 0. Find returns null when none matches.
        var loginCount = groupId * MAX_DAY;
        return masterDataManager.Instance.MasterLoginBonusRewardList.Find(x => x.LoginBonusId == loginBonusId && x.LoginCount == loginCount && x.PickupFlg > 0);
    }

    /// <summary>
    /// 演出を出す都合でログインボーナスの所属を決める処理
    /// </summary>
    public static SCENE GetNowScene()
    {
        var loginBonus = masterDataManager.Instance.Loginbonus.loginBonus;
        int loginCount = 0;
        if (loginBonus.normal)
        {
            // The cumulative count over all groups: groupId 2 with loginCount 3 gives 7 + 3 = 10.
            // Groups 1/1 give 1 (FIRST), and 1/2 give 2 (SECOND).
            loginCount = ((loginBonus.normal.groupId - 1) * MAX_DAY + loginBonus.normal.loginCount);
        }
        if (loginBonus.normal != null && loginCount <= 1)
        {
            return SCENE.FIRST;
        }
        else if (loginBonus.normal != null && loginCount == 2)
        {
            return SCENE.SECOND;
        }

        // Without a normal bonus, or past day 2, the scene is WITH_15DAYS only when the first
        // special entry has groupId 1; otherwise it is NORMAL.
        List<uLoginBonusData> specialList = loginBonus.special;
        if (specialList != null && 0 < specialList.Count)
        {
            var data = specialList[0];
            if (data.groupId == 1)
            {
                return SCENE.WITH_15DAYS;
            }
        }

        return SCENE.NORMAL;
    }
    
    /// <summary>
    /// キャンペーンのログインボーナスのIDのリストを取得します
    /// 主にクエストボックスでの表示を行うための処理です
    /// </summary>
    public static List<int> GetCampainPlayLoginIdList()
    {
        var retList = new List<int>();
        
		uUserLoginBonus userLoginBonus = masterDataManager.Instance.Loginbonus;
		if (userLoginBonus == null)
        {
            // データがまだなかったら表示するようなのはないから
		    return retList;
		}
		
		var loginBonus = masterDataManager.Instance.Loginbonus.loginBonus;
		if (loginBonus == null)
        {
            // データがまだなかったら表示するようなのはないから
		    return retList;
		}
		    
        // A campaign's ID is added once if any of its rewards has category 5; the inner loop stops
        // at the first match.
        foreach (var campaign in loginBonus.campaign)
        {
            bool moveQuest = false;
            foreach(var rewardData in campaign.rewardList)
            {
                if (rewardData.assetCategoryId == 5)
                {
                    moveQuest = true;
                    break;
                }
            }
            
            if (moveQuest)
            {
                retList.Add(campaign.loginBonusId);
            }
        }
        
        return retList;
    }

}
