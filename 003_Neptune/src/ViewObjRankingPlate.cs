using UnityEngine;

/// <summary>
/// One league plate showing the class name, its bonus text and its member limit.
/// </summary>
public class ViewObjRankingPlate : ColosseumBase
{
	[SerializeField]
	private UILabel mClassName;
	[SerializeField]
	private UILabel mBonusDescription;
	[SerializeField]
	private UILabel mLimitNum;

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
		string className = "超上級騎士";
		if (mClassName != null) {
			mClassName.text = className;
		}
		string bonus = "ギルドバトルで戦闘力20%アップ";
		if (mBonusDescription != null) {
			mBonusDescription.text = bonus;
		}
		int limitNum = 3000;		
		if (mLimitNum != null) {
			// "N0" groups digits per culture, so 3000 becomes "3,000人".
			mLimitNum.text = limitNum.ToString ("N0") + "人";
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
