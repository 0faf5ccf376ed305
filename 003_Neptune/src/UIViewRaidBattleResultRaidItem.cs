/*
 * Shows one raid boss's result after a battle: the boss icon, its result thumbnail, name, level,
 * HP text and gauge, and a clear toggle. Assigning RaidAttackData stores the record and at once
 * fills every wired widget from it and from the boss's master data. Update then counts the
 * remaining time down each frame, but only after data is set, only on a loss, and only when a time
 * label exists. The fields escapeTime, startTime and isSetData are what ApplyParam and Update
 * share.
 */
using UnityEngine;

public class UIViewRaidBattleResultRaidItem : MonoBehaviour
{
	[SerializeField]
	private UITexture textureRaidIcon;
	[SerializeField]
	private UITexture textureRaidResult;
	[SerializeField]
	private UILabel labelRaidName;
	[SerializeField]
	private UILabel labelRaidLv;
	[SerializeField]
	private UILabel Label_HpAndMax;
	[SerializeField]
	private UIPartsGauge gaugeHP;
	[SerializeField]
	private UICompositeToggle toggleClear;
	[SerializeField]
	private UILabel labelTime;

	/// <summary>
	/// escapeTime holds the seconds left and startTime the whole-second Time.time at which they
	/// were last counted. Update advances both together.
	/// </summary>
	private long escapeTime;
	private int startTime;
	/// <summary>
	/// Update reads m_RaidAttackData, so it stays idle until ApplyParam has run at least once.
	/// </summary>
	private bool isSetData = false;

  // ------------------------------------------------------------
  uRaidbossAttack m_RaidAttackData;
  /// <summary>
  /// Every assignment redraws the view, including an assignment of the same record again.
  /// </summary>
  public uRaidbossAttack RaidAttackData
  {
    get
    {
      return m_RaidAttackData;
    }

    set
    {
      m_RaidAttackData = value;

      ApplyParam();
    }
  }
  
  // ------------------------------------------------------------
  void ApplyParam()
  {
		// Master data for the boss, keyed by the raidbossId from the battle result; only the
		// display name is read from it.
		RaidbossData masterRaidbossData = masterDataManager.Instance.GetRaidbossData(m_RaidAttackData.battleResult.userRaidbossData.raidbossId);

		// Both branches load the same icon and thumbnail. On a win the clear toggle is set and no
		// timer is shown. On a loss the toggle is cleared and the countdown starts from
		// limitSecond.
		if (m_RaidAttackData.battleResult.winFlg) {
			if(textureRaidIcon){
				RsSingleton<RsAssetManager>.Instance.LoadRaidbossIconAsync(m_RaidAttackData.battleResult.userRaidbossData.raidbossId,
					( Texture2D x ) => {
						textureRaidIcon.mainTexture = x;
					});
			}
			if (textureRaidResult) {
				RsSingleton<RsAssetManager>.Instance.LoadRaidbossResultThumbMaterialAsync(m_RaidAttackData.battleResult.userRaidbossData.raidbossId, 
					( Material x ) => {
						textureRaidResult.material = x;
					});
			}
			if (toggleClear) {
				toggleClear.booleanValue = true;
			}
		}
		else {
			if(textureRaidIcon){
				RsSingleton<RsAssetManager>.Instance.LoadRaidbossIconAsync(m_RaidAttackData.battleResult.userRaidbossData.raidbossId,
					( Texture2D x ) => {
						textureRaidIcon.mainTexture = x;
					});
			}
			if (textureRaidResult) {
				RsSingleton<RsAssetManager>.Instance.LoadRaidbossResultThumbMaterialAsync(m_RaidAttackData.battleResult.userRaidbossData.raidbossId, 
					( Material x ) => {
						textureRaidResult.material = x;
					});
			}
			if (toggleClear) {
				toggleClear.booleanValue = false;
			}
			if (labelTime) {
				escapeTime = m_RaidAttackData.limitSecond;
				startTime = (int)Time.time;
				// Seconds become HH:MM:SS; for example 3725 gives 3725/3600=1, (3725/60)%60=2 and
				// 3725%60=5, so "01:02:05".
				labelTime.text = string.Format("{0:D2}",escapeTime/3600) + ":" + string.Format("{0:D2}",(escapeTime/60)%60) + ":" + string.Format("{0:D2}",escapeTime%60);
			}
		}

		if (labelRaidName) {
			labelRaidName.text = masterRaidbossData.RaidbossName;
		}
		if (labelRaidLv) {
			labelRaidLv.text = string.Format("Lv.{0}",m_RaidAttackData.battleResult.userRaidbossData.raidbossLevel);
		}

		if (Label_HpAndMax) {
			Label_HpAndMax.text = string.Format("{0:#,0}/{1:#,0}",m_RaidAttackData.battleResult.userRaidbossData.raidbossHp,m_RaidAttackData.battleResult.userRaidbossData.raidbossMaxHp);
		}
		if (gaugeHP) {
			gaugeHP.GaugeNum = m_RaidAttackData.battleResult.userRaidbossData.raidbossHp;
			gaugeHP.GaugeMax = m_RaidAttackData.battleResult.userRaidbossData.raidbossMaxHp;
		}
		isSetData = true;
  }

	void Update(){
		if (!labelTime) {
			return;
		}
		if (!isSetData) {
			return;
		}
		// A won battle has no countdown, so the label keeps whatever it last showed.
		if (m_RaidAttackData.battleResult.winFlg) {
			return;
		}

		//残り時間
		if (escapeTime >= 0 && startTime < (int)Time.time) {
			// Subtracts the whole seconds elapsed since the last tick, for example startTime 10
			// and Time.time 12.3 take off 2. Once escapeTime drops below zero the outer check
			// stops all further updates.
			escapeTime += startTime - (int)Time.time;
			startTime = (int)Time.time;
			if (escapeTime >= 0) {
				escapeTime = escapeTime < 0 ? 0 : escapeTime;
				labelTime.text = string.Format("{0:D2}",escapeTime/3600) + ":" + string.Format("{0:D2}",(escapeTime/60)%60) + ":" + string.Format("{0:D2}",escapeTime%60);
			}
		}
	}
}
