/*
 * Drives a row of slot reels with a three-state machine. StartRoll enters Scrolling, which starts
 * every reel. Each time the serialized nextStop flag is set, the next reel in list order stops.
 * After the last reel stops, the machine goes to Stopping, logs every reel's pictureId and returns
 * to Idle. StopRoll jumps straight to Stopping. SlotPicture maps each picture type to a sprite
 * name through RsEnumAlias.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBattleSlot : MonoBehaviour
{
	[SerializeField]
	private UIScroll scroll;
	[SerializeField]
	private bool nextStop;
	[SerializeField]
	private int nextStopReelId;

	[System.Serializable]
	private class localStateMachine : RsStateMachine<localState> { public localStateMachine() : base(true) { } }
	private enum localState
	{
		Idle,
		Scrolling,
		Stopping,
	}

	[SerializeField]
	private List<UIBattleSlotReel> Reels = new List<UIBattleSlotReel>();

	[SerializeField]
	private localStateMachine sm = new localStateMachine();

	[SerializeField]
	private List<SlotPicture> pictures = new List<SlotPicture>();

	[SerializeField]
	private List<UISprite> sprites = new List<UISprite>();

	private void Awake()
	{
		LogHelper.Log("[AAA:g]tse");
	}

	// Use this for initialization
	private void Start()
	{
		// States are registered here, and entering Idle at once stops every reel.
		sm.Add(localState.Idle, Idle_OnEnter, null, null);
		sm.Add(localState.Scrolling, Scrolling_OnEnter, Scrolling_OnUpdate, Scrolling_OnExit);
		sm.Add(localState.Stopping, Stopping_OnEnter, Stopping_OnUpdate, Stopping_OnExit);
		sm.SetState(localState.Idle);
	}

	// Update is called once per frame
	private void Update()
	{
		sm.Update();
	}

	public void StartRoll()
	{
		sm.Next(localState.Scrolling, 0f);
	}

	public void StopRoll()
	{
		sm.Next(localState.Stopping, 0f);
	}

	private void Idle_OnEnter()
	{
		Reels.ForEach(x =>x.StopRoll());
	}
	private void Idle_OnUpdate()
	{
	}
	private void Idle_OnExit()
	{
	}

	private void Scrolling_OnEnter()
	{
		nextStopReelId = 0;
		Reels.ForEach(x => x.StartRoll());
	}
	private void Scrolling_OnUpdate()
	{
		// The flag is consumed on the frame it is seen, so each set stops exactly one reel.
		if (nextStop)
		{
			nextStop = false;
			Reels[nextStopReelId].StopRoll();
			++nextStopReelId;
			// With three reels, the third stop makes nextStopReelId 3, which moves to Stopping.
			if (Reels.Count <= nextStopReelId)
			{
				sm.Next(localState.Stopping, 0f);
			}
		}
	}
	private void Scrolling_OnExit()
	{
		// Leaving Scrolling stops all reels, so StopRoll also halts any reels still running.
		Reels.ForEach(x => x.StopRoll());
	}

	private void Stopping_OnEnter()
	{
		Reels.ForEach(x => LogHelper.Log(x.pictureId));
		sm.Next(localState.Idle, 0f);
	}
	private void Stopping_OnUpdate()
	{
	}
	private void Stopping_OnExit()
	{
	}
}

public class Reel
{
	private List<SlotPicture> pictures = new List<SlotPicture>();
}

[System.Serializable]
public class SlotPicture
{
	public enum Type
	{
		[RsEnumAlias("QuestUI01_Slot_heart")]
		Heart,
		[RsEnumAlias("QuestUI01_Slot_exp")]
		EXP,
		[RsEnumAlias("QuestUI01_Slot_SP")]
		SP,
		[RsEnumAlias("QuestUI01_Slot_chest_1")]
		Chest,
		[RsEnumAlias("QuestUI01_Slot_hazure")]
		Miss,
		[RsEnumAlias("QuestUI01_Slot_random")]
		Random,
	}
	public int id;
	public Type type;
	public UISprite sprite;
	
	public SlotPicture(int _id, Type _type, UISprite _sprite)
	{
		id = _id;
		type = _type;
		sprite = _sprite;

		// The constructor writes the alias straight into the sprite, so _sprite must be non-null.
		sprite.spriteName = type.GetAlias();
	}
}
