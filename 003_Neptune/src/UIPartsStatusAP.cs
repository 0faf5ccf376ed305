/*
 * Shows the player's current AP from masterDataManager on a progress bar, a count label and, if
 * assigned, the older block gauge; UpdateStatusAP reads the values and SetAP draws them.
 */
using UnityEngine;

public class UIPartsStatusAP : MonoBehaviour
{
	[Header("----- ----- ※旧レイアウトです. apBarを使用してください ----- -----")]
	[SerializeField] private UISprite[] apBlockList;
    [SerializeField] private UILabel labelAPNum;
    [SerializeField] private UIProgressBar apBar;
	private int m_preAP;
	private int m_maxAP;

	public void UpdateStatusAP()
	{
		m_preAP = masterDataManager.Instance.UserStatus.playerInfo.stamina;
        // Negative stamina is shown as 0.
        if (m_preAP < 0) m_preAP = 0;
		m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;

		SetAP();
	}

	private void SetAP()
	{
        if(apBar)
        {
            // The fill is the AP ratio clamped to 0..1: 30 of 60 gives 0.5, and AP above maximum
            // still shows a full bar.
            apBar.value = Mathf.Clamp01((float)m_preAP / (float)m_maxAP);
        }
		
        if (apBlockList != null)
        {
            for (int i = 0; i < apBlockList.Length; ++i)
            {
                // Uses the same three-layer block rules as the quest status panel: for 15 AP,
                // blocks 0 to 4 are green and the rest on; for 8 AP, blocks 0 to 7 are on.
                if (m_preAP > 20)
                {
                    if (i + 20 < m_preAP)
                    {
                        // オレンジが付いてたら骸ですよー
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_Orange";
                    }
                    else
                    {
                        // そうじゃないときはグリーンに戻ります
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_Green";
                    }
                }
                else if (m_preAP > 10)
                {
                    if (i + 10 < m_preAP)
                    {
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_Green";
                    }
                    else
                    {
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_On";
                    }

                }
                else
                {
                    if (i < m_preAP)
                    {
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_On";
                    }
                    else
                    {
                        apBlockList[i].spriteName = "CommonUI01_AP_Gauge_Off";
                    }
                }
            }
        }

		if( labelAPNum != null )
		{
			labelAPNum.text = m_preAP + "/" + m_maxAP;
		}
	}
}
