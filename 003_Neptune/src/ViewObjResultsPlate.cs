/*
 * On OnStart, fills the result plate's labels with fixed literal values for user name, rank, job,
 * record and date text. It then toggles the win and lose objects from the success flag. With
 * success set to true here, mWin is shown and mLose is hidden. Every reference is checked for
 * null, so any of them can be left unassigned.
 */
using UnityEngine;

public class ViewObjResultsPlate : ColosseumBase
{
	[SerializeField]
	private UILabel mUserName;
	[SerializeField]
	private UILabel mRank;
	[SerializeField]
	private UILabel mJobName;
	[SerializeField]
	private UILabel mResult;
	[SerializeField]
	private UILabel mDateTime;
	[SerializeField]
	private GameObject mWin;
	[SerializeField]
	private GameObject mLose;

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
		
		string userName = "ユーザー名";

		if (mUserName != null) {
			mUserName.text = userName;
		}

		string rank = "RANK C";
		if (mRank != null) {
			mRank.text = rank;
		}

		string jobName = "ウォリアー";
		if (mJobName != null) {
			mJobName.text = jobName;
		}	

		int win = 40;
		int lose = 25;
		if (mResult != null) {
			// Produces "40勝 25敗".
			mResult.text = win.ToString("D") + "勝 " + lose.ToString("D") + "敗";
		}

		string dateTime = "5/31 24:88";
		if (mDateTime != null) {
			mDateTime.text = dateTime;
		}

		bool success = true;
		// The two objects are always set to opposite states, so exactly one is active when both
		// are assigned.
		if (success) {
			if (mWin != null) {
				mWin.SetActive (true);
			}
			if (mLose != null) {
				mLose.SetActive (false);
			}
		} else {
			if (mWin != null) {
				mWin.SetActive (false);
			}
			if (mLose != null) {
				mLose.SetActive (true);
			}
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
