/*
 * Fills an avatar summary panel from the master data for AvatarId. It sets the background toggle,
 * hides the job level and experience widgets, shows the acquisition conditions and writes the name
 * and fixed property texts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIViewAvatarSummary : MonoBehaviour
{
	[SerializeField]
	private UILabel				labelRank;
	[SerializeField]
	private UITable				tableJlv;
	[SerializeField]
	private UILabel				labelJlv;
	[SerializeField]
	private UILabel				labelJlvMax;

	[SerializeField]
	private UILabel				labelName;

	[SerializeField]
	private UILabel				labelNextExpMess;
	[SerializeField]
	private UILabel				labelNextExp;
	[SerializeField]
	private UIProgressBar		progressBarExp;

	[SerializeField]
	private UILabel				labelAcquisitionConditions;
	
	[SerializeField]
	private	List<UILabel>	labelProperty;
	[SerializeField]
	private	List<UILabel>	labelStep;

	[SerializeField]
	private UICompactToggle		toggleMainBG;
	[SerializeField]
	private int					avatarId;
	/// <summary>
	/// Setting this refreshes the panel at once; a value set only on the serialized field does not
	/// refresh until ApplyParam is called.
	/// </summary>
	public int AvatarId
	{
		get { return avatarId; }
		set
		{
			avatarId = value;
			ApplyParam();
		}
	}

	public void ApplyParam()
	{
		// Master data is fetched by AvatarId and its JobAvatarTitle fills the name label. Widgets
		// that aren't assigned are skipped by the null checks.
		JobAvatarData workJobAvatarData = masterDataManager.Instance.GetJobAvatarData(AvatarId);
		uJobAvatarListData workUserJobAvatarList = null;

		// 所有
		if ( workUserJobAvatarList != null )
		{
			if (toggleMainBG)	{ toggleMainBG.actived = true; }
		}
		// 未所有
		else
		{
			if (toggleMainBG)	{ toggleMainBG.actived = false; }

			if (tableJlv)				{ tableJlv.gameObject.SetActive(false); }

			if (labelNextExpMess)		{ labelNextExpMess.gameObject.SetActive(false); }
			if (labelNextExp)			{ labelNextExp.gameObject.SetActive(false); }
			if (progressBarExp)			{ progressBarExp.gameObject.SetActive(false); }

			if (labelAcquisitionConditions)	{ labelAcquisitionConditions.enabled = true; }

		}
			if( labelName )				{ labelName.text			= workJobAvatarData.JobAvatarTitle; }
		// 加算ステータスの掛け率
		if ((labelProperty.Count) > 0)
		{
			// Indices 0 to 3 are written whenever the list is not empty, so a non-empty list must
			// hold at least four labels.
			if (labelProperty[0])	labelProperty[0].text = "物攻&魔攻 50%UP";
			if (labelProperty[1])	labelProperty[1].text = "物攻 200%DOWN";
			if (labelProperty[2])	labelProperty[2].text = "魔攻 400%DOWN";
			if (labelProperty[3])	labelProperty[3].text = "物攻&魔攻 80%UP";
		}
	}
}
