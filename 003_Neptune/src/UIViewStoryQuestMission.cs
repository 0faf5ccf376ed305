/*
 * Fills a story quest mission row: its message, episode number and progress bar. Boot looks up the
 * mission by id in the story mission master list; if no mission matches, it logs a warning and
 * leaves the labels unchanged.
 */
using UnityEngine;

public class UIViewStoryQuestMission : UIViewQuestMission
{
    [SerializeField]
    private UILabel messageLabel;
    //============================================================
    // implement abstract method

    public override void Boot(int missionId, int progress)
    {
        StoryQuestMissionData missionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find((x) =>
        {
            return x.StoryQuestMissionId == missionId;
        });

        if (missionData != null)
        {
            messageLabel.text = missionData.BlinkMessage;

            // Priorityが話数だった
            this.missionLabel.text = "第" + missionData.Priority + "話";
            // progress is a percentage, e.g. 45 sets the bar to 0.45.
            progressBar.value = progress/100.0f;
            progressLabel.text = progress.ToString();
        }//if
        else
        {
            LogHelper.LogWarning(@"@@@@@ Boot : missionId = " + missionId + ", progress = " + progress);
        }//else
    }

}
