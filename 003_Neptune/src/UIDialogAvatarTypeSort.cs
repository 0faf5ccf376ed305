/*
 * Filter-and-sort dialog for the job list. It has star-count and job-type checkboxes and four sort
 * orders of which one is active, and all of them are edited directly in
 * masterDataManager.statusWork.JobSortSettingData. Init keeps a copy of that setting and mirrors
 * it onto the toggles, and each click handler writes the toggles back into the shared setting.
 * Apply saves the setting, runs CallBack and closes, while Back closes without saving. Both close
 * through FadeOut, which puts m_beforeSet back into statusWork, so only applied edits remain
 * there.
 */
using UnityEngine;
using System.Collections;

public class UIDialogAvatarTypeSort : UIDialog
{
	/// <summary>キャンバス</summary>
	[SerializeField]
	private UICanvasWidgetBase canvas	= null;
	
	/// <summary>
	/// OnClick_StarSort maps the click values 1 to 4 to these four toggles in declaration order:
	/// none, one, two, three.
	/// </summary>
	[Header("絞り込み:星の数")]
	/// <summary>星なしフラグ</summary>
	[SerializeField]
	private UICompositeToggle toggleStarNone			= null;
	
	/// <summary>星１フラグ</summary>
	[SerializeField]
	private UICompositeToggle toggleStarOne				= null;
	
	/// <summary>星２フラグ</summary>
	[SerializeField]
	private UICompositeToggle toggleStarTwo				= null;
	
	/// <summary>星３フラグ</summary>
	[SerializeField]
	private UICompositeToggle toggleStarThree			= null;
	
	/// <summary>
	/// OnClick_TypeSort maps 1 to Fighter, 2 to Magic, 3 to Speed and 4 to Machine, which is not
	/// the declaration order below.
	/// </summary>
	[Header("絞り込み:ジョブタイプ")]
	/// <summary>タイプフラグ(戦士)</summary>
	[SerializeField]
	private UICompositeToggle toggleTypeFighter			= null;
	
	/// <summary>タイプフラグ(機甲)</summary>
	[SerializeField]
	private UICompositeToggle toggleTypeMachine			= null;
	
	/// <summary>タイプフラグ(速撃)</summary>
	[SerializeField]
	private UICompositeToggle toggleTypeSpeed			= null;
	
	/// <summary>タイプフラグ(魔撃)</summary>
	[SerializeField]
	private UICompositeToggle toggleTypeMagic			= null;
	
	/// <summary>
	/// Exactly one of these four is on at a time: each sort handler turns its own toggle on and the
	/// other three off.
	/// </summary>
	[Header("並び替え")]
	/// <summary>ソートタイプ(登録日新しい順)</summary>
	[SerializeField]
	private UICompositeToggle toggleDescGetDate			= null;
	
	/// <summary>ソートタイプ(登録日古い順)</summary>
	[SerializeField]
	private UICompositeToggle toggleAscGetDate			= null;
	
	/// <summary>ソートタイプ(JLv高い順)</summary>
	[SerializeField]
	private UICompositeToggle toggleDescJLv				= null;
				
	/// <summary>ソートタイプ(JLv低い順)</summary>
	[SerializeField]
	private UICompositeToggle toggleAscJLv				= null;


	/// <summary>ジョブタイプのソートトグル</summary>
	[SerializeField]
	private UICompositeToggle cToggleAvatarType			= null;

	/// <summary>戻り値用デリゲート</summary>
	public System.Action CallBack = null;

	/// <summary>直前の設定値</summary>
	private JobSortSettingData m_beforeSet				= null;
	

