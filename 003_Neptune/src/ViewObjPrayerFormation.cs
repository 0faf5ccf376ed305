/*
 * On OnStart, fills the formation view's six labels with fixed literal values for job, level,
 * equipment, attack, defence and material. Each label is optional and skipped when it is not
 * assigned. Awake, update and destroy do nothing here.
 */
using UnityEngine;

public class ViewObjPrayerFormation : ColosseumBase
{
	[SerializeField]
	private UILabel mJob;
	[SerializeField]
	private UILabel mLvl;
	[SerializeField]
	private UILabel mEquip;
	[SerializeField]
	private UILabel mAttack;
	[SerializeField]
	private UILabel mDefence;
	[SerializeField]
	private UILabel mMat;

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
		if (mJob != null) {
			mJob.text = "どらごんすれいやー";
		}
		int lv = 23;		
		if (mLvl != null) {
			// Shows "Lv.23".
			mLvl.text = "Lv." + lv.ToString ();
		}
		if (mEquip != null) {
			mEquip.text = "登録装備";
		}
		int attack = 8888000;	
		if (mAttack != null) {
			// The "n0" format adds group separators for the current culture, for example
			// "8,888,000".
			mAttack.text = attack.ToString ("n0");
		}
		int defence = 8888000;
		if (mDefence != null) {
			mDefence.text = defence.ToString ("n0");
		}
		if (mMat != null) {
			mMat.text = "登録まてりある";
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
