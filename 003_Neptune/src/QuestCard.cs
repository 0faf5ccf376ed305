/*
 * A card turn object. It hides its pop and rotate visuals one frame after Start and shows the pop
 * again on SetIdle. SetOpen reports the opening to the tutorial or regular battle manager after
 * 0.3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class QuestCard : QuestTurnObject {

	[SerializeField]
	private GameObject		cardPop;
	[SerializeField]
	private EffectCardRotate cardRotate;

	public uQuestMissionEventAction	EventAction;

	public List<uQuestActionData>	QuestAction;

	public uQuestRewardData		DropItem;

	public List<uQuestRewardData> DummyItem;

    void Start ()
	{
		RsUtil.StartCoroutineSafe(this, "co_WaitStart");
	}

	private IEnumerator co_WaitStart()
	{
		yield return null;
        cardPop.SetActive (false);
		cardRotate.gameObject.SetActive (false);
    }

	public void Reset ()
	{
        SetIdle ();
    }

	public override void SetIdle()
	{
		cardPop.SetActive (true);
		cardRotate.gameObject.SetActive (false);

		base.SetIdle ();
    }

	public void SetOpen()
	{
		// SetOpen, co_SetOpen and the non-tutorial callback each add an AddLogForIlligalTurn
		// entry.
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn ("SetOpen");
		RsUtil.StartCoroutineSafe(this, co_SetOpen());
    }

	private IEnumerator co_SetOpen()
	{
		yield return new WaitForSeconds (0.3f);
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn ("co_SetOpen");
		cb_EndCardAnimation ();
	}

	private void cb_EndCardAnimation()
	{
		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.CardOpen( this );
		}else{
			RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn ("cb_EndCardAnimation");
			RsSingleton<BattleManager>.Instance.CardOpen( this );
		}
	}
}
