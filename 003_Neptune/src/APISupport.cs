/*
 * Static helpers for four jobs: logging a stored response, timing against one shared start point,
 * scaling a value by level, and finding the current quest in a world list. The timing methods
 * share the static startTime, so any call to InitStartTime or PrintNeedTime moves the reference
 * point for every caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class APISupport
{
	static float startTime;

	public APISupport()
	{
	}

	////////////////////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////////////////////
	// API 
	////////////////////////////////////////////////////////////////////////////////////////////////
	public static void DumpResponse<T>() where T : APIResponseBase, new()
	{
		T response = APIAgent.Instance.GetResponse<T>();
		// When APIAgent holds no response of type T, logs an error and returns before DumpLog.
		if ( response == null ) { LogHelper.LogError(typeof(T) + " is null!!"); return; }
		response.DumpLog();
	}


	////////////////////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////////////////////
	// 開発用
	////////////////////////////////////////////////////////////////////////////////////////////////
	public static void InitStartTime()
	{
		startTime = Time.realtimeSinceStartup;
	}

	public static float GetNeedTime()
	{
		return Time.realtimeSinceStartup - startTime;
	}
	public static void PrintNeedTime(string title)
	{
		// Logs the time since the last start, then restarts the clock, so consecutive calls time
		// consecutive sections.
		LogHelper.Log("## needTime[" + title + "] = " + GetNeedTime());
		InitStartTime();
	}

	// -------------------------------------------------------------------
	public static int Calc(int level, int levelMax, int min, int max)
	{
		// Scales linearly from min at level 1 to max at levelMax, using integer division. Level 3
		// of 5 with min 10 and max 50 gives 10 + 40 * 2 / 4 = 30, and any level at or above
		// levelMax gives max. A levelMax of 1 with a lower level divides by zero.
		if ( level >= levelMax ) { return max; }

		return min + (max -min) * (level -1) / (levelMax -1);
	}

	// -------------------------------------------------------------------
	/// <summary>
	/// 現在のクエストを取得する
	/// </summary>
	/// <returns>
	/// The quest.    
	/// 1．所持者のいないクエスト
	/// 2．所持者のいるクエスト、所持者は自分ではない
	/// 3．所持者のいるクエスト、所持者は自分。だが、いまはこのエリアから離れている
	/// （4．所持者の居るクエスト、所持者が自分。自分が今居るエリア）
	/// 1、2、3はAPIにてComplateにしている。
	///  つまり、Complate!=trueのクエストは現在やっているクエストか、またはまだやっていないクエストか
	/// </returns>
	public static uQuestListData CurrentQuest(List<uWorldListData> worldList, out uWorldListData currentWorld, out uAreaListData currentArea, 
	                                          out int currentWorldFloor, out int currentAreaFloor, out int currentQuestFloor)
	{
		// Counters are never reset per world or area, so the area and quest floors are running
		// totals over the whole list. The first quest that is neither achieved nor locked is
		// returned. For example, a first area with two achieved quests followed by an open quest
		// in the second area gives area floor 2 and quest floor 3. If no quest qualifies, the last
		// quest of the last area visited is returned, or null if that area has none.
		currentWorld = null;
		currentArea = null;
		currentWorldFloor = 0;
		currentAreaFloor = 0;
		currentQuestFloor = 0;

		foreach (uWorldListData world in worldList)
		{
			currentWorld = world;
			currentWorldFloor ++;
			foreach (uAreaListData area in world.areaList)
			{
				currentArea = area;
				currentAreaFloor ++;
				foreach (uQuestListData quest in area.questList)
				{
					currentQuestFloor ++;
					if( !quest.achievementFlg && !quest.lockingFlg ) { return quest; }
				}
			}
		}
		// 残念ながら、すべてクリアしている
		if ( currentArea != null && currentArea.questList != null && 0 < currentArea.questList.Count ) {
			// 最後のエリア、の、最後のクエスト。
			return currentArea.questList[currentArea.questList.Count -1];
		}

		return null;
	}
}
