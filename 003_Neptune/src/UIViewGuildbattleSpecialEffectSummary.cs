/*
 * Holds a GvG team effect payload from a socket callback and calls ApplyParam whenever a value
 * that differs by != is assigned.
 */
using UnityEngine;

public class UIViewGuildbattleSpecialEffectSummary : MonoBehaviour
{
	private APISocketCallbackGvGTeamEffect		_battleTargetData;
	public APISocketCallbackGvGTeamEffect BattleTargetData
	{
		get { return _battleTargetData; }
		set {
			if (_battleTargetData != value) {
				_battleTargetData = value;
				ApplyParam();
			}
		}
	}

	void Start () {	}

	private void ApplyParam()
	{
		
	}
}
