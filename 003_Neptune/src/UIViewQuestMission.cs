using UnityEngine;


public class UIViewQuestMission : MonoBehaviour {

    [SerializeField] protected UILabel missionLabel;
    [SerializeField] protected UIProgressBar progressBar;
    [SerializeField] protected UILabel progressLabel;
	public virtual void Boot(int missionId, int progress)
    {
		// Find returns null when no mission has this id.
		var missionData = masterDataManager.Instance.MasterQuestMissionList.Find(x => {return x.QuestMissionId==missionId;});
		missionLabel.text = "クエスト" + missionData.Description;
		// progress is a percentage: 45 fills the bar to 0.45 and the label shows "45".
		progressBar.value = progress / 100f;
		progressLabel.text = progress.ToString();
    }

}
