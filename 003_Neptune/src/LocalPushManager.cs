/*
 * Keeps local notifications keyed by string id and reschedules all of them on each change.
 * LocalPushSend records an entry, cancels every scheduled notification, and sends each stored
 * entry again with its remaining seconds. When the app pauses, an AP-recovery notice is scheduled,
 * and on resume every notification is cleared. Quitting also schedules the AP notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPushManager : RsSingleton<LocalPushManager>
{
    private class LocalPushData
    {
        /// <summary>
        /// Target time of day, used only for the 60-second duplicate check.
        /// </summary>
        public System.DateTime push_time;
        public int second;
    	public double now_time;
    	public string body;
    };

    private Dictionary<string, LocalPushData> push_dic = new Dictionary<string, LocalPushData>();
    
    public void LocalPushSend(string id, string body, int second)
    {
        var tmp = new LocalPushData();
        tmp.second = second;
        tmp.now_time = System.DateTime.Now.TimeOfDay.TotalSeconds;
        tmp.body = body;
        // A tick is 100 ns, so seconds × 10,000,000 gives ticks, added to the current time of day.
        tmp.push_time = new System.DateTime(second * 10000000L + System.DateTime.Now.TimeOfDay.Ticks);
        if (push_dic.ContainsKey(id))
        {
            System.TimeSpan ts = push_dic[id].push_time-tmp.push_time;
            // A request for the same id whose target is within 60 seconds of the stored one is
            // ignored, and the earlier schedule is kept.
            if (System.Math.Abs(ts.TotalSeconds) < 60)
            {
                return;
            }
        }

        push_dic[id] = tmp;
        Neptune.Push.NpPush.CancelAllLocalNotifications();
        foreach (KeyValuePair<string, LocalPushData> kvp in push_dic)
        {
            // Seconds since the entry was recorded, measured by time of day. ll is the time left.
            // An expired entry is not sent but stays in the dictionary.
            int now = (int)(System.DateTime.Now.TimeOfDay.TotalSeconds) - (int)(kvp.Value.now_time);
            int ll = kvp.Value.second - now;
            if (ll > 0)
            {
                Neptune.Push.NpPush.LocalPushSendRequestCode(kvp.Value.body, 0,ll, 1);
            }
                
        }
    }

    public void LocalPushAllOff()
    {
        push_dic.Clear();
        Neptune.Push.NpPush.CancelAllLocalNotifications();
    }

    private void LocalPushSendAp()
    {
        if(masterDataManager.Instance == null)
        {
            return; // 起動の過程
        }

        Debug.LogWarning("@@@@@@ LocalPushSendAp : OK1.1");
        var Login = masterDataManager.Instance.UserLogin;
        if(Login == null)
            return ;

        Debug.LogWarning("@@@@@@ LocalPushSendAp : OK1.2");
        uOptionData optionList = Login.optionList;
        if(optionList == null)
            return ;    

        Debug.LogWarning("@@@@@@ LocalPushSendAp : OK1.3");
        // 0 means the player has AP recovery notices switched off.
        if(optionList.pushApRecover == 0)
            return;

        var status = masterDataManager.Instance.UserStatus;
        if(status == null)
            return;
        if(status.playerInfo == null)
            return ;

        var ap = status.playerInfo.Ap;
        var apMax = status.playerInfo.staminaMax;
        if( ap >= apMax )
            return;

        // Example: Ap 10, max 50 and 180 seconds per unit give 40 × 180 = 7200 seconds.
        int seconds = (apMax - ap)*masterDataManager.Instance.ApUnitRecoverySeconds;
        var msg = masterDataManager.Instance.MessageForKey("AP_RECOVERED");
        LocalPushSend("APRECOVER", msg, seconds);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            LocalPushSendAp();
        }
        else
        {
            LocalPushAllOff();
        } 
    }

    void OnApplicationQuit()
    {
        LocalPushSendAp();
    }
}