	/// <summary>初期化</summary>
	protected override IEnumerator Init()
	{
		// A copy, so the edits made below do not show in it; restoring it in FadeOut undoes them.
		JobSortSettingData now = masterDataManager.statusWork.JobSortSettingData;
		m_beforeSet = new JobSortSettingData {
			IsSave = now.IsSave,
			IsStarInit = now.IsStarInit, starNone = now.starNone, starOne = now.starOne, starTwo = now.starTwo, starThree = now.starThree,
			IsTypeInit = now.IsTypeInit, typeFighter = now.typeFighter, typeMachine = now.typeMachine, typeSpeed = now.typeSpeed, typeMagic = now.typeMagic,
			IsSortInit = now.IsSortInit, sortType = now.sortType };

		//絞り込みトグルの初期化
		//星
		if(!masterDataManager.statusWork.JobSortSettingData.IsStarInit)
		{
			// The toggles are loaded from the setting only when IsStarInit is false; when it is
			// true they keep the state they already have.
			toggleStarNone.booleanValue		= masterDataManager.statusWork.JobSortSettingData.starNone;
			toggleStarOne.booleanValue		= masterDataManager.statusWork.JobSortSettingData.starOne;
			toggleStarTwo.booleanValue		= masterDataManager.statusWork.JobSortSettingData.starTwo;
			toggleStarThree.booleanValue	= masterDataManager.statusWork.JobSortSettingData.starThree;

			//すべてのフラグが折れている場合はすべて立てる
			if(!toggleStarNone.booleanValue && !toggleStarOne.booleanValue && !toggleStarTwo.booleanValue && !toggleStarThree.booleanValue)
			{
				// Writes the all-on default into the shared setting and sets IsStarInit, the same
				// state OnClick_StarSort produces when the last star is unchecked.
				masterDataManager.statusWork.JobSortSettingData.IsStarInit	= true;
				masterDataManager.statusWork.JobSortSettingData.starNone	= true;
				masterDataManager.statusWork.JobSortSettingData.starOne		= true;
				masterDataManager.statusWork.JobSortSettingData.starTwo		= true;
				masterDataManager.statusWork.JobSortSettingData.starThree	= true;
			}
		}
		
		//ジョブタイプ
		if(!masterDataManager.statusWork.JobSortSettingData.IsTypeInit)
		{
			// Same load as the star group, for the four job types, guarded by IsTypeInit.
			toggleTypeFighter.booleanValue	= masterDataManager.statusWork.JobSortSettingData.typeFighter;
			toggleTypeMachine.booleanValue	= masterDataManager.statusWork.JobSortSettingData.typeMachine;
			toggleTypeSpeed.booleanValue	= masterDataManager.statusWork.JobSortSettingData.typeSpeed;
			toggleTypeMagic.booleanValue	= masterDataManager.statusWork.JobSortSettingData.typeMagic;
			
			//すべてのフラグが折れている場合はすべて立てる
			if(!toggleTypeFighter.booleanValue && !toggleTypeMachine.booleanValue && !toggleTypeSpeed.booleanValue && !toggleTypeMagic.booleanValue)
			{
				// Restores all four job types in the setting and marks the type filter as default
				// again.
				masterDataManager.statusWork.JobSortSettingData.IsTypeInit	= true;
				masterDataManager.statusWork.JobSortSettingData.typeFighter	= true;
				masterDataManager.statusWork.JobSortSettingData.typeMachine	= true;
				masterDataManager.statusWork.JobSortSettingData.typeSpeed	= true;
				masterDataManager.statusWork.JobSortSettingData.typeMagic	= true;
			}
		}


		//並び順トグルの初期化
		if(masterDataManager.statusWork.JobSortSettingData.IsSortInit)
		{
			// IsSortInit takes precedence over the stored sortType: while it is set, the dialog
			// always opens on newest registration first.
			OnClick_DescGetDate();
		}
		else if(masterDataManager.statusWork.JobSortSettingData.sortType == JobSortType.TypeJobIdDesc)
		{
			OnClick_DescGetDate();
		}
		else if(masterDataManager.statusWork.JobSortSettingData.sortType == JobSortType.TypeJobIdAsc)
		{
			OnClick_AscGetDate();
		}
		else if(masterDataManager.statusWork.JobSortSettingData.sortType == JobSortType.TypeJLvDesc)
		{
			OnClick_DescJLv();
		}
		else if(masterDataManager.statusWork.JobSortSettingData.sortType == JobSortType.TypeJLvAsc)
		{
			// A sortType matching none of these branches leaves the four sort toggles as they are
			// and sortType unchanged.
			OnClick_AscJLv();
		}
		
		yield return null;
		
		canvas.CanvasIn();
	}
	
