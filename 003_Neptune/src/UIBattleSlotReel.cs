/*
 * Scrolls one reel of sprites downward through a UIScroll and stops it on a picture boundary.
 * Awake stacks the child UISprites pictureStep apart, starting at 2 × pictureStep; with 200 that
 * gives 400, 200, 0, -200. Scrolling enables the scroller at the fast negative speed. Stopping
 * picks the boundary at or below the current y, slows down and snaps to that boundary once it is
 * passed, then returns to Idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBattleSlotReel : MonoBehaviour
{
	[SerializeField]
	public int pictureId;

	[SerializeField]
	private UIScroll scroll;
	[SerializeField]
	private int stopY;
	[SerializeField]
	private int pictureStep = 200;
	[SerializeField]
	private int scrollSpeed_Fast = -1500;
	[SerializeField]
	private int scrollSpeed_Slow = -500;

	[System.Serializable]
	private class localStateMachine : RsStateMachine<localState> { public localStateMachine() : base(true) { } }
	private enum localState
	{
		Idle,
		Scrolling,
		Stopping,
	}

	[SerializeField]
	private localStateMachine sm = new localStateMachine();

	[SerializeField]
	private List<SlotPicture> pictures = new List<SlotPicture>();

	[SerializeField]
	private List<UISprite> sprites = new List<UISprite>();

	private void Awake()
	{
		int value = pictureStep * 2;
		sprites.Clear();
		foreach (Transform child in transform)
		{
			LogHelper.Log(child.name);
			var sprite = child.GetComponent<UISprite>();
			if (sprite)
			{
				sprites.Add(sprite);
				sprite.transform.transform.localPosition = new Vector3(0f, value);
				value -= pictureStep;
			}
		}
	}

	// Use this for initialization
	private void Start()
	{
		sm.Add(localState.Idle, Idle_OnEnter, null, null);
		sm.Add(localState.Scrolling, Scrolling_OnEnter, Scrolling_OnUpdate, Scrolling_OnExit);
		sm.Add(localState.Stopping, Stopping_OnEnter, Stopping_OnUpdate, Stopping_OnExit);
		sm.SetState(localState.Idle);
	}

	// Update is called once per frame
	private void Update()
	{
		sm.Update();

		// Rounds up, so y = -350 gives -1.75 and pictureId -1.
		pictureId = Mathf.CeilToInt(transform.localPosition.y / pictureStep);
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
		scroll.enabled = false;
	}
	private void Idle_OnUpdate()
	{
	}
	private void Idle_OnExit()
	{
	}

	private void Scrolling_OnEnter()
	{
		scroll.enabled = true;
		scroll.speed.y = scrollSpeed_Fast;
	}
	private void Scrolling_OnUpdate()
	{
	}
	private void Scrolling_OnExit()
	{
	}

	private void Stopping_OnEnter()
	{
		// Rounds down to a multiple of pictureStep, so y = -350 gives stopY -400.
		stopY = Mathf.FloorToInt(transform.localPosition.y / pictureStep) * pictureStep;
		scroll.speed.y = scrollSpeed_Slow;
	}
	private void Stopping_OnUpdate()
	{
		// A reel that wraps (UIScroll's overlap) jumps back up past the lowest stop; that counts as
		// reaching it.
		if (transform.localPosition.y <= stopY || stopY + pictureStep < transform.localPosition.y)
		{
			scroll.enabled = false;
			// Snapping removes the overshoot of the last frame's movement.
			RsUtil.SetLocalY(transform, stopY);
			sm.Next(localState.Idle, 0f);
		}
	}
	private void Stopping_OnExit()
	{
	}
}
