using System;
using System.Collections.Generic;
using UnityEngine;

public partial class masterDataManager : MonoBehaviour
{
	public enum ShaderType
	{
		GrayScale,
		TransparentColored,
		SpineEtcAlphaCip,
		Default,
	}

	public enum eBIT_FLAG
	{
		FALSE	= 0,
		TRUE	= 1,
	}

	/// <summary>
	/// アヴァロン戦の生産ポイントのアイテム
	/// </summary>
	public enum eItem
	{
		PRODUCE_POINT,
		PRODUCE_POINT_UP,
	}

	/// <summary>
	/// ジョブ解放タスクのジョブ
	/// </summary>
	public enum eJobTaskId
	{
		Magic,
	}

	public class MonitorDataList
	{
		public List<MonitorData> datas = new List<MonitorData>();
	}

	/// <summary>
	/// The monitors recorded on this device, such as the banners already tapped.
	/// </summary>
	public MonitorDataList LocalMonitorList = new MonitorDataList();

	public int CurrentSceneId;

	/// <summary>
	/// The work objects live on the manager's object; each is added the first time it is asked for.
	/// </summary>
	private static T Work<T>(ref T work) where T : Component
	{
		if (work == null)
		{
			work = Instance.GetComponent<T>();
			if (work == null)
			{
				work = Instance.gameObject.AddComponent<T>();
			}
		}
		return work;
	}

	public static SmithWork smithWork { get { return Work(ref Instance._smithWork); } }
	public static GuildWork guildWork { get { return Work(ref Instance._guildWork); } }
	public static ProfileWork profileWork { get { return Work(ref Instance._profileWork); } }
	public static StatusWork statusWork { get { return Work(ref Instance._statusWork); } }
	public static ShopWork shopWork { get { return Work(ref Instance._shopWork); } }
	public static QuestWork questWork { get { return Work(ref Instance._questWork); } }
	public static EventWork eventWork { get { return Work(ref Instance._eventWork); } }

	/// <summary>
	/// The user's cards of each kind as the card list last sorted them.
	/// </summary>
	public static List<uUserCard> userAttackCardListSort
	{
		get { return Instance._userAttackCardListSort; }
		set { Instance._userAttackCardListSort = value; }
	}

	public static List<uUserCard> userDefenseCardListSort
	{
		get { return Instance._userDefenseCardListSort; }
		set { Instance._userDefenseCardListSort = value; }
	}

	public static List<uOrbCardData> userOrbCardListSort
	{
		get { return Instance._userOrbCardListSort; }
		set { Instance._userOrbCardListSort = value; }
	}

	/// <summary>
	/// The deck SetAutoDeck built last.
	/// </summary>
	public static List<uUserCard> userCardListAuto
	{
		get { return Instance._userCardListAuto; }
	}

	public static void SetAutoDeck(eAutoPriorityType autoPriorityType, uUserCardDeck.DECK_KIND kind, int jobId, int avatarId)
	{
		Instance._userCardListAuto = DeckLogic.CreateAutoDeck(autoPriorityType, kind, jobId, avatarId);
	}

	/// <summary>
	/// The abilities set for the regular and the colosseum decks.
	/// </summary>
	public static CollectionUserAbility CurrentUserAbility = new CollectionUserAbility();
	public static CollectionUserAbility CurrentColosseumUserAbility = new CollectionUserAbility() { DeckCategory = uAbilityDeck.eDeckCategory.Colosseum };

	public CollectionUserAbility getCurrentUserAbility(uAbilityDeck.eDeckCategory category)
	{
		return category == uAbilityDeck.eDeckCategory.Colosseum ? CurrentColosseumUserAbility : CurrentUserAbility;
	}

	/// <summary>
	/// Logs the time since start-up with the message.
	/// </summary>
	public void DumpTimer(string message)
	{
		LogHelper.Log("[" + Time.realtimeSinceStartup.ToString("F3") + "] " + message);
	}

	/// <summary>
	/// The user's jobs.
	/// </summary>
	public List<uJobListData> GetUserJobListAvatarType(bool isAvatar)
	{
		return UserJobList.userJobList;
	}

	/// <summary>
	/// The user's job states in the order the job sort asks for; TypeInit keeps the server's order.
	/// </summary>
	public List<uJobStatusListData> GetSqueezeUserJobList(JobSortType sortType)
	{
		var jobs = new List<uJobStatusListData>(UserJobStatusList.jobList);
		switch (sortType)
		{
			case JobSortType.TypeJobIdAsc:	jobs.Sort((a, b) => a.jobId.CompareTo(b.jobId)); break;
			case JobSortType.TypeJobIdDesc:	jobs.Sort((a, b) => b.jobId.CompareTo(a.jobId)); break;
			case JobSortType.TypeJLvAsc:	jobs.Sort((a, b) => a.level.CompareTo(b.level)); break;
			case JobSortType.TypeJLvDesc:	jobs.Sort((a, b) => b.level.CompareTo(a.level)); break;
		}
		return jobs;
	}

	/// <summary>
	/// The guild battle time slot of the master data with the id, or null.
	/// </summary>
	public static GuildbattleTimeData GetBattleStartTimeIndexByMasterData(int guildbattleTimeId)
	{
		return Instance.GetGuildbattleTimeList(true).Find(x => x.GuildbattleTimeId == guildbattleTimeId);
	}

	/// <summary>
	/// "HH:mm〜" for the slot, or an empty string for none.
	/// </summary>
	public static string GetBattleStartTimeString(int guildbattleTimeId)
	{
		string timeText;
		return GuildConst.GetBattleStartTime().TryGetValue(guildbattleTimeId, out timeText) ? timeText : string.Empty;
	}

	/// <summary>
	/// "HH:mm〜HH:mm" for the slot, or an empty string for none.
	/// </summary>
	public static string GetBattleStartTimeIntervalString(int guildbattleTimeId)
	{
		string timeText;
		return GuildConst.GetBattleStartEndTime().TryGetValue(guildbattleTimeId, out timeText) ? timeText : string.Empty;
	}
}
