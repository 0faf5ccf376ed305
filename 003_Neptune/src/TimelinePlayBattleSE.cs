/*
 * Sends playSEForSendMessage to Take_Battle with who and kind joined by an underscore; for
 * example, P and hit give P_hit.
 */
using UnityEngine;

public class TimelinePlayBattleSE : MonoBehaviour
{
	private GameObject Take_Battle;

	void Start()
	{
		Take_Battle = GameObject.Find("Take_Battle");
	}

	public void PlayBattleSE(string who, string kind)
	{
		if(Take_Battle != null) {
			string send = who + "_" + kind;
			Take_Battle.SendMessage("playSEForSendMessage", send);
		}
	}
}