	/// <summary>表示開始</summary>
	protected override void OnShown()
	{
		base.OnShown();

		// The fade-in runs as its own coroutine, so OnShown returns before the animation ends.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}
	
	/// <summary>初期化アニメーション</summary>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>戻るボタンが押された時の処理</summary>
	public override void OnClick_BackButton()
	{
		// Back goes through the same FadeOut as apply; without an apply in between, m_beforeSet
		// still holds the copy from Init, so every edit made in this dialog is dropped.
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>終了演出</summary>
	private IEnumerator FadeOut()
	{
		// Waits for the fade-out to finish before the setting is swapped and the dialog is closed.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false,false));

		//直前の設定を適用(元に戻す)
		masterDataManager.statusWork.JobSortSettingData = m_beforeSet;
		// Reached after apply as well, where m_beforeSet is the applied setting, so it stays in
		// statusWork.
		base.OnClick_BackButton();
	}
	
	/// <summary>星１つ以上ヘルプ</summary>
	private void OnClick_StarHelp()
	{
		RsGUIManager.ReqDialog("Status/UIDialogJobSortStarHelp",true,null,null,false);
	}

	/// <summary>適用ボタン</summary>
	private void OnClick_ExecSort()
	{
		// Example: newest-first with both filter groups at their all-on default leaves IsSortInit
		// and IsSave as they were; choosing TypeJLvDesc, or unchecking any star or type, clears
		// IsSortInit and sets IsSave.
		if( !(masterDataManager.statusWork.JobSortSettingData.sortType == JobSortType.TypeJobIdDesc
		  && masterDataManager.statusWork.JobSortSettingData.IsStarInit == true
		  && masterDataManager.statusWork.JobSortSettingData.IsTypeInit == true)) {
			// 初期化状態と異なっていれば、シーン開始時に初期化しないが、セーブする
			masterDataManager.statusWork.JobSortSettingData.IsSortInit = false;
			masterDataManager.statusWork.JobSortSettingData.IsSave = true;
		}

		// ソートの方法をセーブ.
		RsSingleton<SaveDataManager>.Instance.SetJobSortSetting( masterDataManager.statusWork.JobSortSettingData);

		// The setting is handed to SaveDataManager and saved whether or not the branch above ran.
		RsSingleton<SaveDataManager>.Instance.Save();

		//アニメーション終了後コールする
		if(CallBack != null)
		{
			// CallBack runs before the fade-out starts and is then nulled, so it is called at most
			// once.
			CallBack();
			CallBack = null;
		}

		// Closing goes through the fade-out path, which restores m_beforeSet: the applied setting.
		m_beforeSet = masterDataManager.statusWork.JobSortSettingData;
		OnClick_BackButton();
	}

	/// <summary>チェックボタンがクリックされた時の処理</summary>
	private void OnClick_ToggleComposite(UICompositeToggle _v)
	{
		// Flips the toggle only; unlike the star and type handlers, nothing is written to the
		// shared setting.
		_v.booleanValue = !_v.booleanValue;
	}

	/// <summary>星のソートのチェックボタンがクリックされた時の処理</summary>
	private void OnClick_StarSort(int _val)
	{
		//、星の数ソートの初期化フラグをオフにする
		masterDataManager.statusWork.JobSortSettingData.IsStarInit	= false;
		
		//クリックされたボタンの値を変更
		if(_val == 1)	    { toggleStarNone.booleanValue = !toggleStarNone.booleanValue; }
		else if(_val == 2)	  { toggleStarOne.booleanValue = !toggleStarOne.booleanValue; }
		else if(_val == 3)	  { toggleStarTwo.booleanValue = !toggleStarTwo.booleanValue; }
		else if(_val == 4)	  { toggleStarThree.booleanValue = !toggleStarThree.booleanValue; }
		
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.starNone	= toggleStarNone.booleanValue;
		// Every click clears IsStarInit and then copies all four toggles into the setting, so a
		// value outside 1 to 4 still rewrites the setting from the current toggle states.
		masterDataManager.statusWork.JobSortSettingData.starOne		= toggleStarOne.booleanValue;
		masterDataManager.statusWork.JobSortSettingData.starTwo		= toggleStarTwo.booleanValue;
		masterDataManager.statusWork.JobSortSettingData.starThree	= toggleStarThree.booleanValue;

		//すべてのフラグが折れている場合はすべて立てる
		if(!toggleStarNone.booleanValue && !toggleStarOne.booleanValue && !toggleStarTwo.booleanValue && !toggleStarThree.booleanValue)
		{
			// Example: with only starOne on, clicking 2 turns it off, leaving all four off, so the
			// setting returns to all four stars with IsStarInit set.
			masterDataManager.statusWork.JobSortSettingData.IsStarInit	= true;
			masterDataManager.statusWork.JobSortSettingData.starNone	= true;
			masterDataManager.statusWork.JobSortSettingData.starOne		= true;
			masterDataManager.statusWork.JobSortSettingData.starTwo		= true;
			masterDataManager.statusWork.JobSortSettingData.starThree	= true;
		}
	}

	/// <summary>ジョブタイプのソートのチェックボタンがクリックされた時の処理</summary>
	private void OnClick_TypeSort(int _val)
	{
		//ジョブタイプの初期化フラグをオフにする
		masterDataManager.statusWork.JobSortSettingData.IsTypeInit	= false;
		
		//クリックされたボタンの値を変更
		if(_val == 1)	    { toggleTypeFighter.booleanValue = !toggleTypeFighter.booleanValue; }
		else if(_val == 2)	  { toggleTypeMagic.booleanValue = !toggleTypeMagic.booleanValue; }
		else if(_val == 3)	  { toggleTypeSpeed.booleanValue = !toggleTypeSpeed.booleanValue; }
		else if(_val == 4)	  { toggleTypeMachine.booleanValue = !toggleTypeMachine.booleanValue; }
		
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.typeFighter	= toggleTypeFighter.booleanValue;
		// Job-type counterpart of the star handler: IsTypeInit is cleared on every click and all
		// four flags are copied back from the toggles.
		masterDataManager.statusWork.JobSortSettingData.typeMagic	= toggleTypeMagic.booleanValue;
		masterDataManager.statusWork.JobSortSettingData.typeSpeed	= toggleTypeSpeed.booleanValue;
		masterDataManager.statusWork.JobSortSettingData.typeMachine	= toggleTypeMachine.booleanValue;

		//すべてのフラグが折れている場合はすべて立てる
		if(!toggleTypeFighter.booleanValue && !toggleTypeMachine.booleanValue && !toggleTypeSpeed.booleanValue && !toggleTypeMagic.booleanValue)
		{
			// Unchecking the last job type restores all four types in the setting and sets
			// IsTypeInit again.
			masterDataManager.statusWork.JobSortSettingData.IsTypeInit	= true;
			masterDataManager.statusWork.JobSortSettingData.typeFighter	= true;
			masterDataManager.statusWork.JobSortSettingData.typeMachine	= true;
			masterDataManager.statusWork.JobSortSettingData.typeSpeed	= true;
			masterDataManager.statusWork.JobSortSettingData.typeMagic	= true;
		}
	}

	/// <summary>フラグのリセット処理</summary>
	private void OnClick_Clear()
	{
		//設定値をクリア
		masterDataManager.statusWork.JobSortSettingData.Clear();
		
		//設定値を現在の値に合わせる
		toggleStarNone.booleanValue		= !masterDataManager.statusWork.JobSortSettingData.starNone;
		toggleStarOne.booleanValue		= !masterDataManager.statusWork.JobSortSettingData.starOne;
		toggleStarTwo.booleanValue		= !masterDataManager.statusWork.JobSortSettingData.starTwo;
		toggleStarThree.booleanValue	= !masterDataManager.statusWork.JobSortSettingData.starThree;
		
		toggleTypeFighter.booleanValue	= !masterDataManager.statusWork.JobSortSettingData.typeFighter;
		toggleTypeMachine.booleanValue	= !masterDataManager.statusWork.JobSortSettingData.typeMachine;
		toggleTypeSpeed.booleanValue	= !masterDataManager.statusWork.JobSortSettingData.typeSpeed;
		toggleTypeMagic.booleanValue	= !masterDataManager.statusWork.JobSortSettingData.typeMagic;
		
		//ソートボタンの初期化
		toggleDescGetDate.booleanValue	= true;
		// This method sets only the sort toggles to newest-first and does not assign sortType, so
		// the stored order is whatever Clear() leaves.
		toggleAscGetDate.booleanValue	= false;
		toggleDescJLv.booleanValue		= false;
		toggleAscJLv.booleanValue		= false;		
	}

	
	/// <summary>並び替え・登録日新しい順</summary>
	private void OnClick_DescGetDate()
	{
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.sortType = JobSortType.TypeJobIdDesc;

		//トグルの状態を合わせる
		toggleDescGetDate.booleanValue	= true;
		// Init also calls these four handlers to show the saved order, so each must both write
		// sortType and fix all four toggles.
		toggleAscGetDate.booleanValue	= false;
		toggleDescJLv.booleanValue		= false;
		toggleAscJLv.booleanValue		= false;
	}
	
	/// <summary>並び替え・登録日古い順</summary>
	private void OnClick_AscGetDate()
	{
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.sortType = JobSortType.TypeJobIdAsc;

		//トグルの状態を合わせる
		toggleDescGetDate.booleanValue	= false;
		toggleAscGetDate.booleanValue	= true;
		toggleDescJLv.booleanValue		= false;
		toggleAscJLv.booleanValue		= false;
	}

	/// <summary>並び替え・JLv高い順</summary>
	private void OnClick_DescJLv()
	{
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.sortType = JobSortType.TypeJLvDesc;
		
		//トグルの状態を合わせる
		toggleDescGetDate.booleanValue	= false;
		toggleAscGetDate.booleanValue	= false;
		toggleDescJLv.booleanValue		= true;
		toggleAscJLv.booleanValue		= false;
	}
	
	/// <summary>並び替え・JLv低い順</summary>
	private void OnClick_AscJLv()
	{
		//設定値を更新
		masterDataManager.statusWork.JobSortSettingData.sortType = JobSortType.TypeJLvAsc;
		
		//トグルの状態を合わせる
		toggleDescGetDate.booleanValue	= false;
		toggleAscGetDate.booleanValue	= false;
		toggleDescJLv.booleanValue		= false;
		toggleAscJLv.booleanValue		= true;
	}
}
