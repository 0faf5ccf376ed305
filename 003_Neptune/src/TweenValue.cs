using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tween generic float and vector values.
/// </summary>

public class TweenValue : UITweener
{
	/// <summary>
	/// Tween the value.
	/// </summary>
	public float fromFloat = 1;
	public float toFloat = 1;
	public float currentFloat = 1;

	public Vector3 fromVector3 = new Vector3();
	public Vector3 toVector3 = new Vector3();
	public Vector3 currentVector3 = new Vector3();
	
	public Vector2 fromVector2 = new Vector2();
	public Vector2 toVector2 = new Vector2();
	public Vector2 currentVector2 = new Vector2();
	
	/// <summary>
	/// Callback executed when the tween changes.
	/// </summary>

	[HideInInspector]
	public List<EventDelegate> onUpdate = new List<EventDelegate>();

	/// <summary>
	/// Tween's current value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		// This is linear interpolation. For example, with from 0, to 10 and factor 0.25, the
		// result is 2.5. It has no curve of its own, so the easing comes from the factor passed
		// in.
		currentFloat = fromFloat * (1f - factor) + toFloat * factor;
		currentVector3 = fromVector3 * (1f - factor) + toVector3 * factor;
		currentVector2 = fromVector2 * (1f - factor) + toVector2 * factor;
		// Listeners read currentFloat, currentVector2 and currentVector3 in this callback, so
		// those values must be set before it runs.
		EventDelegate.Execute(onUpdate);
	}

	/// <summary>
	/// Set the 'from' value to the current one.
	/// </summary>

	public override void SetStartToCurrentValue () { 
	}

	/// <summary>
	/// Set the 'to' value to the current one.
	/// </summary>

	public override void SetEndToCurrentValue () { 
	}
}
