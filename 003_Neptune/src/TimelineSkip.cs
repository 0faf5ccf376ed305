/*
 * Restarts the timeline from a given take and frame unless a running game battle blocks it. It
 * also sets the skip-delivery flag on the "SkipController" object.
 */
using UnityEngine;

/// <summary>
/// アニメーションタイムライン：アニメーションスキップ
/// </summary>
public class TimelineSkip : MonoBehaviour  {
		GameObject m_takeBattle;

		[SerializeField]
		public string skipTakeName = "END";

		[SerializeField]
		public int skipFrame = 1;

		void Start () {
			m_takeBattle = GameObject.Find("Take_Battle");
		}

		public void AutoRePlay (string take_name, int frame) {
			// If no "Take_Battle" object was found at Start, the replay always runs. If one was
			// found, the replay is blocked while its isGameBattle is true.
			if (m_takeBattle != null) {
			AnimatorTakeBattle m_take_battle = m_takeBattle.GetComponent<AnimatorTakeBattle>();

				if (m_take_battle.isGameBattle == true) {
					return;
				}
			}

			AnimatorTimeline.PlayFromFrame (take_name , frame);
		}
		
		public void SkipOn(){
			// The controller is looked up on each call; if it is absent, nothing changes.
			GameObject skip = GameObject.Find("SkipController");
			if (skip != null) {
				SkipController skip_controller = skip.GetComponent<SkipController>();
				skip_controller.SetSkipDeliveryFlag(true);
			}
		}

		public void SkipOff(){
			GameObject skip = GameObject.Find("SkipController");
			if (skip != null) {
				SkipController skip_controller = skip.GetComponent<SkipController>();
				skip_controller.SetSkipDeliveryFlag(false);
			}
		}
}
