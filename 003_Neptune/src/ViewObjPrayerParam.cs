/*
 * On OnStart, fills the player parameter view with fixed literal values: rank name, medal counts,
 * win-loss record, user name, and BP as text and as a bar. Each label and the bar are skipped when
 * not assigned.
 */
using UnityEngine;

public class ViewObjPrayerParam : ColosseumBase
{
	[SerializeField]
	private UILabel mBattleRank;
	[SerializeField]
	private UILabel mNumOfMedal;
	[SerializeField]
	private UILabel mNextNumOfMedal;
	[SerializeField]
	private UILabel mTotalResults;
	[SerializeField]
	private UILabel mUserName;
	[SerializeField]
	private UILabel mBP;
	[SerializeField]
	private UIProgressBar mBPBar;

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
		if (mBattleRank != null) {
			mBattleRank.text = "超超上級騎士";
		}
		int nowMedal = 8888;
		if (mNumOfMedal != null) {
			mNumOfMedal.text = nowMedal.ToString ("n0");
		}
		int nextMedal = 1024;
		if (mNextNumOfMedal != null) {
			mNextNumOfMedal.text = nextMedal.ToString ("n0");
		}

		int win = 10;
		int lose = 5;
		if (mTotalResults != null) {
			// Produces "10勝 5敗".
			mTotalResults.text = win.ToString ("n0") + "勝 " + lose.ToString ("n0") + "敗";
		}
		string userName = "テスト名前";
		if (mUserName != null) {
			mUserName.text = userName;
		}

		int bp = 80;
		int bpMax = 160;
		if (mBP != null) {
			// Produces "80/160".
			mBP.text = bp.ToString("D") + "/" + bpMax.ToString("D");
		}
		if (mBPBar != null) {
			// Both operands are cast to float, so 80 / 160 gives 0.5; integer division would give
			// 0.
			mBPBar.value = (float)bp / (float)bpMax;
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
