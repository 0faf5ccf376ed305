using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The single-widget motions that UICanvasWidgetBase builds for each target: each starts when it
/// is made, and Run plays it again from where the widget is then.
/// </summary>
public partial class UIMotionSupport
{
	/// <summary>
	/// Slide distances that take a widget from its place to off screen and back: two slide widths
	/// to the side, or two window heights down.
	/// </summary>
	public static readonly float WIDTH_X_BOTH_SIDE = 1440f;
	public static readonly float HEIGHT_Y_BOTH_SIDE = -2432f;

	/// <summary>
	/// The shape of a motion: even, overshooting and settling back, or slowing to its end.
	/// </summary>
	public enum SCALE_TYPE
	{
		NONE,
		UP_DOWN,
		DOWN,
	}

	public abstract class Base
	{
		private readonly MonoBehaviour owner;
		protected readonly float time;
		private readonly SCALE_TYPE type;

		protected Base(MonoBehaviour _owner, float _time, SCALE_TYPE _type)
		{
			owner = _owner;
			time = _time;
			type = _type;
		}

		/// <summary>
		/// Plays the motion from the widget's present state; _onEnd runs when it is over.
		/// </summary>
		public void Run(Action _onEnd)
		{
			RsUtil.StartCoroutineSafe(owner, Playing(_onEnd));
		}

		private IEnumerator Playing(Action _onEnd)
		{
			Begin();
			for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
			{
				Step(Ease(elapsed / time));
				yield return null;
			}
			Step(1f);
			if (_onEnd != null)
			{
				_onEnd();
			}
		}

		private float Ease(float _rate)
		{
			switch (type)
			{
				case SCALE_TYPE.UP_DOWN:
					float t = _rate - 1f;
					return 1f + 2.70158f * t * t * t + 1.70158f * t * t;
				case SCALE_TYPE.DOWN:
					return 1f - (1f - _rate) * (1f - _rate);
				default:
					return _rate;
			}
		}

		/// <summary>
		/// Takes the widget's state at the start.
		/// </summary>
		protected virtual void Begin()
		{
		}

		/// <summary>
		/// Puts the widget _rate of the way (0 to 1, or beyond while overshooting) to its end.
		/// </summary>
		protected virtual void Step(float _rate)
		{
		}
	}

	/// <summary>
	/// Fades the widget's alpha to _to. (Named apart from the list Fade coroutine above.)
	/// </summary>
	public class FadeMotion : Base
	{
		private readonly UIWidget target;
		private readonly float to;
		private float from;

		public FadeMotion(UIWidget _target, float _to, float _time) : base(_target, _time, SCALE_TYPE.NONE)
		{
			target = _target;
			to = _to;
			Run(null);
		}

		protected override void Begin()
		{
			from = target.alpha;
		}

		protected override void Step(float _rate)
		{
			target.alpha = from + (to - from) * _rate;
		}
	}

	/// <summary>
	/// Slides the widget by _x along x (_isX) or by _y along y.
	/// </summary>
	public class Slide : Base
	{
		private readonly UIWidget target;
		private readonly Vector3 move;
		private Vector3 from;

		public Slide(UIWidget _target, bool _isX, float _x, float _y, float _time, SCALE_TYPE _type = SCALE_TYPE.NONE) : base(_target, _time, _type)
		{
			target = _target;
			move = _isX ? new Vector3(_x, 0f, 0f) : new Vector3(0f, _y, 0f);
			Run(null);
		}

		protected override void Begin()
		{
			from = target.transform.localPosition;
		}

		protected override void Step(float _rate)
		{
			target.transform.localPosition = from + move * _rate;
		}
	}

	/// <summary>
	/// Scales the widget to _to.
	/// </summary>
	public class Scale : Base
	{
		private readonly UIWidget target;
		private readonly Vector3 to;
		private Vector3 from;

		public Scale(UIWidget _target, Vector3 _to, float _time, SCALE_TYPE _type) : base(_target, _time, _type)
		{
			target = _target;
			to = _to;
			Run(null);
		}

		protected override void Begin()
		{
			from = target.transform.localScale;
		}

		protected override void Step(float _rate)
		{
			target.transform.localScale = from + (to - from) * _rate;
		}
	}

	/// <summary>
	/// Waits _time, then runs _onEnd.
	/// </summary>
	public class Wait : Base
	{
		public Wait(GameObject _target, float _time, Action _onEnd) : base(_target.GetComponent<MonoBehaviour>(), _time, SCALE_TYPE.NONE)
		{
			Run(_onEnd);
		}
	}
}
