/*
 * Shows a job summary in which every label is built from the single JobId value, with fixed text
 * before or after it. ApplyParam writes all the labels. Start calls it once, and the JobId setter
 * calls it again only when the id really changes.
 */
using UnityEngine;

public class UIViewUserJobSummary : MonoBehaviour {

	[SerializeField]
	private UILabel	Label_JobName;
	[SerializeField]
	private UILabel	Label_JobDetail;
	[SerializeField]
	private UILabel	Label_NextLvExp;
	[SerializeField]
	private UILabel	Label_JobLevelType1;
	[SerializeField]
	private UILabel	Label_JobLevelType2;
	[SerializeField]
	private UILabel	Label_JobStatusPer1;
	[SerializeField]
	private UILabel	Label_JobStatusPer2;
	[SerializeField]
	private UILabel	Label_JobStatusPer3;
	[SerializeField]
	private UILabel	Label_JobStatusPer4;
	[SerializeField]
	private UIToggleGroup Toggle_Rank;

	// ユーザのTOPや今後アイコンになる予定のラベル
	[SerializeField]
	private UILabel	Label_UserAvatarName;
	[SerializeField]
	private UILabel	Label_UserAvatarDescription;

	// private _id
	private int		_id;

	public int	JobId
	{
		get{return _id;}
		set
		{
			// Assigning the current id again does nothing. Setting 0 before Start leaves the
			// labels untouched until Start runs ApplyParam.
			if( _id != value ){
				_id = value;
				ApplyParam();
			}
		}
	}

	void Start () {
	
		ApplyParam();
	}

	private void	ApplyParam()
	{
		// Each label is optional, and one left unassigned in the Inspector fails Unity's null
		// check and is skipped. For id 5 the percent labels below read "5%" and this one reads the
		// fixed prefix followed by 5.
		if( Label_JobName )
		{
			Label_JobName.text = "ジョブ名称" + _id;
		}

		if( Label_JobDetail )
		{
			Label_JobDetail.text = "ジョブの説明" + _id;
		}

		if( Label_NextLvExp )
		{
			Label_NextLvExp.text = _id.ToString();
		}

		if( Label_JobLevelType1 )
		{
			Label_JobLevelType1.text = "ジョブレベル" + _id;
		}

		if( Label_JobLevelType2 )
		{
			Label_JobLevelType2.text = "ジョブレベル" + _id;
		}

		if( Label_JobStatusPer1 )
		{
			Label_JobStatusPer1.text = _id + "%";
		}

		if( Label_JobStatusPer2 )
		{
			Label_JobStatusPer2.text = _id + "%";
		}

		if( Label_JobStatusPer3 )
		{
			Label_JobStatusPer3.text = _id + "%";
		}

		if( Label_JobStatusPer4 )
		{
			Label_JobStatusPer4.text = _id + "%";
		}
		if( Toggle_Rank ) {
			// The rank toggle is set to index 2 whatever the id is.
			Toggle_Rank.indexValue = 2;
		}

		if( Label_UserAvatarName )
		{
			Label_UserAvatarName.text = "アバター名" + _id;
		}


		if( Label_UserAvatarDescription )
		{
			Label_UserAvatarDescription.text = "アバター説明" + _id;
		}
	}
}
