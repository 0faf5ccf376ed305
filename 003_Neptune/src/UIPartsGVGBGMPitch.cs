/*
 * Raises BGM pitch as the guild battle end nears. It checks about once per second of real time,
 * chooses a pitch from the remaining seconds and applies it only on change, with a 2.5 second
 * transition. The pitch returns to 1.0 at once on destroy.
 */
using UnityEngine;

public class UIPartsGVGBGMPitch : MonoBehaviour
{
	private float LastCheck = 0.0f;
	[SerializeField]
	private float CurrentPitch = 1.0f;

	private void Start()
	{
		// Starting LastCheck 3 seconds ahead puts the first check about 4 seconds after Start.
		LastCheck = Time.realtimeSinceStartup + 3.0f;
	}

	private void Update()
	{
		if(Time.realtimeSinceStartup - LastCheck < 1.0f)
		{
			return;
		}
		LastCheck = Time.realtimeSinceStartup;

		if(masterDataManager.Instance.UserGuildbattleEntryInfo == null)
		{
			return;
		}
		if(masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData == null)
		{
			return;
		}

		int RemainTimeSec = masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.ReminederTimeEnd;

		float NewPitch = 1.0f;

		// 250 seconds left gives 1.10, 120 gives 1.07, and 300 or more gives 1.0.
		if(RemainTimeSec < 180)
		{
			NewPitch = 1.07f;
		}
		else if(RemainTimeSec < 300)
		{
			NewPitch = 1.10f;
		}

		// Exact float comparison works here because both values always come from the same
		// literals.
		if(CurrentPitch == NewPitch)
		{
			return;
		}

		CurrentPitch = NewPitch;
		SoundManager.SetBgmPich(NewPitch, 2.5f);
	}

	private void OnDestroy()
	{
		SoundManager.SetBgmPich(1.0f, 0.0f);
	}
}
