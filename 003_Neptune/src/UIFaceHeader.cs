/*
 * Top header showing user summary, money, level and the AP and BP bars. OnUpdateUI refreshes them
 * on show, on enable, on resume from pause and after a shop visit. It also runs in LateUpdate
 * whenever master data raises IsChangedFaceHeader, and this class clears that flag afterwards.
 * Most click handlers wait for all master data, then open the status or my page screen, the menu,
 * the rank popup or a recovery dialog.
 */
using UnityEngine;
using System.Collections;

public class UIFaceHeader : UIFace
{

	// ========================================================================================

	[SerializeField]
	public UILabel UserName;

	[SerializeField]
	public UILabel GameMoney;

	[SerializeField]
	public UILabel Level;

	[SerializeField]
	public UIViewUserSummary viewUserSummary;

	// AP
	[SerializeField]
	public UIPartsAPBar APBar;

	// BP
	[SerializeField]
	public UIPartsBPBar BPBar;

	// ========================================================================================

	protected override System.Collections.IEnumerator Init()
	{
		yield return null;
	}

	protected override void OnShow()
	{
		base.OnShow();

		OnUpdateUI();
	}

	/// <summary>
	/// Reactivating the header object refreshes it even without a call to OnShow.
	/// </summary>
	void OnEnable()
	{
		OnUpdateUI();
	}

	private void OnUpdateUI()
	{
		// The summary view is only flagged as changed here, while both bars re-read their values
		// at once.
		viewUserSummary.changed = true;
		APBar.ReRead();
		BPBar.ReRead();
	}

	// ========================================================================================

	/// <summary>
	/// Instance.
	/// </summary>
	private static UIFaceHeader instance;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static UIFaceHeader Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = GameObject.Find("UIFaceHeader");
				if(go != null)
				{
					instance = go.GetComponent<UIFaceHeader>();
					if(instance == null)
					{
						LogHelper.LogWarning("An instance of " + typeof(UIFaceHeader) + 
						          " is needed in the scene, but there is none.");
					}
				}
			}
			return instance;
		}
	}

	protected override void OnLateUpdate()
	{
		// The flag is cleared only after the refresh, so each change raised elsewhere is picked up
		// once on the next LateUpdate.
		if (masterDataManager.Instance.IsChangedFaceHeader)
		{
			OnUpdateUI();
			masterDataManager.Instance.IsChangedFaceHeader = false;
		}
	}

	//===============================
	// ステータスボタンのクリック
	//-------------------------------
	private void OnClick_MyStatus()
	{
		masterDataManager.WaitForLoadMaster(masterDataManager.LoadMasterType.ALL, delegate ()
		{
			// From my page this opens the status screen; from any other screen it returns to my
			// page, so a second tap is needed to reach status.
			if (RsGUIManager.CurrentScreenId == "UIScreenMyPage")
			{
				RsGUIManager.ReqScreen("UIScreenMyStatus", true);
			}
			else
			{
				//マイページ
				UISupporter.ReqScreenMyPage();
			}
		});
	}

	/// <summary>
	/// Onclicks the menu.
	/// </summary>
	private void OnClick_Menu()
	{
		masterDataManager.WaitForLoadMaster(masterDataManager.LoadMasterType.ALL, delegate ()
		{
			RsGUIManager.ReqDialog("Others/UIDialogMenu", true);
		});
	}
	

	//===============================
	// ユーザーランキングのクリック
	//-------------------------------

	/// <summary>
	/// Onclicks the home rank.
	/// </summary>
	private void OnClick_HomeRank()
	{
		masterDataManager.WaitForLoadMaster(masterDataManager.LoadMasterType.ALL, delegate ()
		{
			RsGUIManager.ReqDialog("UIDialogHomeRankPopup", true);
		});
	}

	/// <summary>
	/// Onclick_RecoverAP
	/// </summary>
	private void OnClick_RecoverAP() {
		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate() { 
			// No dialog opens while AP is full. The dialog's fields are set after it is requested.
			// Its close callback re-reads the AP bar whatever the result, and
			// RecoverySuccessAction flags the summary as changed.
			if (masterDataManager.Instance.IsFullApLife == true)
			{
				return;
			}

			UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery", false, delegate( int result )
			{
				APBar.ReRead();
			});
			dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.None;
			dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.AP;
			dialog.PointNotEnoughFlg = false;
			dialog.RecoverySuccessAction = OnRecover_AP;
		});
	}

	/// <summary>
	/// Onclick_RecoverAPComplete
	/// </summary>
	private void OnRecover_AP() {
        viewUserSummary.changed = true;
	}


	/// <summary>
	/// OnClick_RecoverBP
	/// </summary>
	private void OnClick_RecoverBP() {
		// Mirrors OnClick_RecoverAP for BP, using IsFullBpLife, the BP item category and the BP
		// bar.
		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate() { 
			if (masterDataManager.Instance.IsFullBpLife == true)
			{
				return;
			}

			UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery", false, delegate( int result )
			{
				BPBar.ReRead();
			});
			dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.None;
			dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
			dialog.PointNotEnoughFlg = false;
			dialog.RecoverySuccessAction = OnRecover_BP;
		});
	}

	/// <summary>
	/// Onclick_RecoverBPComplete
	/// </summary>
	private void OnRecover_BP() {
        viewUserSummary.changed = true;
	}


	//===============================
	// ゲームマネーのクリック.
	//-------------------------------

	/// <summary>
	/// Onclick game money.
	/// </summary>
	private void OnClick_Shop()
	{
		UISupporter.OnClick_ToShop( delegate()
		{
			OnUpdateUI();
		});
	}

	/// <summary>
	/// ランクのクリック.
	/// </summary>
	private void OnClick_Rank()
	{
		// Stores the player's own user id as the profile target and then opens the common profile
		// dialog; unlike most handlers it does not wait for master data.
		masterDataManager.profileWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile", true );
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// The header refreshes when the app resumes, with pauseStatus false, and not when it
		// pauses.
		if (!pauseStatus)
		{
			OnUpdateUI();
		}
	}
}
