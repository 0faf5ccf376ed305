/*
 * Shows the current chain count with a countdown to its time limit. Boot hides the part unless the
 * info is present, the count is above zero and the limit is still in the future. When all three
 * hold, it shows the count (1200 as "1,200"), sets the timer's end time and hooks FinishCallback
 * to the timer.
 */
using System;
using UnityEngine;

public class UIPartsRaidChain : MonoBehaviour 
{
    [SerializeField]
    public TMPro.TextMeshPro tmpChainNum;

    [SerializeField]
    private UIPartsCountDownTimer timer;

    [NonSerialized]
    public uRaidbossInfo UserRaidbossInfo;

    public bool WaitFlg = true;

    public void Boot()
    {
        if ( UserRaidbossInfo == null || UserRaidbossInfo.userRaidbossData == null )
        {
            gameObject.SetActive(false);
            return;
        }

        if( 0 < UserRaidbossInfo.userRaidbossData.chainCount && UserRaidbossInfo.ChainLimitTime > DateTime.Now )
        {
            gameObject.SetActive(true);
            tmpChainNum.text = String.Format("{0:#,0}", UserRaidbossInfo.userRaidbossData.chainCount);

            // 連鎖の制限時間を設定
            timer.SetEndTime(UserRaidbossInfo.ChainLimitTime);

	        // カウントダウン終了時の処理
	        timer.CountdownFinishCallback = FinishCallback;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    // 連鎖表示中断
    public void FinishCallback()
    {
        // Hides the part at timeout only if the boss was not defeated and WaitFlg is still set;
        // clearing WaitFlg keeps the chain visible. Boot hooks this callback only after checking
        // the info for null.
        if ( UserRaidbossInfo.userRaidbossData.winFlg == false && WaitFlg )
        {
            gameObject.SetActive(false);
        }
    }
}
