/*
 * Drives one cell of a job avatar selection list. Initialize stores the index and ids, decides
 * whether the avatar is shown and clickable, and sets the special mark. SetCallbackOnClickList
 * lets the owner learn which index was tapped. SetSelect and ForcedNewMarkOff turn off the NEW
 * mark and send a hidden batch of an avatar show request and an avatar show list request. A press
 * opens the detail dialog for the stored avatar id.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsJobAvatarSelect : MonoBehaviour
{
	public enum CONDITION
	{
		LOCK,
		OPEN,
	}

	// 獲得状態切り替え
	[SerializeField]
	private UICompositeToggle		toggleAvatar;

	// 角色・システムアバター設定
	[SerializeField]
	private UIViewMyJobSummary		viewMyJobSummary;

	[SerializeField]
	private UICompositeToggle toggleSelected;

	[SerializeField]
	private UICompositeToggle toggleNewMark;

	[SerializeField]
	private UIButtonTween buttonSelectList;

	// 特別マーク設定
	[SerializeField]
	private UICompactToggle		toggleSpecialIcon;

	// 獲得状態による切り替え
	[SerializeField]
	private UICompactToggle		toggleQuestion;
	
	[SerializeField]
	private UITexture		textureAvatar;
	[SerializeField]
	private Color m_LockColor;

	/// <summary>
	/// Set by Initialize and by the setter; changing it later does not touch the collider.
	/// </summary>
	private CONDITION		m_Condition = CONDITION.LOCK;

	public CONDITION		Condition
	{
		get
		{
			return m_Condition;
		}
		set
		{
			m_Condition = value;
		}
	}

	private int m_Index;

	/// <summary>
	/// -1 for both ids marks an empty cell.
	/// </summary>
	private int m_JobId = -1;
	public int		JobId
	{
		get
		{
			return m_JobId;
		}
	}

	private int m_AvatarId = -1;
	public int		AvatarId
	{
		get
		{
			return m_AvatarId;
		}
	}

	private System.Action<int>		m_CallbackOnClickList;

	/// <summary>
	/// リスト表示用設定.
	/// </summary>
	/// <param name="Index">Index.</param>
	/// <param name="Condition">Condition.</param>
	/// <param name="JobId">Job identifier.</param>
	/// <param name="AvatarId">Avatar identifier.</param>
	/// <param name="SpecialFlag">If set to <c>true</c> special flag.</param>
	public void Initialize( int Index, CONDITION Condition, int JobId, int AvatarId, bool SpecialFlag = false )
	{
		this.m_Index = Index;
		this.m_Condition = Condition;
		this.m_JobId = JobId;
		this.m_AvatarId = AvatarId;
		// Example: Initialize(3, OPEN, -1, -1) hides the avatar and disables the click collider,
		// and the special mark below is still set.
		if ( this.m_JobId == -1 && this.m_AvatarId == -1 ) {
			this.toggleAvatar.booleanValue = false;
			this.buttonSelectList.GetComponent<BoxCollider>().enabled = false;
		} else {
			
			bool _isShow = true;

			// 参照しているマスターデータの種類が違うから、比較して表示切り替えしないとアカンぽ.
			JobAvatarData _jobAvatarData = masterDataManager.Instance.GetUserJobAvatarDataFromMaster( AvatarId );

			// The hide list is checked only when the avatar has no user data from master. An id
			// found in the list hides the avatar; an id not in it stays shown.
			if ( _jobAvatarData == null ) {
				if ( masterDataManager.Instance.HideJobAvatarList != null && masterDataManager.Instance.HideJobAvatarList.jobAvatarIds != null && masterDataManager.Instance.HideJobAvatarList.jobAvatarIds.Count > 0)
				{
					foreach(var _id in masterDataManager.Instance.HideJobAvatarList.jobAvatarIds)
					{
						if ( _id == AvatarId ) {
							_isShow = false;
							break;
						}
					}
				}
			}

			this.toggleAvatar.booleanValue = _isShow;

			this.viewMyJobSummary.SetJobAndAvatarId( JobId, AvatarId );

			// A locked cell keeps its avatar visible but loses its collider; OPEN leaves the
			// collider as it is.
			if ( Condition == CONDITION.LOCK ) {
				this.buttonSelectList.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		this.toggleSpecialIcon.actived = SpecialFlag;
	}

	public void SetSelect( bool Active )
	{
		bool _isPrevSelect = this.toggleSelected.booleanValue;

		this.toggleSelected.booleanValue = Active;

		// 選択が解除されてたら, NEW表記をとる.
		if ( _isPrevSelect && !this.toggleSelected.booleanValue) {

			if ( this.toggleNewMark.booleanValue ) {

				LogHelper.Log( "drararen_log @@@@@ SetSelect" );
				this.SetNewMark( false );

				// NEW 解除メソッドAPI
				List<APIRequestBase> request = new List<APIRequestBase> ();
				
				APIRequestAvatarShow request2 = new APIRequestAvatarShow ();
				request2.jobAvatarId = m_AvatarId;
				request.Add (request2);
				
				// リストは再取得しておく
				APIRequestAvatarShowList request3 = new APIRequestAvatarShowList();
				request.Add (request3);
				
				// Both callbacks are empty, so the mark stays off locally whatever the server
				// answers.
				APIAgent.Instance.AccessHidden<APIResponseAvatarShow>( request, res =>
			                                                      {
				}, error => {
				}	
				);
			}
		}
	}

	public void SetNewMark( bool _isNew )
	{
		// Example: SetNewMark(true) for an avatar with no master user data still turns the mark
		// off.
		bool _isTmpNew = _isNew;
		JobAvatarData _data = masterDataManager.Instance.GetUserJobAvatarDataFromMaster( this.m_AvatarId );
		if ( _data == null ) {
			_isTmpNew = false;
		}
		this.toggleNewMark.booleanValue = _isTmpNew;
	}

	/// <summary>
	/// 強制的にNew マークを外す.
	/// </summary>
	public void ForcedNewMarkOff()
	{
		if ( this.toggleNewMark.booleanValue ) {
			LogHelper.Log( "drararen_log @@@@@ ForcedNewMarkOff" );

			this.SetNewMark( false );
			
			// NEW 解除メソッドAPI
			List<APIRequestBase> request = new List<APIRequestBase> ();
			
			APIRequestAvatarShow request2 = new APIRequestAvatarShow ();
			request2.jobAvatarId = m_AvatarId;
			request.Add (request2);
			
			// リストは再取得しておく
			APIRequestAvatarShowList request3 = new APIRequestAvatarShowList();
			request.Add (request3);
			
			APIAgent.Instance.AccessHidden<APIResponseAvatarShow>( request, res =>
		                                                      {
			}, error => {
			}	
			);
		}
	}

	/// <summary>
	/// 表示Index から Job/AvatarId を取得する.
	/// </summary>
	/// <param name="Callback">Callback.</param>
	public void SetCallbackOnClickList( System.Action<int> Callback )
	{
		m_CallbackOnClickList = Callback;
	}

	private void OnClick_SelectList()
	{
		// Passes the stored index, not the ids, and does nothing when no callback has been set.
		if ( m_CallbackOnClickList != null )
		{
			m_CallbackOnClickList( this.m_Index );
		}
	}

	public int GetAvatarId()
	{
		return m_AvatarId;
	}
	
	private void OnPress_AvatarDetail()
	{
		// 対象となるアバターID を記録
		masterDataManager.statusWork.jobEditData.avatarId = m_AvatarId;
		
		RsGUIManager.ReqDialog("Job/UIDialogJobDetail", true);
	}
}
