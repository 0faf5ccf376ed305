/*
 * Drives show and hide animations for groups of UI widgets on a canvas, where each group (a Cntx)
 * shares one transition type plus speed, wait and delay settings. Groups are registered with
 * AddCntx and filled with AddTarget or AddTargetList; each group keeps recorded local positions
 * aligned by index with its targets, which ClearTargetList writes back. CanvasIn records any
 * missing positions and moves, scales or fades targets to their entry start state, the FadeIn
 * coroutine animates the groups one after another, and FadeOut runs the matching exit motions.
 * GetSpeedTime, GetWaitTime and GetDelayTime turn the enum settings into seconds for both
 * coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICanvasWidgetBase : UICanvasBase {

	/// <summary>
	/// Used as the hidden alpha, as the flattened Y scale for OPEN_Y and as the fallback duration
	/// in GetSpeedTime.
	/// </summary>
	private const float NEARLY_ZERO = 0.01f;

	[SerializeField]
	private bool NonInputBlocking = false;

	/// <summary>
	/// Calls GetComponent on every access and adds a CanvasGroup only when that lookup yields
	/// nothing.
	/// </summary>
	private CanvasGroup _canvasGroupComponent { get { return GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>(); } }
	private Animator canvasAnimator { get { return GetComponent<Animator>() ?? gameObject.AddComponent<Animator>(); } }
	/// <summary>
	/// Animator bool parameter that FadeIn sets true and FadeOut sets false, once per group.
	/// </summary>
	private const string _canvasAnimationStateKey = "IsIn";

	/// <summary>
	/// Selects both the start state CanvasIn applies and the motions FadeIn and FadeOut build;
	/// FADE_ONLY_OUT gets no start state in CanvasIn and a zero-duration fade in FadeIn.
	/// </summary>
	public enum FADE_TYPE
	{
		FADE,
		SLIDE_X,
		SLIDE_Y,
		SLIDE_X_SOFT,
		SLIDE_Y_SOFT,
		OPEN_Y,
		LANDING,
		FOOTER,
		HEADER,
		FADE_ONLY_OUT,
		SLIDE_X_SOFT_LONG,
		FADE_REVERSE,
		FADE_STAIRS,
	};

	[Serializable]
	protected struct Cntx {
		public List<UIWidget> targetList;
		public FADE_TYPE fadeType;
		public UIMotionSupport.SPEED_TYPE speedType;
		public UIMotionSupport.WAIT_TYPE waitType;
		public UIMotionSupport.DELAY_TYPE delayType;
		public bool isReverseDirection;

		public bool isChangeFadeOut;
		public FADE_TYPE fadeOutType;
		public UIMotionSupport.SPEED_TYPE speedOutType;
		public UIMotionSupport.WAIT_TYPE waitOutType;
		public UIMotionSupport.DELAY_TYPE delayOutType;

		/// <summary>
		/// Local x and y of each target taken before any entry motion moves it, matched to
		/// targetList by index.
		/// </summary>
		public List<Vector2> beforePosList;
		/// <summary>
		/// Parameterless callbacks; FadeIn invokes each once per entry of targetList, null entries
		/// included, and FadeOut never calls them.
		/// </summary>
		public Action fadeInStart;
		public Action fadeInEnd;
	};

	[SerializeField]
	private List<Cntx> canvasWidgetList;

	/// <summary>
	/// Has an empty body, so the DebugLog calls in this class do nothing.
	/// </summary>
	private void DebugLog(string str) {
	}

	/// <summary>
	/// Appends a new group, so its index is the list count before the call. targetList is stored by
	/// reference, so later AddTarget calls also grow the caller's list. With initPos the current
	/// positions of all targets are recorded now; otherwise beforePosList stays empty and CanvasIn
	/// fills it the first time it runs.
	/// </summary>
	public void AddCntx(List<UIWidget> targetList, FADE_TYPE fadeType, UIMotionSupport.SPEED_TYPE speedType, UIMotionSupport.WAIT_TYPE waitType, UIMotionSupport.DELAY_TYPE delayType, bool initPos = false, bool isReverseDirection = false, Action fadeInStart = null, Action fadeInEnd = null) {
		var cntx = new Cntx ();
		cntx.targetList = targetList;
		cntx.fadeType = fadeType;
		cntx.speedType = speedType;
		cntx.waitType = waitType;
		cntx.delayType = delayType;
		cntx.beforePosList = new List<Vector2> ();
		cntx.isReverseDirection = isReverseDirection;
		if (initPos) {
			foreach (var target in cntx.targetList) {
				cntx.beforePosList.Add(new Vector2(target.transform.localPosition.x, target.transform.localPosition.y));
			}
		}
		cntx.fadeInStart = fadeInStart;
		cntx.fadeInEnd = fadeInEnd;
		if (canvasWidgetList == null) {
			canvasWidgetList = new List<Cntx> ();
		}
		canvasWidgetList.Add (cntx);
	}

	/// <summary>
	/// The index must be valid, because there is no range check here. Each call records positions
	/// only for targets that have none yet, so beforePosList stays in line with targetList.
	/// </summary>
	public void AddTarget(int index, UIWidget target, Action fadeInStart = null, Action fadeInEnd = null) {
		canvasWidgetList [index].targetList.Add (target);
		// Starting at the recorded count keeps earlier positions: with 2 targets and 2 positions,
		// adding one records only index 2, but with no positions yet all 3 are recorded.
		for (int i = canvasWidgetList [index].beforePosList.Count; i < canvasWidgetList [index].targetList.Count; ++i) {
			var target_ = canvasWidgetList [index].targetList [i];
			canvasWidgetList [index].beforePosList.Add (new Vector2 (target_.transform.localPosition.x, target_.transform.localPosition.y));
		}
		// The callbacks are replaced as a pair whenever either is given, so passing only
		// fadeInStart clears an earlier fadeInEnd; the edited struct copy must be written back to
		// take effect.
		if (fadeInStart != null || fadeInEnd != null) {
			var cntx = canvasWidgetList [index];
			cntx.fadeInStart = fadeInStart;
			cntx.fadeInEnd = fadeInEnd;
			canvasWidgetList [index] = cntx;
		}
	}

	/// <summary>
	/// Same as AddTarget: positions are recorded only for targets that have none yet.
	/// </summary>
	public void AddTargetList(int index, List<UIWidget> targetList, Action fadeInStart = null, Action fadeInEnd = null) {
		canvasWidgetList [index].targetList.AddRange(targetList);
		for (int i = canvasWidgetList [index].beforePosList.Count; i < canvasWidgetList [index].targetList.Count; ++i) {
			var target = canvasWidgetList [index].targetList [i];
			canvasWidgetList [index].beforePosList.Add (new Vector2 (target.transform.localPosition.x, target.transform.localPosition.y));
		}
		// Same pair-replacement rule as in AddTarget.
		if (fadeInStart != null || fadeInEnd != null) {
			var cntx = canvasWidgetList [index];
			cntx.fadeInStart = fadeInStart;
			cntx.fadeInEnd = fadeInEnd;
			canvasWidgetList [index] = cntx;
		}
	}

	/// <summary>
	/// The index must be in range. With initPosition, targets are put back at their recorded
	/// positions before both lists and both callbacks are cleared; the group itself stays in
	/// canvasWidgetList, so other indices do not shift.
	/// </summary>
	public void ClearTargetList(int index = 0, bool initPosition = true) {
		if (initPosition) {
			for (int i = 0; i < canvasWidgetList [index].targetList.Count; ++i) {
				var target = canvasWidgetList [index].targetList [i];
				// Unity's object test makes this skip destroyed widgets as well as null entries.
				if (!target) {
					continue;
				}
				// Targets beyond the recorded count have no saved position and stay where they
				// are.
				if (canvasWidgetList [index].beforePosList.Count <= i) {
					continue;
				}
				// Assigning a Vector2 to localPosition restores x and y and sets z to 0.
				target.transform.localPosition = new Vector2 (canvasWidgetList [index].beforePosList [i].x, canvasWidgetList [index].beforePosList [i].y);
			}
		}
		canvasWidgetList [index].targetList.Clear ();
		canvasWidgetList [index].beforePosList.Clear ();
		var cntx = canvasWidgetList [index];
		cntx.fadeInStart = null;
		cntx.fadeInEnd = null;
		canvasWidgetList [index] = cntx;
	}

	/// <summary>
	/// Returns 0 rather than throwing for a null group list, an index outside 0..Count-1 or a group
	/// without a target list.
	/// </summary>
	public int GetTargetListNumOfIndex(int index) {
		if (canvasWidgetList == null) {
			return 0;
		}
		if (index < 0 || index >= canvasWidgetList.Count) {
			return 0;
		}
		if (canvasWidgetList [index].targetList == null) {
			return 0;
		}
		return canvasWidgetList[index].targetList.Count;
	}

	/// <summary>
	/// Prepares every group for entry: records positions when the group has none, then applies the
	/// start state of its fade type. Recording comes first so the saved positions hold the layout
	/// before the targets are moved off it.
	/// </summary>
	public override void CanvasIn() {
		DebugLog ("CanvasIn");
		base.CanvasIn ();

		foreach(var cntx in canvasWidgetList) {
			// Decided once per group: a group with any recorded position is not re-recorded, so
			// repeated CanvasIn calls keep the first saved layout.
			var isAddTarget = cntx.beforePosList.Count == 0;
			foreach (var target in cntx.targetList) {
				// Null targets are skipped here, in the position and scale loops below and in FadeIn
				// and FadeOut.
				if (target == null) {
					LogHelper.LogWarning ("UICanvasWidgetBase target is null.");
					continue;
				}
				if (isAddTarget) {
					cntx.beforePosList.Add (
						new Vector2 (target.transform.localPosition.x, target.transform.localPosition.y));
				}
			}

			// FADE_ONLY_OUT has no case and keeps its current state; FOOTER and HEADER only move,
			// with no alpha change here.
			switch (cntx.fadeType) {
			case FADE_TYPE.FADE:
			case FADE_TYPE.FADE_STAIRS:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				break;
			case FADE_TYPE.FADE_REVERSE:
				SetAlpha (cntx.targetList, 1.0f);
				break;
			case FADE_TYPE.SLIDE_X:
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2 (UIMotionSupport.WIDTH_X * 2.0f, target.transform.localPosition.y);
				}
				break;
			case FADE_TYPE.SLIDE_Y:
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2 (target.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f);
				}
				break;
			case FADE_TYPE.SLIDE_X_SOFT:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2 (UIMotionSupport.WIDTH_X_SOFT, target.transform.localPosition.y);
				}
				break;
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2 (UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y);
				}
				break;
			case FADE_TYPE.SLIDE_Y_SOFT:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2 (target.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f);
				}
				break;
			case FADE_TYPE.OPEN_Y:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					// OPEN_Y starts flattened on Y with X and Z at 1, the state FadeIn scales back
					// up from.
					target.transform.localScale = new Vector3(1.0f, NEARLY_ZERO, 1.0f);
				}
				break;
			case FADE_TYPE.LANDING:
				SetAlpha (cntx.targetList, NEARLY_ZERO);
				foreach (var target in cntx.targetList) {
					if (target == null) continue;
					// LANDING starts enlarged to 1.3, and FadeIn scales it back to 1.
					target.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
				}
				break;
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
				foreach(var target in cntx.targetList) {
					if (target == null) continue;
					target.transform.localPosition =
						new Vector2(target.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f);
				}
				break;
			}
		}

	}

	public override void CanvasOut() {
		DebugLog ("CanvasOut");
		base.CanvasOut ();
	}

	/// <summary>
	/// Hands back what RsUtil.StartCoroutineSafe returns, unlike ProcFadeOut, which discards it.
	/// </summary>
	public Coroutine ProcFadeIn(bool toRight = false) {
		return RsUtil.StartCoroutineSafe(this, FadeIn(toRight));
	}

   	/// <summary>
   	/// Runs groups in list order. For each group it builds motions for every non-null target, waits
   	/// the group's delay, sets IsIn, applies the start actions, runs the tween and the end actions,
   	/// then moves on without waiting for the motions. Only after the last group does it wait
   	/// speedValue + waitTime + 0.1 seconds and set raycast blocking back on.
   	/// </summary>
   	public override IEnumerator FadeIn(bool toRight = false) {
		 DebugLog ("FadeIn");
       _canvasGroupComponent.blocksRaycasts = !NonInputBlocking;

       // speedValue is raised only by the composite types, by half the speed time for the soft
       // slides and the full time for OPEN_Y, LANDING, FOOTER and HEADER; waitTime keeps the
       // largest group wait. Both carry across groups into the final wait, while delayTime is
       // replaced per group.
       float speedValue = 0.0f, speedTime = 0.0f;
       float waitTime = 0.0f;
       float delayTime = 0f;

       foreach (var cntx in canvasWidgetList) {

           // tween is rebuilt for each target of the single-motion types (FADE, FADE_STAIRS,
           // FADE_REVERSE, SLIDE_X, SLIDE_Y, FADE_ONLY_OUT); the composite types instead append
           // per-target actions to fadeInStart and fadeInEnd, which run in two passes after the
           // delay.
           UIMotionSupport.Base tween = null;
           Action<UIWidget> fadeInStart = null;
           Action<UIWidget> fadeInEnd = null;
           foreach (var target in cntx.targetList) {
               if (target == null) {
                   LogHelper.LogWarning ("UICanvasWidgetBase target is null.");
                   continue;
               }
                switch (cntx.fadeType) {
                case FADE_TYPE.FADE:
                case FADE_TYPE.FADE_STAIRS:
                    // The assignment inside the argument stores the duration in speedTime as it is
                    // passed on.
                    tween = new UIMotionSupport.FadeMotion(target, 1.0f, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
                    break;
                case FADE_TYPE.FADE_REVERSE:
                    tween = new UIMotionSupport.FadeMotion(target, 0.0f, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
                    break;
                case FADE_TYPE.SLIDE_X :
                    int __direction;
                    // The sign is +1 when toRight equals isReverseDirection and -1 otherwise;
                    // toRight false and not reversed gives +1, so the Slide gets
                    // +WIDTH_X_BOTH_SIDE. FadeOut uses the opposite sign for the same flags.
                    if (toRight) {	// 右への表示
                        if (cntx.isReverseDirection) {
                            // スライド方向を反転
                            __direction = 1;
                        } else {
                            // スライド方向そのまま
                            __direction = -1;
                        }
                    } else {		// 左への表示
                        if (cntx.isReverseDirection) {
                            // スライド方向を反転
                            __direction = -1;
                        } else {
                            // スライド方向そのまま
                            __direction = 1;
                        }
                    }
                    tween = new UIMotionSupport.Slide(target, true, UIMotionSupport.WIDTH_X_BOTH_SIDE * __direction, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
                    break;
				case FADE_TYPE.SLIDE_Y :
					tween = new UIMotionSupport.Slide(target, false, target.transform.localPosition.x, UIMotionSupport.HEIGHT_Y_BOTH_SIDE, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
                    break;
				case FADE_TYPE.SLIDE_X_SOFT :
                    // fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);
					
                    // move
					fadeInStart += (curtarget) => { curtarget.transform.localPosition = new Vector2(UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y); };
					if (toRight) {	// 右への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					} else {		// 左への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					}
                    break;
                case FADE_TYPE.SLIDE_X_SOFT_LONG :
                    // fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);
					
                    // move
					fadeInStart += (curtarget) => { curtarget.transform.localPosition = new Vector2(UIMotionSupport.WIDTH_X_SOFT_LONG, curtarget.transform.localPosition.y); };
					if (toRight) {	// 右への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					} else {		// 左への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					}
                    break;
				case FADE_TYPE.SLIDE_Y_SOFT:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);

					// move
					fadeInStart += (curtarget) => { curtarget.transform.localPosition = new Vector2(target.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f); };
					fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, false, target.transform.localPosition.x, UIMotionSupport.WIDTH_Y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
               case FADE_TYPE.FADE_ONLY_OUT :
                   // Duration 0 here; GetSpeedTime is applied to this type only in FadeOut.
                   tween = new UIMotionSupport.FadeMotion(target, 1.0f, speedTime = 0);
                   break;
               case FADE_TYPE.OPEN_Y:
                   // fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInStart += (curtarget) => { curtarget.transform.localScale = new Vector3(1.0f, NEARLY_ZERO, 1.0f); };
					fadeInEnd += (curtarget) => new UIMotionSupport.Scale(curtarget, new Vector3(1.0f, 1.0f, 1.0f), speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.UP_DOWN);
					break;
				case FADE_TYPE.LANDING:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInStart += (curtarget) => { curtarget.transform.localScale = new Vector3(target.transform.localScale.x, target.transform.localScale.y); };
					fadeInEnd += (curtarget) => new UIMotionSupport.Scale(curtarget, new Vector3(1.0f, 1.0f, 1.0f), speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.NONE);
					break;
				case FADE_TYPE.FOOTER:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInStart += (curtarget) => { curtarget.transform.localPosition = new Vector2 (curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f); };
					fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, false, curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.UP_DOWN);
					break;
				case FADE_TYPE.HEADER:
					fadeInStart += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					fadeInEnd += (curtarget) => { curtarget.alpha = 1.0f; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInStart += (curtarget) => { curtarget.transform.localPosition = new Vector2(curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f); };
					fadeInEnd += (curtarget) => new UIMotionSupport.Slide(curtarget, false, curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.UP_DOWN);
					break;
				}
            }
            // Each group yields on its own delay before it starts, so delays add up: with
            // DELAY_TYPE.NORMAL on two groups, the second group's 0.3 comes after the first
            // group's 0.3.
            waitTime = Mathf.Max(waitTime, GetWaitTime(cntx.fadeType, cntx.waitType));
            delayTime = GetDelayTime(cntx.delayType);

            yield return new RsUtil.WaitDelayCoroutine(delayTime);
            
			// Set once per group, after that group's delay.
			canvasAnimator.SetBool(_canvasAnimationStateKey, true);
            foreach (var target in cntx.targetList) {
				// The group's own callback runs once per entry, null entries included, so three
				// for three targets, while the built start actions run only on non-null targets.
				if (cntx.fadeInStart != null) cntx.fadeInStart.Invoke();
                if (fadeInStart != null && target != null) fadeInStart(target);
            }

            if (tween != null) {
                tween.Run(null);
            }

            // Appending a zero-length Wait makes fadeInEnd non-null, so every non-null target gets
            // at least that when a single-motion type built no end actions.
            if (fadeInEnd != null)
                fadeInEnd += (target) => new UIMotionSupport.Wait(target.gameObject, 0.0f, null);
            else
                fadeInEnd = (target) => new UIMotionSupport.Wait(target.gameObject, 0.0f, null);

            foreach (var target in cntx.targetList) {
                if (target != null) fadeInEnd(target);
                // The group callback fires right after that entry's end actions are called.
                if (cntx.fadeInEnd != null) cntx.fadeInEnd.Invoke();
            }
        }

        // A single LANDING group with NORMAL speed and NORMAL wait has speedValue 0.35 and
        // waitTime 0.16, so this waits 0.61 s after the last group started; single-motion types
        // add nothing to speedValue, so their wait is only waitTime + 0.1.
        yield return new WaitForSeconds(speedValue + waitTime + 0.1f);

        // Set to true even when NonInputBlocking is on.
        _canvasGroupComponent.blocksRaycasts = true;
        yield break;
    }

	public void ProcFadeOut() {
		// Passes false for both toRight and isLastWait.
		RsUtil.StartCoroutineSafe(this, FadeOut (false, false));
	}
 
   	/// <summary>
   	/// Hides groups in list order. With isLastWait it first waits the largest group wait and skips
   	/// the per-group pre-waits; otherwise each group not set to NO_TIME waits FadeTimeBase / 2 or
   	/// FadeTimeBase * 0.75, by type, before it starts. Here fadeInStart holds the actions that
   	/// launch the exit motions and fadeInEnd the final hidden state.
   	/// </summary>
   	public override IEnumerator FadeOut(bool toRight = false, bool isLastWait = false) {
		 DebugLog ("FadeOut");
		_canvasGroupComponent.blocksRaycasts = !NonInputBlocking;

		if (isLastWait) {
			float waitValue = 0.0f;
			foreach (var cntx in canvasWidgetList) {
				waitValue = Mathf.Max(waitValue, GetWaitTime(cntx.fadeType, cntx.waitType));
			}
			yield return new WaitForSeconds(waitValue);
		}

		foreach (var cntx in canvasWidgetList) {
			if (cntx.speedType != UIMotionSupport.SPEED_TYPE.NO_TIME) {
				if(!isLastWait) {
					switch (cntx.fadeType) {
					case FADE_TYPE.FADE:
					case FADE_TYPE.FADE_ONLY_OUT:
					case FADE_TYPE.FADE_REVERSE:
						yield return new WaitForSeconds (FadeTimeBase / 2f);
						break;
					case FADE_TYPE.SLIDE_X:
					case FADE_TYPE.SLIDE_Y:
					case FADE_TYPE.OPEN_Y:
						yield return new WaitForSeconds (FadeTimeBase / 2f);
						break;
					case FADE_TYPE.SLIDE_X_SOFT:
					case FADE_TYPE.SLIDE_Y_SOFT:
					case FADE_TYPE.LANDING:
					case FADE_TYPE.FOOTER:
					case FADE_TYPE.HEADER:
					case FADE_TYPE.SLIDE_X_SOFT_LONG:
					case FADE_TYPE.FADE_STAIRS:
						yield return new WaitForSeconds (FadeTimeBase * 0.75f);
						break;
					}
				}
			}
		 	// Reset per group, unlike in FadeIn, because they size the wait after each group.
		 	float speedValue = 0.0f, speedTime = 0.0f;

           UIMotionSupport.Base tween = null;
           Action<UIWidget> fadeInStart = null;
           Action<UIWidget> fadeInEnd = null;
           foreach (var target in cntx.targetList) {
               if (target == null) {
                   LogHelper.LogWarning ("UICanvasWidgetBase target is null.");
                   continue;
               }
				switch (cntx.fadeType) {
				case FADE_TYPE.FADE:
				case FADE_TYPE.FADE_ONLY_OUT:
				case FADE_TYPE.FADE_STAIRS:
					// FADE, FADE_ONLY_OUT and FADE_STAIRS fade to 0, while FADE_REVERSE goes back
					// to full alpha.
					tween = new UIMotionSupport.FadeMotion(target, 0.0f, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
				case FADE_TYPE.FADE_REVERSE:
					tween = new UIMotionSupport.FadeMotion(target, 1.0f, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
				case FADE_TYPE.SLIDE_X :
                    int __direction;
                    // The sign is +1 when toRight differs from isReverseDirection, the opposite of
                    // FadeIn's rule; toRight false and not reversed gives -1.
                    if (toRight) {	// 右への表示
                        if (cntx.isReverseDirection) {
                            // スライド方向を反転
                            __direction = -1;
                        } else {
                            // スライド方向そのまま
                            __direction = 1;
                        }
                    } else {		// 左への表示
                        if (cntx.isReverseDirection) {
                            // スライド方向を反転
                            __direction = 1;
                        } else {
                            // スライド方向そのまま
                            __direction = -1;
                        }
                    }
                    tween = new UIMotionSupport.Slide(target, true, UIMotionSupport.WIDTH_X_BOTH_SIDE * __direction, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
                    break;
				case FADE_TYPE.SLIDE_Y :
               		// Targets -HEIGHT_Y_BOTH_SIDE, the negative of FadeIn's value.
               		tween = new UIMotionSupport.Slide(target, false, target.transform.localPosition.x, -(UIMotionSupport.HEIGHT_Y_BOTH_SIDE), speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
				case FADE_TYPE.SLIDE_X_SOFT :
                    // fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);
					
                    // move
					fadeInEnd += (curtarget) => { curtarget.transform.localPosition = new Vector2(curtarget.transform.localPosition.x, curtarget.transform.localPosition.y); };
					if (toRight) {	// 右への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					} else {		// 左への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT, curtarget.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					}
                    break;
				case FADE_TYPE.SLIDE_X_SOFT_LONG :
                    // fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);
					
                    // move
					fadeInEnd += (curtarget) => { curtarget.transform.localPosition = new Vector2(curtarget.transform.localPosition.x, curtarget.transform.localPosition.y); };
					if (toRight) {	// 右への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					} else {		// 左への表示
						if (cntx.isReverseDirection) {
                            // スライド方向を反転
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true, -UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						} else {
                            // スライド方向そのまま
							fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, true,  UIMotionSupport.WIDTH_X_SOFT_LONG, target.transform.localPosition.y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
						}
					}
                    break;
				case FADE_TYPE.SLIDE_Y_SOFT:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType) * 0.5f);

					// move
					fadeInEnd += (curtarget) => { curtarget.transform.localPosition = new Vector2(curtarget.transform.localPosition.x, curtarget.transform.localPosition.y); };
					fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, false, target.transform.localPosition.x, -UIMotionSupport.WIDTH_Y, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
				case FADE_TYPE.OPEN_Y:
                   // fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInEnd += (curtarget) => { curtarget.transform.localScale = new Vector3(1.0f, NEARLY_ZERO, 1.0f); };
					fadeInStart += (curtarget) => new UIMotionSupport.Scale(curtarget, new Vector3(1.0f, 1.0f, 1.0f), speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.DOWN);
					break;
				case FADE_TYPE.LANDING:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInEnd += (curtarget) => { curtarget.transform.localScale = target.transform.localScale; };
					fadeInStart += (curtarget) => new UIMotionSupport.Scale(curtarget, new Vector3(1.3f, 1.3f, 1.0f), speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType), UIMotionSupport.SCALE_TYPE.NONE);
					break;
				case FADE_TYPE.FOOTER:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInEnd += (curtarget) => { curtarget.transform.localPosition = new Vector2 (curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f); };
					fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, false, curtarget.transform.localPosition.x, UIMotionSupport.HEIGHT_Y_BOTH_SIDE, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
				case FADE_TYPE.HEADER:
					// fade
					fadeInStart += (curtarget) => { curtarget.alpha = 1.0f; };
					fadeInEnd += (curtarget) => { curtarget.alpha = NEARLY_ZERO; };
					speedValue = Mathf.Max(speedValue, GetSpeedTime (cntx.fadeType, cntx.speedType));

					// show
					fadeInEnd += (curtarget) => { curtarget.transform.localPosition = new Vector2(curtarget.transform.localPosition.x, UIMotionSupport.WIDTH_Y * 2.0f); };
					fadeInStart += (curtarget) => new UIMotionSupport.Slide(curtarget, false, curtarget.transform.localPosition.x, UIMotionSupport.HEIGHT_Y_BOTH_SIDE, speedTime = GetSpeedTime (cntx.fadeType, cntx.speedType));
					break;
					}
				}

				// Cleared per group, before that group's exit motions start.
				canvasAnimator.SetBool(_canvasAnimationStateKey, false);
				foreach (var target in cntx.targetList) {
                    if (fadeInStart != null && target != null) fadeInStart(target);
                }

				if (tween != null) {
                    tween.Run(null);
                }

                // Same zero-length Wait fallback as in FadeIn; the start and end passes run back
                // to back with no yield between them.
                if (fadeInEnd != null)
                    fadeInEnd += (target) => new UIMotionSupport.Wait(target.gameObject, 0.0f, null);
                else
                    fadeInEnd = (target) => new UIMotionSupport.Wait(target.gameObject, 0.0f, null);

                foreach (var target in cntx.targetList) {
                    if (target != null) fadeInEnd(target);
                }

            	// A small speedValue pads the wait to 0.2 s beyond speedTime: a SLIDE_X_SOFT group
            	// with NO_TIME has speedTime 0.001 and speedValue 0.0005, giving 0.2005 s, and a
            	// group with no non-null targets waits 0.2 s. A LANDING group with NORMAL speed
            	// has speedValue 0.35 and waits only 0.1 s.
            	if (speedValue < 0.2f) {
	            	yield return new WaitForSeconds(speedTime + 0.2f - speedValue);
            	} else {
					yield return new WaitForSeconds(0.1f);
            	}
		}
		
		yield return new WaitForSeconds(0.05f);
		
        // Set to true regardless of NonInputBlocking.
        _canvasGroupComponent.blocksRaycasts = true;
        yield break;
	}

	/// <summary>
	/// NO_TIME gives 0.001 for any type. VERY_FAST, FAST, NORMAL and SLOW scale SlideTime for
	/// SLIDE_X and SLIDE_Y and FadeTimeBase for the other types by 1/4, 1/2, 1 and 2, except that
	/// NORMAL gives a fixed 0.35 for LANDING, FOOTER and HEADER. Any other speed type falls through
	/// to NEARLY_ZERO.
	/// </summary>
	private float GetSpeedTime(FADE_TYPE type, UIMotionSupport.SPEED_TYPE time) {
		switch (time) {
		case UIMotionSupport.SPEED_TYPE.NO_TIME :
			return 0.001f;
		case UIMotionSupport.SPEED_TYPE.VERY_FAST :
			switch (type) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
				return FadeTimeBase / 4f;
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
				return SlideTime / 4f;
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING:
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeBase / 4f;
			}
			break;
		case UIMotionSupport.SPEED_TYPE.FAST :
			switch (type) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
				return FadeTimeBase / 2f;
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
				return SlideTime / 2f;
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING:
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeBase / 2f;
			}
			break;
		case UIMotionSupport.SPEED_TYPE.NORMAL :
			switch (type) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
				return FadeTimeBase;
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
				return SlideTime;
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeBase;
			case FADE_TYPE.LANDING:
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
				return 0.35f;
			}
			break;
		case UIMotionSupport.SPEED_TYPE.SLOW :
			switch (type) {
			case FADE_TYPE.FADE:
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
				return FadeTimeBase * 2f;
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
				return SlideTime * 2f;
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.LANDING:
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeBase * 2f;
			}
			break;
		}
		return NEARLY_ZERO;
	}

	/// <summary>
	/// Delay types not listed count as no delay.
	/// </summary>
	private float GetDelayTime(UIMotionSupport.DELAY_TYPE delayType) {
		switch (delayType) {
		case UIMotionSupport.DELAY_TYPE.NONE:
			return 0f;
		case UIMotionSupport.DELAY_TYPE.NORMAL:
			return 0.3f;
		case UIMotionSupport.DELAY_TYPE.FAST:
			return 0.15f;
		}
		return 0f;
	}

	/// <summary>
	/// NORMAL gives FadeTimeWait, or a fixed 0.16 for SLIDE_Y_SOFT, LANDING, FOOTER and HEADER.
	/// LONG and SUPER_LONG give two and five times FadeTimeWait for every type. FAST gives half for
	/// the plain fade, slide and OPEN_Y types and 0.4 times for the rest. NONE and unlisted wait
	/// types give 0.
	/// </summary>
	private float GetWaitTime(FADE_TYPE fadeType, UIMotionSupport.WAIT_TYPE waitType) {
		switch (waitType) {
		case UIMotionSupport.WAIT_TYPE.NORMAL :
			switch (fadeType) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeWait;
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING :
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
				return 0.16f;
			}
			break;
		case UIMotionSupport.WAIT_TYPE.LONG :
			switch (fadeType) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING :
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeWait * 2f;
			}
			break;
		case UIMotionSupport.WAIT_TYPE.SUPER_LONG :
			switch (fadeType) {
			case FADE_TYPE.FADE :
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
			case FADE_TYPE.OPEN_Y:
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING :
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeWait * 5.0f;
			}
			break;
		case UIMotionSupport.WAIT_TYPE.NONE :
			return 0.0f;
		case UIMotionSupport.WAIT_TYPE.FAST :
			switch (fadeType) {
			case FADE_TYPE.FADE:
			case FADE_TYPE.FADE_ONLY_OUT:
			case FADE_TYPE.FADE_REVERSE:
			case FADE_TYPE.SLIDE_X :
			case FADE_TYPE.SLIDE_Y :
			case FADE_TYPE.OPEN_Y:
				return FadeTimeWait * 0.5f;
			case FADE_TYPE.SLIDE_X_SOFT :
			case FADE_TYPE.SLIDE_Y_SOFT:
			case FADE_TYPE.LANDING :
			case FADE_TYPE.FOOTER:
			case FADE_TYPE.HEADER:
			case FADE_TYPE.SLIDE_X_SOFT_LONG:
			case FADE_TYPE.FADE_STAIRS:
				return FadeTimeWait * 0.4f;
			}
			break;
		}
		return 0.0f;
	}
}
