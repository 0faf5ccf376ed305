using UnityEngine;

/// <summary>
/// One job of the tutorial's job choice: the job's name, its picture and a comment. isLoaded is
/// set once the picture has arrived.
/// </summary>
public class UIPartsTutorialJobSelect : MonoBehaviour
{
	[SerializeField]	private	UILabel		labelJobName;	//! ジョブ名
	[SerializeField]	private	UILabel		labelComment;	//! 説明
	[SerializeField]	private	UITexture	textureJob;		//! ジョブ画像

	private int jobId;

	public bool isActive
	{
		get { return gameObject.activeInHierarchy; }
	}

	public bool isLoaded { get; private set; }

	public void Initialize(int _jobId, string _comment)
	{
		jobId = _jobId;
		JobData jobData = masterDataManager.Instance.GetJobData(_jobId);
		if (labelJobName != null && jobData != null) labelJobName.text = jobData.JobName;
		if (labelComment != null) labelComment.text = _comment;
		UpdateUITexture();
	}

	/// <summary>
	/// ジョブ画像を読み込み直す
	/// </summary>
	public void UpdateUITexture()
	{
		isLoaded = false;
		RsSingleton<RsAssetManager>.Instance.LoadJobImageAsync(jobId, true, (Texture2D x) =>
		{
			if (textureJob != null) textureJob.mainTexture = x;
			isLoaded = true;
		});
	}
}
