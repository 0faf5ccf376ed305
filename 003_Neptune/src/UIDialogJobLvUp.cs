/*
 * Shows a job level-up from one level to another and then walks through the rewards it unlocked.
 * Initialize stores the job and levels, and InitializeAfter fills the ability rows. It also
 * records which material rewards, master bonus, extra bonus and job-change unlocks fall inside the
 * level range, then starts the level-up animation. The Next button moves m_Step from LVUP to
 * JOB_MASTER when the new level equals the master or max level, and then to EndStep. EndStep
 * chains CheckLvUpBonus, CheckMaster, CheckExtra and CheckJobChange through callbacks. Each reward
 * screen fades to black and reuses canvasMaterial, and the final callback fades the dialog out and
 * closes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogJobLvUp : UIDialog
{
	/*============================================================================*/
	/*  public                                                                    */
	/*============================================================================*/

	public enum STEP
	{
		INIT = 0,
		LVUP,
		JOB_MASTER,
		END,
	};


	public void Initialize( int JobId, int AvatarId, int BeforeLv, int AfterLv )
	{
		AnimController.gameObject.SetActive( false) ;
		UISupporter.SetEnableButtonTweenShowHide( touchObject, false );
		// Next stays disabled until PlayAnimLvUp re-enables it after the animation, so the step
		// cannot advance mid-animation.
		Button_Next.GetComponent<BoxCollider>().enabled	= false;	// 「つぎへ」ボタンを無効化

		m_Step = STEP.INIT;
		m_JobId = JobId;
		m_AvatarId = AvatarId;
		m_BeforeLv = BeforeLv;
		m_AfterLv = AfterLv;
		m_JobData = masterDataManager.Instance.GetJobData( JobId );

		InitializeAfter();
	}

	void InitializeAfter()
	{
		uJobListData Data = masterDataManager.Instance.GetUserJobData( m_JobId );
		viewMyJobSummary.AvatarId = m_AvatarId;
		m_Step = STEP.LVUP;

		labelJobLvBefore.text = m_BeforeLv.ToString();
		labelJobLvAfter.text = m_AfterLv.ToString();


		// 能力のオープン
		m_IsMaster = false;
		m_IsExtra = false;
		int get_material_bit_mask = 0;
		int ability_index = 0;
		// Row i is paired with level i + 2. For example, going from level 3 to 5 makes check_lv 4
		// and 5 (rows 2 and 3) count as newly reached. The serialized row list must hold one row
		// per ability plus the master row and, when it exists, the extra row.
		List<AbilityData>  list = masterDataManager.Instance.GetAbilitySortUseLvList( m_JobId );
		foreach( AbilityData ability in list )
		{
			UIPartsJobLvUp parts = m_PartsJobLvUpList[ability_index];
			parts.SetAbility( m_JobId, m_BeforeLv, m_AfterLv, ability.AbilityId );

			int check_lv = ability_index + 2;	//  UIPartsJobLvUp.SetAbility() と同じ
			if ( m_BeforeLv < check_lv && check_lv <= m_AfterLv )
			{
				LogHelper.Log( ">>>>> check_lv = " + check_lv + " / MaterialJobLevel = " + ability.MaterialJobLevel );
				// A material reward is queued only when the newly reached level is exactly the
				// ability's MaterialJobLevel.
				if ( check_lv == ability.MaterialJobLevel )
				{
					LogHelper.Log( ">>>>> get_material_bit_mask = " + get_material_bit_mask );
					// Sets bit (level - 2) masked into 0..31. For example, level 5 sets bit 3,
					// which has the value 8.
					get_material_bit_mask |= ( 1 << ((check_lv - 2) & 0x1F) );
					m_GetMaterialIdList.Add( ability.AbilityId );
				}
			}

			++ability_index;
		}

		UIPartsJobLvUp partsMaster = m_PartsJobLvUpList[ability_index];
		partsMaster.SetMasterBonus( m_JobId, m_BeforeLv, m_AfterLv );
		int master_lv = m_JobData.MasterLevel;
		// The master bonus counts only when the master level is crossed in this level-up. For
		// example, going from 9 to 10 with master level 10 sets m_IsMaster.
		if ( m_BeforeLv < master_lv && master_lv <= m_AfterLv )
		{
			get_material_bit_mask |= ( 1 << ((master_lv - 2) & 0x1F) );
			m_IsMaster = true;
		}
		++ability_index;


		// An extra row is filled only when the max level lies beyond the master level. Otherwise
		// that row is left for the hiding loop below.
		if ( m_JobData.MaxLevel > m_JobData.MasterLevel )
		{
			UIPartsJobLvUp partsExtra = m_PartsJobLvUpList[ability_index];
			partsExtra.SetExtraBonus( m_JobId, m_BeforeLv, m_AfterLv );

			int max_lv = m_JobData.MaxLevel;
			if ( m_BeforeLv < max_lv && max_lv <= m_AfterLv )
			{
				get_material_bit_mask |= ( 1 << ((max_lv - 2) & 0x1F) );
				m_IsExtra = true;
			}
			++ability_index;
		}

		// このレベルアップでジョブチェンジできるのか？
		if ( m_IsMaster )
		{
			// Each relation here names a job this job is master of. The job it opens is listed
			// only if every other prerequisite is already satisfied.
			List<JobRelationData> list_relation = masterDataManager.Instance.GetJobRelationMasterList( m_JobId );
			string get_job_name_string = string.Empty;
			foreach( JobRelationData relation in list_relation )
			{
				List<JobRelationData> list_open = masterDataManager.Instance.GetJobRelationOpenList( relation.OpenJobId );
				bool is_open_job = true;
				// With a single prerequisite, the opened job counts only if the user already has
				// job data for it.
				if ( list_open.Count == 1 )
				{
					uJobListData UserOpenJobData = masterDataManager.Instance.GetUserJobData( list_open[0].OpenJobId );
					if ( UserOpenJobData == null )
					{
						is_open_job = false;
						break;
					}
				}
				else
				{
					foreach( JobRelationData open_relation in list_open )
					{
						// The job being levelled is skipped, since it has just reached master.
						// Every other prerequisite needs existing user data for the opened job and
						// for that master job, and the master job must be at or above its
						// MasterLevel.
						if ( open_relation.MasterJobId == m_JobId )
						{
						}
						else
						{
							uJobListData UserOpenJobData = masterDataManager.Instance.GetUserJobData( open_relation.OpenJobId );
							if ( UserOpenJobData == null )
							{
								is_open_job = false;
								break;
							}
							uJobListData UserMasterJobData = masterDataManager.Instance.GetUserJobData( open_relation.MasterJobId );
							if ( UserMasterJobData == null )
							{
								is_open_job = false;
								break;
							}
							JobData JobDataMaster = masterDataManager.Instance.GetJobData( open_relation.MasterJobId );
							if ( JobDataMaster == null )
							{
								is_open_job = false;
								break;
							}
							if ( UserMasterJobData.level < JobDataMaster.MasterLevel )
							{
								is_open_job = false;
								break;
							}
						}
					}	// foreach( JobRelationData open_relation in list_open ) {}
				}

				if ( is_open_job )
				{
					uJobListData UserMasterJobData = masterDataManager.Instance.GetUserJobData( relation.MasterJobId );
					if ( UserMasterJobData != null )
					{
						// ここでジョブチェンジの表示
						JobData JobData = masterDataManager.Instance.GetJobData( relation.OpenJobId );
						if ( get_job_name_string != string.Empty )
						{
							// Once the accumulated names exceed 15 characters, the next name
							// starts a new line; before that, names are joined by a space.
							if ( get_job_name_string.Length > 15 )
							{
								get_job_name_string += "\n";
							}
							else
							{
								get_job_name_string += " ";
							}
						}
						get_job_name_string += JobData.JobName;
					}
				}
			}	// foreach( JobRelationData relation in list_relation )
			// m_JobChangeStr stays null when no job qualifies, which CheckJobChange uses to skip
			// the job-change screen.
			if ( get_job_name_string != string.Empty )
			{
				m_JobChangeStr = string.Format( "{0}に\nジョブチェンジできるようになりました", get_job_name_string );
			}
		}

		// Rows after the last one filled are hidden, and Reposition closes the gaps they leave in
		// the grid.
		for ( int parts_index = ability_index; parts_index < m_PartsJobLvUpList.Count; ++parts_index )
		{
			m_PartsJobLvUpList[parts_index].gameObject.SetActive( false );
		}
		gridAbilityList.Reposition();

		canvas.CanvasIn();
		canvasMaterial.CanvasOut();
		// m_currentCanvas records the visible canvas so each reward transition knows which canvas
		// to hide.
		m_currentCanvas = canvas;

		// Started by name so that StopAnimLvUp can stop it by the same name.
		StartCoroutine( "PlayAnimLvUp" );
	}

	/// <summary>
	/// Both response handlers are empty. After the request, the card list and the regular and
	/// colosseum decks are refreshed, and the level-up view is rebuilt through InitializeAfter.
	/// </summary>
	IEnumerator AccessUserStatus()
	{

		yield return APIAgent.Instance.AccessUserStatusOnly(
		delegate( uUserStatus res )
		{
		},
		delegate( APIError e )
		{
		},
		false
		);

		masterDataManager.Instance.UserCardList.Reflesh();
		masterDataManager.Instance.UserCardDeckInfo.Reflesh( uUserCardDeckSet.DECK_CATEGORY.REGULAR );
		masterDataManager.Instance.UserCardDeckInfo.Reflesh( uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM );

		InitializeAfter();
	}

	void StepJobMaster()
	{
		LogHelper.Log("dev_log @@@@@ StepJobMaster");
		// The avatar object is looked up by name; if it is absent, its animation is not cancelled.
		GameObject go = GameObject.Find("CharacterJobLvUp");
		if( go )
		{
			UIAnimationJobLvUp animation = go.GetComponent<UIAnimationJobLvUp>();
			animation.CancelAnimation();
		}
		m_Step = STEP.JOB_MASTER;

		spineSkeletonAvatarJobMasterAnimation();

		// PlayAnimJobMaster calls OnClick_NextButton again after a delay, and because m_Step is
		// now JOB_MASTER, that call goes to EndStep.
		RsUtil.StartCoroutineSafe( this, "PlayAnimJobMaster", null );
	}

	void EndStep()
	{
		LogHelper.Log("dev_log @@@@@ EndStep");
		if( TutorialManager.GetIsTutorial() )
		{
			// In the tutorial, the reward chain waits until the talk ends, and m_Step becomes END
			// only inside that callback, hence the early return.
			TutorialManager.PlaySceneTalk( gameObject.transform, "TALK_JOB_MASTER", delegate(int x)
			{
				CheckLvUpBonus( OnClick_BackButton );
				m_Step = STEP.END;
			}, TalkCommand.POSITION.BOTTOM );
			return;
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ CheckLvUpBonus");
			CheckLvUpBonus( delegate()
			{
				LogHelper.Log("dev_log @@@@@ Base Callback");
				OnClick_BackButton();
			} );
		}

		m_Step = STEP.END;
	}

	//------------------------------------------

	void CheckLvUpBonus( System.Action Callback )
	{
		// Each pass shows one queued material and re-enters this method as that screen's
		// continuation. Two queued ids therefore give two material screens and then CheckMaster.
		if( m_GetMaterialIdList.Count > 0 )
		{
			OnClick_TypeMaterial(
				delegate
				{
					CheckLvUpBonus( Callback );
				});
		}
		else
		{
			CheckMaster( Callback );
		}
	}

	void OnClick_TypeMaterial( System.Action Callback )
	{
		RsUtil.StartCoroutineSafe( this, FadeToTypeMaterial(Callback) );
	}

	IEnumerator FadeToTypeMaterial( System.Action Callback )
	{
		System.Action FadeOut = delegate()
		{
			jobLvUpPanel.gameObject.SetActive( false );
			StartCoroutine( co_FadeToTypeMaterial( Callback ) );
		};
		// Fades to black over 0.3 s, and only when the screen is black is the panel hidden and the
		// canvas swap started.
		UISupporter.FadeBlackOut( 0.3f, FadeOut );
		yield return null;
	}

	IEnumerator co_FadeToTypeMaterial( System.Action Callback )
	{
		// The swap spans frames, and the fade back in is instant (0.0 s), so the new canvas
		// appears at once.
		m_currentCanvas.CanvasOut();
		yield return null;
		canvasMaterial.CanvasIn();
		yield return null;
		UISupporter.FadeBlackIn( 0.0f, null );
		m_currentCanvas = canvasMaterial;

		// Callback is handed to canvasMaterial, so the chain moves on only through that canvas.
		canvasMaterial.Callback = Callback;
		canvasMaterial.Initialize( UICanvasJobLvUpMaterial.TYPE.MATERIAL,
									viewMyJobSummary.JobId, m_GetMaterialIdList[0], string.Empty );
		// The id is removed after Initialize has read it, so the recursion in CheckLvUpBonus stops
		// once the list is empty.
		m_GetMaterialIdList.RemoveAt(0);
	}

	void CheckMaster( System.Action Callback )
	{
		if( m_IsMaster )
		{
			OnClick_TypeMaster(
				delegate
				{
					CheckExtra( Callback );
				});
		}
		else
		{
			CheckExtra( Callback );
		}
	}

	void OnClick_TypeMaster( System.Action Callback )
	{
		RsUtil.StartCoroutineSafe( this, FadeToTypeMaster(Callback) );
	}

	IEnumerator FadeToTypeMaster( System.Action Callback )
	{
		System.Action FadeOut = delegate()
		{
			jobLvUpPanel.gameObject.SetActive( false );
			StartCoroutine( co_FadeToTypeMaster( Callback ) );
		};
		UISupporter.FadeBlackOut( 0.3f, FadeOut );
		yield return null;
	}

	IEnumerator co_FadeToTypeMaster( System.Action Callback )
	{
		m_currentCanvas.CanvasOut();
		yield return null;
		canvasMaterial.CanvasIn();
		UISupporter.FadeBlackIn( 0.0f, null );
		m_currentCanvas = canvasMaterial;
		yield return null;

		canvasMaterial.Callback = Callback;
		// Same canvas as the material screen, switched to MASTER with no material id.
		canvasMaterial.Initialize( UICanvasJobLvUpMaterial.TYPE.MASTER, viewMyJobSummary.JobId, 0, string.Empty );
	}

	void CheckExtra( System.Action Callback )
	{
		if( m_IsExtra )
		{
			OnClick_TypeExtra(
				delegate
				{
					CheckJobChange( Callback );
				});
		}
		else
		{
			CheckJobChange( Callback );
		}
	}

	void OnClick_TypeExtra( System.Action Callback )
	{
		RsUtil.StartCoroutineSafe( this, FadeToTypeExtra(Callback) );
	}

	IEnumerator FadeToTypeExtra( System.Action Callback )
	{
		System.Action FadeOut = delegate()
		{
			jobLvUpPanel.gameObject.SetActive( false );
			StartCoroutine( co_FadeToTypeExtra( Callback ) );
		};
		UISupporter.FadeBlackOut( 0.3f, FadeOut );
		yield return null;
	}

	IEnumerator co_FadeToTypeExtra( System.Action Callback )
	{
		m_currentCanvas.CanvasOut();
		yield return null;
		canvasMaterial.CanvasIn();
		UISupporter.FadeBlackIn( 0.0f, null );
		m_currentCanvas = canvasMaterial;
		yield return null;

		canvasMaterial.Callback = Callback;
		canvasMaterial.Initialize( UICanvasJobLvUpMaterial.TYPE.EXTRA, viewMyJobSummary.JobId, 0, string.Empty );
	}

	/// <summary>
	/// Last link in the chain. From EndStep, Callback fades out and closes the dialog.
	/// </summary>
	void CheckJobChange( System.Action Callback )
	{
		if( m_JobChangeStr != null )
		{
			LogHelper.Log("dev_log @@@@@ CheckJobChange A");
			OnClick_TypeJobChange(
				delegate
				{
					Callback();
				});
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ CheckJobChange B");
			Callback();
		}
	}

	void OnClick_TypeJobChange( System.Action Callback )
	{
		RsUtil.StartCoroutineSafe( this, FadeToTypeJobChange(Callback) );
	}

	IEnumerator FadeToTypeJobChange( System.Action Callback )
	{
		System.Action FadeOut = delegate()
		{
			jobLvUpPanel.gameObject.SetActive( false );
			StartCoroutine( co_FadeToTypeJobChange( Callback ) );
		};
		UISupporter.FadeBlackOut( 0.3f, FadeOut );
		yield return 0;
	}

	IEnumerator co_FadeToTypeJobChange( System.Action Callback )
	{
		m_currentCanvas.CanvasOut();
		yield return null;
		canvasMaterial.CanvasIn();
		UISupporter.FadeBlackIn( 0.0f, null );
		m_currentCanvas = canvasMaterial;
		yield return null;

		canvasMaterial.Callback = Callback;
		canvasMaterial.Initialize( UICanvasJobLvUpMaterial.TYPE.JOB_CHANGE, viewMyJobSummary.JobId, 0, m_JobChangeStr );
	}

	//------------------------------------------

	void OnClick_NextButton()
	{
		// Both named coroutines are stopped first so that a pending PlayAnimJobMaster does not
		// trigger a second advance after a manual press.
		StopAnimLvUp();
		StopAnimJobMaster();

		LogHelper.Log("dev_log @@@@@ OnClick_NextButton");

		if ( m_Step == STEP.LVUP )
		{
			// Equality is required, so a level-up from 9 to 11 with master level 10 and max above
			// 11 goes straight to EndStep without the master animation.
			if ( m_AfterLv == m_JobData.MasterLevel )
			{
				// マスターボーナスが獲得できていたらアニメーション演出
				StepJobMaster();
			}
			else if ( m_AfterLv == m_JobData.MaxLevel )
			{
				// エキストラが獲得できていたらアニメーション演出
				StepJobMaster();
			}
			else
			{
				EndStep();
			}
		}
		else if ( m_Step == STEP.JOB_MASTER )
		{
			EndStep();
		}
	}

	public override void OnClick_BackButton()
	{
		LogHelper.Log("dev_log @@@@@ OnClick_BackButton");
		// Blocks further Next presses while the closing fade runs.
		Button_Next.GetComponent<BoxCollider>().enabled	= false;	// 「つぎへ」ボタンを無効化
		RsUtil.StartCoroutineSafe( this, DelayClose() );
	}


	/// <summary>
	/// Fades out over 0.3 s, hides both panels, fades back in over 0.3 s, and only then lets the
	/// base class close the dialog.
	/// </summary>
	IEnumerator DelayClose()
	{
		System.Action FadeOut = delegate()
		{
			jobLvUpPanel.gameObject.SetActive( false );
			canvasMaterial.gameObject.SetActive( false );

			System.Action FadeIn = delegate()
			{
				// このダイアログを閉じる
				base.OnClick_BackButton();
			};
			UISupporter.FadeBlackIn( 0.3f, FadeIn );
		};
		UISupporter.FadeBlackOut( 0.3f, FadeOut );
		yield return null;
	}


	IEnumerator PlayAnimLvUp()
	{
		Widget_Main.alpha = 1;
		this.AnimController.gameObject.SetActive( true );
		AnimController.AnimationSequence();
		yield return new WaitForSeconds( AnimController.Time );

		UISupporter.SetEnableButtonTweenShowHide( touchObject, true );
		SoundManager.SePlay( SoundManager.SE_ID._se_cristal_01_mana );
		// Only rows left active by InitializeAfter play their reward animation.
		foreach( UIPartsJobLvUp _parts in m_PartsJobLvUpList)
		{
			if( _parts.gameObject.activeSelf == true )
			{
				_parts.PlayGetAnim();
			}
		}
		// Next becomes usable 0.2 s after the rows start animating.
		yield return new WaitForSeconds( 0.2f );
		Button_Next.GetComponent<BoxCollider>().enabled = true;
	}

	void StopAnimLvUp()
	{
		StopCoroutine( "PlayAnimLvUp" );
	}


	IEnumerator PlayAnimJobMaster()
	{
		// After 0.1 s the step advances without a button press.
		float dulay = 0.1f;
		yield return new WaitForSeconds( dulay );
		OnClick_NextButton();
	}

	void StopAnimJobMaster()
	{
		StopCoroutine( "PlayAnimJobMaster" );
	}

	void spineSkeletonAvatarAnimation()
	{
		// Does nothing when no object named CharacterJobLvUp exists.
		GameObject go = GameObject.Find("CharacterJobLvUp");
		if( go )
		{
			UIAnimationJobLvUp animation = go.GetComponent<UIAnimationJobLvUp>();
			animation.SpineSkeletonAvatarAnimation();
		}
	}

	void spineSkeletonAvatarJobMasterAnimation()
	{
		GameObject go = GameObject.Find("CharacterJobLvUp");
		if( go )
		{
			UIAnimationJobLvUp animation = go.GetComponent<UIAnimationJobLvUp>();
			animation.SpineSkeletonAvatarJobMasterAnimation();
		}
	}


	/*============================================================================*/
	/*  private                                                                   */
	/*============================================================================*/
	[SerializeField]private UIPanel				jobLvUpPanel;
	[SerializeField] UICanvasWidgetBase			canvas;
	/// <summary>
	/// One canvas is shared by the material, master, extra and job-change screens, each set up
	/// through Initialize with its own TYPE.
	/// </summary>
	[SerializeField] UICanvasJobLvUpMaterial	canvasMaterial;
	[SerializeField] UIWidget					Widget_Main;
	[SerializeField] UIViewMyJobSummary			viewMyJobSummary;
	[SerializeField] AnimationTransformController AnimController;
	[SerializeField] UIButtonTween	 touchObject;
	[SerializeField] UIButtonTween Button_Next;
	[SerializeField] UILabel labelJobLvBefore;
	[SerializeField] UILabel labelJobLvAfter;
	[SerializeField] UIGrid gridAbilityList;

	/// <summary>
	/// Advanced by OnClick_NextButton and StepJobMaster, and set to END by EndStep.
	/// </summary>
	private STEP m_Step;

	[SerializeField] List<UIPartsJobLvUp> m_PartsJobLvUpList;

	private JobData m_JobData;
	private int m_JobId;
	private int m_AvatarId;
	private int m_BeforeLv;
	private int m_AfterLv;

	/// <summary>
	/// Filled in InitializeAfter and consumed from the front by co_FadeToTypeMaterial.
	/// </summary>
	private List<int> m_GetMaterialIdList = new List<int>();

	private bool m_IsMaster = false;
	private bool m_IsExtra = false;
	/// <summary>
	/// Null means no job change was unlocked; otherwise it holds the text for the job-change
	/// screen.
	/// </summary>
	private string m_JobChangeStr = null;

	/// <summary>
	/// Always either canvas or canvasMaterial, whichever was shown last.
	/// </summary>
	private UICanvasWidgetBase m_currentCanvas;
}
