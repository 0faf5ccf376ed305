using UnityEngine;

/// <summary>
/// Shows the medals gained on a win and lost on a loss.
/// </summary>
public class ViewObjPrayerNextMedal : ColosseumBase
{
	[SerializeField]
	private UILabel mBattleWinMedal;
	[SerializeField]
	private UILabel mBattleLoseMedal;

	// Use this for initialization
	protected override void OnAwake ()
	{
	}

	// Use this for initialization
	protected override void OnStart ()
	{
		ApplyParam ();
	}

	private void ApplyParam ()
	{
		int winMedal = 89;		
		if (mBattleWinMedal != null) {
			// Only positive values get a "+". Negative numbers already carry "-", and zero gets no
			// sign: 89 gives "+89", -12 gives "-12", 0 gives "0".
			mBattleWinMedal.text = (winMedal < 0 ? string.Empty : (winMedal == 0 ? string.Empty : "+")) + winMedal.ToString ("D");
		}
		int loseMedal = -12;
		if (mBattleLoseMedal != null) {
			mBattleLoseMedal.text = (loseMedal < 0 ? string.Empty : (loseMedal == 0 ? string.Empty : "+")) + loseMedal.ToString ("D");
		}
	}

		
	// Update is called once per frame
	protected override void OnUpdate ()
	{
	}

	// Use this for destroy
	protected override void OnDestroy ()
	{
	}
}
