/*
 * Fills the GvG start screen from UIScreenGuildBattle.GvgStatus. Front-row members of each side
 * take table slots in dictionary order. Unused slots up to 15 are hidden, and the remaining
 * members are shown only as a back-row count. Team names, rank order and league text are set
 * directly, and avatars arrive later through async loads. Every slot is left transparent, and
 * StartAnim then fades and slides them in with staggered delays before calling
 * OnAnimFinishCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIScene_GvGStartGuildMembers : AnimatorBase
{
	[SerializeField]
	private UITable TableL;

	[SerializeField]
	private UITable TableR;

	[SerializeField]
	private UILabel Label_MyBackNum;

	[SerializeField]
	private UILabel Label_VsBackNum;

	[SerializeField]
	private UILabel Label_MyTeamName;

	[SerializeField]
	private UILabel Label_VsTeamName;

	[SerializeField]
	private UILabel Label_MyTeamRankOrder;

	[SerializeField]
	private UILabel Label_VsTeamRankOrder;

	[SerializeField]
	private UITexture Texture_MyTeamAvatar;

	[SerializeField]
	private UITexture Texture_VsTeamAvatar;

	[SerializeField]
	private TextMeshPro Tmp_GuildLeagueName;

	[SerializeField]
	private UILabel Label_BattleMode;

	public Action<int> OnAnimFinishCallback;

	private void Start()
	{
		Initialize();
	}

	public void Initialize()
	{
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		// Without a status nothing is filled and the editor-set labels stay as they are.
		if (gvgStatus == null)
		{
			return;
		}
		List<Transform> myChildList = TableL.GetChildList();
		Dictionary<int, GVGStatus.User>.ValueCollection myMembers = gvgStatus.MyMembers.Values;
		int mySlot = 0;
		// Each table needs at least 15 children, one per possible front member, since slots are
		// indexed directly.
		foreach (GVGStatus.User member in myMembers)
		{
			if (member.IsFront)
			{
				myChildList[mySlot].GetComponentInChildren<UILabel>().text = member.nickname;
				mySlot++;
			}
		}
		// Members not in front count as back row: 20 members with 12 in front give 8, and slots
		// 12–14 are hidden.
		int myBackCount = myMembers.Count - mySlot;
		for (; mySlot < 15; mySlot++)
		{
			myChildList[mySlot].gameObject.SetActive(false);
		}
		if (myBackCount == 0)
		{
			// With no back-row members the count label's parent is hidden.
			Label_MyBackNum.parent.gameObject.SetActive(false);
		}
		else
		{
			Label_MyBackNum.text = myBackCount.ToString();
		}
		List<Transform> vsChildList = TableR.GetChildList();
		Dictionary<int, GVGStatus.User>.ValueCollection vsMembers = gvgStatus.VsMembers.Values;
		int vsSlot = 0;
		foreach (GVGStatus.User member in vsMembers)
		{
			if (member.IsFront)
			{
				vsChildList[vsSlot].GetComponentInChildren<UILabel>().text = member.nickname;
				vsSlot++;
			}
		}
		int vsBackCount = vsMembers.Count - vsSlot;
		for (; vsSlot < 15; vsSlot++)
		{
			vsChildList[vsSlot].gameObject.SetActive(false);
		}
		if (vsBackCount == 0)
		{
			Label_VsBackNum.parent.gameObject.SetActive(false);
		}
		else
		{
			Label_VsBackNum.text = vsBackCount.ToString();
		}
		Label_MyTeamName.text = gvgStatus.MyTeam.teamName;
		Label_VsTeamName.text = gvgStatus.VsTeam.teamName;
		Label_MyTeamRankOrder.text = gvgStatus.MyTeam.teamRankOrder.ToString();
		Label_VsTeamRankOrder.text = gvgStatus.VsTeam.teamRankOrder.ToString();
		// The texture is assigned whenever the load completes, after Initialize has returned.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(gvgStatus.MyTeam.teamAvatar, delegate(Texture2D x)
		{
			Texture_MyTeamAvatar.mainTexture = x;
		});
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(gvgStatus.VsTeam.teamAvatar, delegate(Texture2D x)
		{
			Texture_VsTeamAvatar.mainTexture = x;
		});
		Tmp_GuildLeagueName.text = gvgStatus.GvgLeagueName;
		Label_BattleMode.text = gvgStatus.GuildBattleRule;
		// Repositioning after hiding slots closes the gaps between the visible ones.
		TableL.Reposition();
		TableR.Reposition();
		int leftCount = 0;
		foreach (Transform slot in TableL.GetChildList())
		{
			// Slots start transparent so UIAnim can fade them in.
			slot.GetComponent<UISprite>().alpha = 0f;
			leftCount++;
		}
		int rightCount = 0;
		foreach (Transform slot in TableR.GetChildList())
		{
			slot.GetComponent<UISprite>().alpha = 0f;
			rightCount++;
		}
	}

	public void StartAnim()
	{
		RsUtil.StartCoroutineSafe(this, UIAnim());
	}

	private IEnumerator UIAnim()
	{
		int idx = 0;
		foreach (Transform t in TableL.GetChildList())
		{
			// Log base 20 staggers the slots so the gaps shrink: slot 0 starts at once, slot 1
			// after about 0.58 s, and slot 19 after 2.5 s.
			float _delay = 2.5f * Mathf.Log(idx + 1, 20f);
			t.GetComponent<UISprite>().alpha = 0f;
			AMTween.PropertyTo(t.GetComponent<UISprite>(), AMTween.Hash("delay", _delay, "time", 0.28f, "propertyinfo", typeof(UISprite).GetProperty("color"), "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "easetype", "easeOutSine"));
			// Left slots slide in from 50 units to their left; right slots from 50 units to their
			// right.
			iTween.MoveFrom(t.gameObject, iTween.Hash("x", t.localPosition.x - 50f, "islocal", true, "time", 0.28f, "delay", _delay, "easetype", iTween.EaseType.easeInOutExpo));
			idx++;
		}
		idx = 0;
		foreach (Transform t in TableR.GetChildList())
		{
			float _delay = 2.5f * Mathf.Log(idx + 1, 20f);
			t.GetComponent<UISprite>().alpha = 0f;
			AMTween.PropertyTo(t.GetComponent<UISprite>(), AMTween.Hash("delay", _delay, "time", 0.28f, "propertyinfo", typeof(UISprite).GetProperty("color"), "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "easetype", "easeOutSine"));
			iTween.MoveFrom(t.gameObject, iTween.Hash("x", t.localPosition.x + 50f, "islocal", true, "time", 0.28f, "delay", _delay, "easetype", iTween.EaseType.easeInOutExpo));
			idx++;
		}
		// The callback fires 2 seconds after the tweens are queued and receives 0, while later
		// slots may still be animating.
		yield return new WaitForSeconds(2f);
		if (OnAnimFinishCallback != null)
		{
			OnAnimFinishCallback(0);
		}
	}
}
