/*
 * Shows either the master or the extra bonus object for a job and hands the job and avatar ids to
 * the summary view on that object.
 */
using UnityEngine;

/// <summary>
/// 職業情報画面用
/// </summary>
public class UIPartsMasterBonusItemList : MonoBehaviour
{

    public enum TYPE : int
    {
        MASTER = 0,         //マスターボーナス
        EXTRA,              //エクストラボーナス
    };

    [SerializeField] private GameObject Obj_MasterBonus;    //マスター
    [SerializeField] private GameObject Obj_ExtraBonus;     //エクストラ

    void Start()
    {
    }

    //自分で動いてもらう様に現在は全部引数で指定しておく
    /// <summary>
    /// JobLvに対応したボーナス情報を表示する
    /// </summary>
    /// <param name="Type"></param>
    public void SetBonus( TYPE Type, int JobId, int JobAvatarId)
    {
        // Each type turns its own object on and the other off, then passes JobId and JobAvatarId
        // to the UIViewMyJobSummary on the shown object. Missing objects are skipped, but the
        // shown object must carry that component.
        switch (Type)
        {
            case TYPE.MASTER:
                if (Obj_MasterBonus != null)
                {
                    Obj_MasterBonus.SetActive(true);
                    Obj_MasterBonus.GetComponent<UIViewMyJobSummary>().SetJobAndAvatarId(JobId,JobAvatarId);
                }
                if (Obj_ExtraBonus != null) { Obj_ExtraBonus.SetActive(false); }
                break;
            case TYPE.EXTRA:
                if (Obj_MasterBonus != null) {  Obj_MasterBonus.SetActive(false); }
                if (Obj_ExtraBonus != null)
                {
                    Obj_ExtraBonus.SetActive(true);
                    Obj_ExtraBonus.GetComponent<UIViewMyJobSummary>().SetJobAndAvatarId(JobId,JobAvatarId);
                }
                break;
        }
    }
}
