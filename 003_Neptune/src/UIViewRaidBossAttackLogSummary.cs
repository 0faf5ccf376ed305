/*
 * Renders one row of a raid boss attack log: the attacker's avatar, the attacker's name with the
 * action used, the relative time and the date, the damage, and an optional chain count. Setting
 * UserAttackLogData triggers the redraw.
 */
using UnityEngine;

using TMPro;

public class UIViewRaidBossAttackLogSummary : MonoBehaviour {
	[SerializeField]
	protected UITexture			textureJobIcon;
	[SerializeField]
	protected UILabel			labelUserName;
	[SerializeField]
	protected UILabel			labelAttackTime;
	[SerializeField]
	protected UILabel			labelAttackDate;
	[SerializeField]
	protected UILabel			labelDamageNum;
	[SerializeField]
	protected GameObject		objChain;
	[SerializeField]
	protected TextMeshPro		tmpChainNum;

    uRaidbossAttackLogData m_userAttackLogData;
    public uRaidbossAttackLogData UserAttackLogData
    {
        get
        {
			return m_userAttackLogData;
        }

        set
        {
			// The redraw runs only when the new value compares unequal by !=, so assigning the
			// same record again does nothing.
			if(m_userAttackLogData != value){

				m_userAttackLogData = value;
				
				ApplyParam();
			}
        }
    }
    // ------------------------------------------------------------
    void ApplyParam()
    {
		if (textureJobIcon) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(m_userAttackLogData.jobAvatarId,
				( Texture2D x ) => {
				textureJobIcon.mainTexture = x;
				});
		}

        if (labelUserName)
        {
          AbilityData abilityData = masterDataManager.Instance.GetAbilityData( m_userAttackLogData.skillId );
          string actionName = null;
          // A missing ability, ability id 0, or a normal attack all show the fixed generic action
          // word instead of an ability title.
          if ( abilityData == null 
            || abilityData.AbilityId == 0 
            || abilityData.IsNormalAttack )
          {
            actionName = "攻撃";
          }
          else
          {
            actionName = abilityData.AbilityTitle;
          }
                // The square-bracket hex codes are NGUI colour tags, and [-] ends each colour. The
                // nickname and the action name get different colours.
                labelUserName.text = string.Format("[ffaa00]{0}[-]の[ffd200]{1}[-]", m_userAttackLogData.nickname, actionName);
        }

        if(labelAttackTime)
        {
			labelAttackTime.text = UtilsOmega.ToHowMenyAgoFormat(m_userAttackLogData.createTime);
        }

		if(labelAttackDate != null)
		{
			labelAttackDate.text = UtilsOmega.ToTimeFormat(m_userAttackLogData.createTime,"M/d H:mm");
		}

        if (labelDamageNum)
        {
			labelDamageNum.text = string.Format("{0:#,0}", m_userAttackLogData.damage) + "ダメージ";
        }

		// The chain marker is shown only for a positive chainCount. In the else branch the number
		// text is left as it was, and only its container is hidden.
		if (m_userAttackLogData.chainCount > 0) {
			if (objChain) {
				objChain.SetActive(true);
			}
			if (tmpChainNum) {
				tmpChainNum.text = string.Format("{0:#,0}",m_userAttackLogData.chainCount);
			}
		}
		else {
			if (objChain) {
				objChain.SetActive(false);
			}
		}
    }
}
