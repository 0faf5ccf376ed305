/*
 * Queues GvG attack results and shows them as cut-in banners. Overdrive and strong results play
 * one at a time through a separate animation. While one plays, the others wait in _queue, and
 * FlashQueue, run when each animation ends, feeds the next back through AddItem. Plain results go
 * to _playQueue. Update takes one of them every 0.6 seconds into PlayItem, which picks a prefab
 * and parent, pushes older banners down and closes the oldest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGCutinContainer : MonoBehaviour
{
	private float BlockTime;

	[SerializeField]
	private UIPanel StrongCutinPanel;

	private UIAnimationGVGOverDrive OverDriveAnim;

	[SerializeField]
	private GameObject AttackCutinPos;

	[SerializeField]
	private GameObject SupportCutinPos;

	/// <summary>
	/// Holds overdrive and strong results waiting for the animation slot; a non-null
	/// CurrentAnimCoroutine marks that slot as busy.
	/// </summary>
	private Queue<APISocketCallbackGvGAttack> _queue = new Queue<APISocketCallbackGvGAttack>();

	private Queue<APISocketCallbackGvGAttack> _playQueue = new Queue<APISocketCallbackGvGAttack>();

	private Coroutine CurrentAnimCoroutine;

	private float interval;

	private IEnumerator OverDriveAnimCoroutine(APISocketCallbackGvGAttack attackResult)
	{
		if (OverDriveAnim == null)
		{
			OverDriveAnim = RsGUIManager.CreateUI<UIAnimationGVGOverDrive>("Animation/UIAnimationGVGOverDrive", ((Component)StrongCutinPanel).gameObject, false);
		}
		yield return OverDriveAnim.ShowCutin(attackResult);
		// The slot is cleared before FlashQueue so that the dequeued result passes the null check
		// in AddItem and starts at once.
		CurrentAnimCoroutine = null;
		FlashQueue();
	}

	public void AddItem(APISocketCallbackGvGAttack attackResult, bool isQueue = false)
	{
		if (attackResult.RiseOverDrive || attackResult.IsStrongAttack)
		{
			// With isQueue true, a strong result is always queued even when nothing is playing,
			// while a plain result is dropped entirely.
			if (!isQueue && CurrentAnimCoroutine == null)
			{
				CurrentAnimCoroutine = RsUtil.StartCoroutineSafe(this, OverDriveAnimCoroutine(attackResult));
			}
			else
			{
				_queue.Enqueue(attackResult);
			}
		}
		else if (!isQueue && _playQueue.Count < 10)
		{
			// Once ten plain results are waiting, further ones are dropped rather than queued.
			_playQueue.Enqueue(attackResult);
		}
	}

	public void PlayItem(APISocketCallbackGvGAttack attackResult)
	{
		APISocketCallbackGvGBattleAttackResult battleResult = attackResult.result.battleResult[0];
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(attackResult.abilityId);
		if (gvgStatus == null)
		{
			return;
		}
		GameObject parent = null;
		UIPartsGVGCutinItem cutinItem = null;
		// Maximum cut-ins go on the strong panel. A revenge by this user, or a support ability
		// aimed at this user, goes to the support column. Everything else goes to the attack
		// column.
		if (attackResult.IsMaximumCutin)
		{
			parent = ((Component)StrongCutinPanel).gameObject;
			cutinItem = RsGUIManager.CreateUI<UIPartsGVGCutinItem>("UIPartsGVGCutinItemMax", parent, true);
		}
		else if ((battleResult.userId == gvgStatus.MyUserId && attackResult.IsRevenge) || (battleResult.vsUserId == gvgStatus.MyUserId && abilityData.IsSupportAbility))
		{
			parent = SupportCutinPos;
			cutinItem = RsGUIManager.CreateUI<UIPartsGVGCutinItem>("UIPartsGVGCutinItemSupport", parent, true);
		}
		else
		{
			parent = AttackCutinPos;
			cutinItem = RsGUIManager.CreateUI<UIPartsGVGCutinItem>("UIPartsGVGCutinItem", parent, true);
		}
		if (!cutinItem)
		{
			return;
		}
		if (!cutinItem.SetData(attackResult))
		{
			UnityEngine.Object.Destroy(((Component)cutinItem).gameObject);
			return;
		}
		float scale = 1.1f;
		float shiftNew = 0f;
		float shiftTween = 0f;
		// The spacing is set by the new item and the one before it, the second-to-last child. For
		// example, heights 40 and 40 give shiftNew = 20 + 22 + 2 = 44 and shiftTween = 20 + 20 + 2
		// = 42.
		if (parent.transform.childCount > 1)
		{
			UIPartsGVGCutinItem previousItem = ((Component)parent.transform.GetChild(parent.transform.childCount - 2)).GetComponent<UIPartsGVGCutinItem>();
			if (previousItem != null)
			{
				shiftNew = (float)previousItem.Height / 2f + (float)cutinItem.Height * scale / 2f + 2f;
				shiftTween = (float)previousItem.Height / 2f + (float)cutinItem.Height / 2f + 2f;
			}
		}
		int index = 0;
		// The newest child is visited last; it starts at the origin with zero height and grows to
		// 1.1 scale after 0.1 seconds. Older children extend a running position tween by
		// shiftTween, or get a fresh move by shiftNew plus a scale back to 1.
		foreach (Transform item in parent.transform)
		{
			if (index == parent.transform.childCount - 1)
			{
				((Component)cutinItem).transform.localPosition = Vector3.zero;
				((Component)cutinItem).transform.localScale = new Vector3(scale, 0f, 1f);
				TweenScale tweenScale = TweenScale.Begin(((Component)cutinItem).gameObject, 0.2f, new Vector3(scale, scale, 1f));
				tweenScale.delay = 0.1f;
			}
			else
			{
				TweenPosition tweenPosition = ((Component)item).GetComponent<TweenPosition>();
				if ((UnityEngine.Object)tweenPosition != (UnityEngine.Object)null)
				{
					tweenPosition.to = new Vector3(tweenPosition.to.x, tweenPosition.to.y - shiftTween);
					tweenPosition.Play();
				}
				else
				{
					TweenScale.Begin(((Component)item).gameObject, 0.15f, Vector3.one);
					TweenPosition.Begin(((Component)item).gameObject, 0.15f, new Vector3(item.localPosition.x, item.localPosition.y - shiftNew));
				}
				index++;
			}
			// A child is closed when its count, taken after the increment, is below childCount
			// minus 3. For example, with six children the first two play their destroy animation.
			if (index < parent.transform.childCount - 3)
			{
				UIPartsGVGCutinItem childItem = ((Component)item).GetComponent<UIPartsGVGCutinItem>();
				if (childItem != null)
				{
					childItem.NotifyDestroy();
				}
			}
		}
	}

	private void Update()
	{
		// The interval keeps growing while the queue is empty, so the first result after a quiet
		// spell plays on the next frame.
		interval += Time.deltaTime;
		if (interval > 0.6f && _playQueue.Count > 0)
		{
			PlayItem(_playQueue.Dequeue());
			interval = 0f;
		}
	}

	public void FlashQueue()
	{
		if (_queue.Count > 0)
		{
			AddItem(_queue.Dequeue());
		}
	}

	/// <summary>
	/// Only waiting results are searched, not the one currently animating.
	/// </summary>
	public bool ContainsOverDriveQueue()
	{
		if (_queue.Count > 0)
		{
			Queue<APISocketCallbackGvGAttack>.Enumerator enumerator = _queue.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.RiseOverDrive)
				{
					return true;
				}
			}
		}
		return false;
	}
}
