/*
 * Forwards player and enemy shadow toggles to Take_Battle by message, passing isShadow, which
 * defaults to true.
 */
using UnityEngine;

public class TimelinePlayBattleShadow : MonoBehaviour
{
	private GameObject Take_Battle;

	void Start()
	{
		Take_Battle = GameObject.Find("Take_Battle");
	}

	public void PlayBattleShadow_PLAYER(bool isShadow = true)
	{
		// Searched for again here when Start found nothing, so the target can appear later.
		if(Take_Battle == null) {
			Take_Battle = GameObject.Find("Take_Battle");
		}
		
		if(Take_Battle != null) {
			Take_Battle.SendMessage("PlayBattleShadow_PLAYER", isShadow);
		}
	}
	
	public void PlayBattleShadow_ENEMY(bool isShadow = true)
	{
		if(Take_Battle == null) {
			Take_Battle = GameObject.Find("Take_Battle");
		}
		
		if(Take_Battle != null) {
			Take_Battle.SendMessage("PlayBattleShadow_ENEMY", isShadow);
		}
	}
}
