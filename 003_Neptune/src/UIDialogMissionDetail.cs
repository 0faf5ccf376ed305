/*
 * Shows one mission's name and progress in a dialog: Boot stores the mission data, then Init reads
 * it to fill the labels and bring the canvas in, and OnShown starts the fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogMissionDetail : UIDialog {

    uMissionListData MissionData;

    [SerializeField] UICanvasWidgetBase canvas;

    [SerializeField] UILabel Label_MissionName;
    [SerializeField] UILabel Label_MissionValues;

    protected override IEnumerator Init()
    {
        Label_MissionName.text = MissionData.missionName;
        // Uses thousands separators, so 1234 and 5000 show as "1,234/5,000"; Boot must have run
        // first, since MissionData is read without a null check.
        Label_MissionValues.text = string.Format("{0:#,0}/{1:#,0}", MissionData.actionValue, MissionData.needValue);

        canvas.CanvasIn();

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    public void Boot(uMissionListData _missionData)
    {
        MissionData = _missionData;
    }
}
