/*
 * Guild battle header. Its serialized views and labels are exposed through read-only properties so
 * other code can fill in the game situation, timer, mode and team names. Taps on the ally and
 * enemy member areas are forwarded to the ActOnClick_OpenAllyMembers and
 * ActOnClick_OpenEnemyMembers actions, which other code assigns.
 */
using System;
using UnityEngine;
using Gsc.Network.Message;

/// <summary>
/// ギルドバトルのヘッダー
/// </summary>
public class UIFaceGuildBattleHeader : UIFace
{
	[SerializeField]
	private UIViewGuildBattleGameSituation viewGameSituation;
	public UIViewGuildBattleGameSituation ViewGameSituation { get { return viewGameSituation; } }

	[SerializeField]
	private UIPartsCountDownTimer cdTimer;
	public UIPartsCountDownTimer CdTimer { get { return cdTimer; } }

	[SerializeField]
	private UILabel tmPro_Mode;
	public UILabel TMPro_Mode { get { return tmPro_Mode; } }

	[SerializeField]
	private UILabel labelMyTeamName;
	public UILabel LabelMyTeamName { get { return labelMyTeamName; } }

	[SerializeField]
	private UILabel labelEnemyTeamName;
	public UILabel LabelEnemyTeamName { get { return labelEnemyTeamName; } }

	[HideInInspector]
	public Action ActOnClick_OpenAllyMembers;
	[HideInInspector]
	public Action ActOnClick_OpenEnemyMembers;

	// ========================================================================================

	/// <summary>
	/// Instance.
	/// </summary>
	private static UIFaceGuildBattleHeader instance;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static UIFaceGuildBattleHeader Instance
	{
		get
		{
			// Same lazy lookup as the other faces: it finds the object named
			// UIFaceGuildBattleHeader once and caches its component, and returns null silently
			// when that object is absent.
			if(instance == null)
			{
				GameObject go = GameObject.Find("UIFaceGuildBattleHeader");
				if(go != null)
				{
					instance = go.GetComponent<UIFaceGuildBattleHeader>();
					if(instance == null)
					{
						LogHelper.LogWarning("An instance of " + typeof(UIFaceGuildBattleHeader) + 
											 " is needed in the scene, but there is none.");
					}
				}
			}
			return instance;
		}
	}

	// ================================================================================
	// callback
	// ================================================================================
	private void OnClick_OpenAllyMembers()
	{
		// A tap made while no action is assigned is ignored.
		if (this.ActOnClick_OpenAllyMembers != null)
		{
			this.ActOnClick_OpenAllyMembers();
		}
	}
	private void OnClick_OpenEnemyMembers()
	{
		if (this.ActOnClick_OpenEnemyMembers != null)
		{
			this.ActOnClick_OpenEnemyMembers();
		}
	}
}
