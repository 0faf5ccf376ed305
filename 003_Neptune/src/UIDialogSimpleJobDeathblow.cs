/*
 * Lists special moves for a job or for a single ability. Init reads the job id, ability id and
 * ability type from the shared statusWork, then creates one list row per matching ability in the
 * table. The touch object stays hidden until half a second after the dialog is shown.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSimpleJobDeathblow : UIDialog
{
    [SerializeField]
    private UICompositeToggle toggleAbilityType;
    [SerializeField]
    private UITable table;
    [SerializeField]
    private GameObject Obj_Touch;

    protected override IEnumerator Init()
    {
        //必殺技を作成
        int job_id = masterDataManager.statusWork.jobEditData.jobId;
        int ability_id = masterDataManager.statusWork.jobEditData.abilityId;
        AbilityData.eType ability_type = masterDataManager.statusWork.abilityEditData.editAbilityType;

        int index = 0;

        //ジョブ情報
        JobData job_data = masterDataManager.Instance.GetJobData(job_id);

        // The toggle is on for any type other than Action.
        toggleAbilityType.booleanValue = (ability_type != AbilityData.eType.Action);
        LogHelper.Log("(ability_type != AbilityData.eType.Action) = " + (ability_type != AbilityData.eType.Action));
        
        // A positive job id takes precedence, and all of the job's abilities of the chosen type
        // are added in the order GetAbilitySortUseLvList returns. Without a job, a positive
        // ability id shows that single ability with no job data, so no raid marker appears. If
        // neither id is positive the table stays empty.
        if (job_id > 0)
        {
            System.Collections.Generic.List<AbilityData> ability_data_list = masterDataManager.Instance.GetAbilitySortUseLvList(job_id);
            
            foreach( AbilityData ability_data in ability_data_list )
            {
                if (ability_data != null && ability_data.AbilityType == ability_type)
                {
                    UIPartsJobDeathblowList p = RsGUIManager.CreateUI<UIPartsJobDeathblowList>("UIPartsJobDeathblowList", table.gameObject, true);
                    p.SetData(ability_data, job_data);
                    index++;
                }
            }
            table.Reposition();
        }
        else if (ability_id > 0)
        {
            AbilityData ability_data = masterDataManager.Instance.GetAbilityData(ability_id);
            if (ability_data != null)
            {
                UIPartsJobDeathblowList p = RsGUIManager.CreateUI<UIPartsJobDeathblowList>("UIPartsJobDeathblowList", table.gameObject, true);
                p.SetData(ability_data, null);
            }
            table.Reposition();
        }

        Obj_Touch.SetActive(false);

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, TouchActiveCoroutine());
    }

    private IEnumerator TouchActiveCoroutine()
    {
        // The touch object comes back 0.5 s after showing, so taps are ignored during that time.
        yield return new WaitForSeconds(0.5f);
        Obj_Touch.SetActive(true);
    }

    void OnClick_Raid()
    {
        UIDialogMsg.ShowDialog("VSレイド必殺技", "レイドバトルに発動可能な必殺技です", UIDialog.CommandType.OK, (x) => { });
    }
}
