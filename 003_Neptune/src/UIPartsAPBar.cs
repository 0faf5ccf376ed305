/*
 * Shows the player's AP bar and two countdowns from masterDataManager's playerInfo. Update calls
 * Init once staminaMax is positive, then each frame sets IsFullApLife and hides the timer when ap
 * equals apMax. Otherwise it works out seconds until FullRecoveryTime and takes seconds until the
 * next point as that value modulo UnitRecoverySeconds. Labels are redrawn only when either number
 * changes, and the bar follows the player's AP clamped to apMax. ReRead, also called on resume
 * from pause, reloads the cached values.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIBar))]
public class UIPartsAPBar : MonoBehaviour
{
	/// <summary>
	/// APバー
	/// </summary>
	[SerializeField]
	public UIBar APBar;
	/// <summary>
	/// 次の自然回復までの残り時間、
	/// </summary>
	[SerializeField]
	private UILabel LabelRemainTimeToNextRecovery;
	/// <summary>
	/// 最大値まで回復するまでの残り時間、
	/// </summary>
	[SerializeField]
	private UILabel LabelRemainTimeToFullRecovery;

	[SerializeField]
	private GameObject timeRoot;

	/// <summary>
	/// APが最大値に回復するのにかかる時刻
	/// </summary>
	private DateTime FullRecoveryTime;



	private int DisplayingRemainTime;
	private int DisplayingRemainTimeToFullRecovery;

	[SerializeField]
	private string format = "mm：ss";


	/// <summary>
	/// Fallback only; UpdateInit replaces it with the master-data value.
	/// </summary>
	private int UnitRecoverySeconds = 120;

	private int apMax;
	private int ap;
	private bool Initialized;

	private void Init()
	{
		// On missing data Initialized stays false, so Update tries again on later frames.
		if(!UpdateInit()){
			return;
		}
		if ((bool)APBar) {
			// Called from Update only after staminaMax > 0 was checked, so apMax is not zero
			// there.
			APBar.ValueRate = ap / (float)apMax;
		}
		Initialized = true;
	}

	bool UpdateInit()
	{
		if (masterDataManager.Instance == null || masterDataManager.Instance.UserStatus == null || masterDataManager.Instance.UserStatus.playerInfo == null)
		{
			return false;
		}
		uUserStatusData info = masterDataManager.Instance.UserStatus.playerInfo;

		UnitRecoverySeconds = masterDataManager.Instance.ApUnitRecoverySeconds;

		apMax = info.staminaMax;
		ap = info.Ap;
		FullRecoveryTime = info.StaminaRecoveryTime;
		if ((bool)APBar) {
			APBar.ValueMax = apMax;
			APBar.Value = ap;
		}
		LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ APBar.ReRead() ap=" + ap + " fullRecovery=" + FullRecoveryTime);
		LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ playerInfo.staminaMax=" + info.staminaMax);
		return true;
	}

	public void ReRead()
	{
		UpdateInit();
	}


	void Update()
	{
		if (!Initialized && masterDataManager.Instance.UserStatus != null && masterDataManager.Instance.UserStatus.playerInfo != null && masterDataManager.Instance.UserStatus.playerInfo.staminaMax > 0) {
			Init ();
		}
		if (ap == apMax)
		{
			masterDataManager.Instance.IsFullApLife = true;
			if (timeRoot != null) {
				timeRoot.SetActive (false);
			}
			return;
		}
		masterDataManager.Instance.IsFullApLife = false;
		if (timeRoot != null) {
			timeRoot.SetActive (true);
		}

		// Once the full-recovery time has passed, the method returns before the label and bar
		// updates below.
		if (FullRecoveryTime < DateTime.Now)
		{
			// 満タンまで回復した
			return;
		}

		// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds with truncation:
		// 1,234,567,890 ticks becomes 123 s.
		int remainTimeToFullRecovery = Convert.ToInt32((FullRecoveryTime.Ticks - DateTime.Now.Ticks) / 10000000);	// ticks(100ナノ毎秒) を秒に変換
		if (0 > remainTimeToFullRecovery)
		{
			remainTimeToFullRecovery = 0;
		}
		// Example with a 120 s unit: 250 s to full gives 250 % 120 = 10 s to the next point. The
		// labels show "00：10" and "04：10".
		if (this.DisplayingRemainTime != remainTimeToFullRecovery % UnitRecoverySeconds || this.DisplayingRemainTimeToFullRecovery != remainTimeToFullRecovery)
		{
			// 表示を変更すべき
			this.DisplayingRemainTime = remainTimeToFullRecovery % UnitRecoverySeconds;
			this.DisplayingRemainTimeToFullRecovery = remainTimeToFullRecovery;

			this.SetLabel();
		}

		// バー更新
		int userAP = masterDataManager.Instance.UserStatus.playerInfo.Ap;
		// AP above the maximum is shown as full.
		if (userAP > this.apMax)
		{
			userAP = this.apMax;
		}
		if (this.ap != userAP)
		{
			this.ap = userAP;
			if ((bool)APBar) {
				APBar.Value = ap;
				APBar.ValueMax = apMax;
			}

			LogHelper.Log("APBar.Update() ap=" + ap + " fullRecovery=" + FullRecoveryTime);
		}

	}

	private void SetLabel()
	{
		if (LabelRemainTimeToNextRecovery)
		{
			// The date is only a carrier for hours, minutes and seconds. Hours wrap at 24, and the
			// default "mm：ss" format drops them, so 3725 s is shown as "02：05".
			DateTime dt_next = new DateTime(2000, 1, 1,
					   DisplayingRemainTime / (60 * 60) % 24,
					   DisplayingRemainTime / 60 % 60,
					   DisplayingRemainTime % 60);

			LabelRemainTimeToNextRecovery.text = dt_next.ToString(format);
		}
		if (LabelRemainTimeToFullRecovery)
		{
			DateTime dt_next = new DateTime(2000, 1, 1,
											DisplayingRemainTimeToFullRecovery / (60 * 60) % 24,
											DisplayingRemainTimeToFullRecovery / 60 % 60,
											DisplayingRemainTimeToFullRecovery % 60);
			LabelRemainTimeToFullRecovery.text = dt_next.ToString(format);
		}
	}


	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			// Values are reread when the app resumes, because the remaining time keeps running
			// while the app is paused.
			ReRead();
		}
	}
}
