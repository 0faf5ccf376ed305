/*
 * Displays one raid attack log entry, with the attacker's name, damage and chain count, and
 * removes itself later with a fade. SetData fills the labels and always starts the delayed
 * destroy, so with counter at 0 an item lasts about 5.5 s after being filled.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class UIPartsRaidAttackCutinItem : MonoBehaviour 
{
	[SerializeField]
	private UILabel Label_AttackerName = null;		//!< 攻撃者の名前

	[SerializeField]
	private UILabel Label_AttackerDamage = null;    //!< 攻撃者のスキル効果ダメージ

	[SerializeField]
	private TextMeshPro TMP_AttackerChainNum = null;

    private static int counter = 0;

    private Coroutine DestroyCoroutine;

    // Use this for initialization
    void Start () 
	{

	}

    //! イベント
    void OnDestroy()
    {
        if (DestroyCoroutine != null)
        {
            RsUtil.StopCoroutineSafe(RsSingleton<RaidBattleManager>.Instance, DestroyCoroutine);
        }
    }

    private IEnumerator DelayDestroy(int counter)
    {
        // With counter at 0 the wait is 5.2 s; each unit of counter adds 0.3 s.
        yield return new WaitForSeconds(5.2f + (counter * 0.3f));
        // Fades to transparent over 0.28 s; the following 0.3 s wait lets the fade finish before
        // the object is destroyed.
        TweenColor.Begin(gameObject, 0.28f, new Color(1f, 1f, 1f, 0f));
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
        counter = 0;
    }

    /// <summary>
    /// データをセットする
    /// </summary>
    /// <param name="attackLog"></param>
    public void SetData(uRaidbossAttackLogData attackLog)
	{
		if (Label_AttackerName != null)
		{
			Label_AttackerName.text = attackLog.nickname;
		}

		if (Label_AttackerDamage != null)
		{
			// Uses thousands separators, so damage 1234567 shows as 1,234,567.
			Label_AttackerDamage.text = string.Format("{0:#,0}", attackLog.damage);
		}
		// The chain number is toggled only when all three display fields are assigned; otherwise
		// its active state is left as it was.
		if(TMP_AttackerChainNum != null && Label_AttackerName!=null && Label_AttackerDamage !=null)
		{
			if(attackLog.chainCount >0)
			{
				TMP_AttackerChainNum.gameObject.SetActive(true);
				// The TextMeshPro <i> tag italicizes the count, so chainCount 1500 shows as an
				// italic 1,500.
				TMP_AttackerChainNum.text = string.Format("<i>{0:#,0}", attackLog.chainCount);
			}
			else
			{

				TMP_AttackerChainNum.gameObject.SetActive(false);
			}
		}
        
        RsUtil.StartCoroutineSafe(this, DelayDestroy(counter));
    }
}
