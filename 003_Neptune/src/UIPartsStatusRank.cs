/*
 * Shows the player's level and places the raw experience on a bar whose range runs from the
 * current level's experience threshold to the next level's.
 */
using UnityEngine;

public class UIPartsStatusRank : MonoBehaviour {

    [SerializeField] private UILabel labelRnak;
    [SerializeField] private UIBar barExp;

	private int m_preRank;
	private int m_preExp;

    public void UpdateStatusRank()
	{
		m_preRank = masterDataManager.Instance.UserStatus.playerInfo.level;
		m_preExp = masterDataManager.Instance.UserStatus.playerInfo.exp;
		
		// 経験値ゲージ(exp)
		SetExpBar( m_preExp );
	}

	public void SetExpBar( float x )
	{
		if (labelRnak != null) {
			labelRnak.text = m_preRank.ToString ();
		}

		// 経験値周りの材料
		UserExperienceData before = masterDataManager.Instance.GetUserExperienceData( m_preRank );
		UserExperienceData after = masterDataManager.Instance.GetUserExperienceData( m_preRank + 1 );

		barExp.ValueMin = before.ExperienceNum;
		barExp.ValueMax = after.ExperienceNum;

		UpdateExpBar( x );
	}

	private void UpdateExpBar( float x ) {
		// Value is the total experience, not an offset, because the bar's min and max are the
		// absolute thresholds.
		barExp.Value = x;
	}
}
