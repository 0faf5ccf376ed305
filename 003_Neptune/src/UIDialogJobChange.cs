/*
 * Shows a before and after comparison for changing the player's job or avatar, then sends the
 * change to the server. Init takes the pending target from statusWork.jobEditData and the current
 * job from its UserJobData. It picks avatar, card decks and ability decks by the normal or
 * colosseum mode, totals attack and defense through ValueMisc for both sides, and writes them with
 * a signed difference. OnClick_JobChange checks the m_isClick guard and then the rules, and
 * AccessJobChange sends the request. On success the caches are refreshed and the job change
 * animation screen takes over.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections;
using UICaption;
/// <summary>
/// ジョブチェンジ
/// </summary>
public class UIDialogJobChange : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;

	/// <summary>
	/// Summaries of the current job (before) and the target job (after). Init sets their JobId and
	/// AvatarId, and SetBattleStatus later reads their bonus label arrays by index.
	/// </summary>
	[SerializeField] private UIViewMyJobSummary viewMyJobSummaryBefore;
	[SerializeField] private UIViewMyJobSummary viewMyJobSummaryAfter;

	/// <summary>
	/// Entry j belongs to bonus label j that SetBattleStatus walks, and gets the after value's up
	/// or down color.
	/// </summary>
	[SerializeField] UILabel[] percentAfter = new UILabel[8] ;
	[SerializeField] UILabel[] percentBefore = new UILabel[8] ;

	/// <summary>
	/// Arrow for bonus j, shown only when the after value is larger than the before value and
	/// hidden otherwise.
	/// </summary>
	[SerializeField] GameObject[] upArrowObj = new GameObject[8] ;

	private UIViewBattleStatusSummary viewBattleStatusSummary = null;
	/// <summary>
	/// Colors for the after bonus label: default when both values are equal, the up or down color
	/// when the value rises or falls.
	/// </summary>
	[SerializeField] private Color colorParameterDefault;
	[SerializeField] private Color colorParameterUp;
	[SerializeField] private Color colorParameterDown;

	/// <summary>
	/// Bonus panels for the current job and the target job; each is filled only when it is
	/// assigned.
	/// </summary>
	[SerializeField] private UIPartsJobTypeBonus beforeJobTypeBonus;
	[SerializeField] private UIPartsJobTypeBonus afterJobTypeBonus;

	/// <summary>
	/// Both get the same background texture in Init, loaded only in normal mode, and both are
	/// cleared in OnHidden.
	/// </summary>
	[SerializeField] private UITexture textureAvatarMesh1;
	[SerializeField] private UITexture textureAvatarMesh2;

	//カンマ区切りのTEXTLABEL
	[SerializeField] private UILabel Label_BeforeAttack;
	[SerializeField] private UILabel Label_AfterAttack;
	[SerializeField] private UILabel Label_BeforeDefense;
	[SerializeField] private UILabel Label_AfterDefense;

	/// <summary>
	/// Init sets booleanValue to true when the target job and avatar equal the current ones, which
	/// is the same case OnClick_JobChange refuses.
	/// </summary>
	[SerializeField] private UICompositeToggle Toggle_JobChangeButton;

	/// <summary>
	/// Avatar ids taken at click time, so the success callback can hand them to the animation data
	/// after the caches are refreshed.
	/// </summary>
	private int m_BeforeAvatarId;
	private int m_AfterAvatarId;

	/// <summary>
	/// The before values come from the current job. Attack and defense are each the sum of a
	/// physical and a magical part.
	/// </summary>
	private int m_beforeAttack;
	private int m_beforePhisicalAtk;
	private int m_beforeMagicalAtk;

	private int m_beforeDefense;
	private int m_beforePhisicalDef;
	private int m_beforeMagicalDef;

	/// <summary>
	/// The after values come from the target job and avatar, built from the same card decks as the
	/// before values.
	/// </summary>
	private int m_afterAttack;
	private int m_afterPhisicalAtk;
	private int m_afterMagicalAtk;

	private int m_afterDefense;
	private int m_afterPhisicalDef;
	private int m_afterMagicalDef;


	/// <summary>
	/// Click guard against sending twice. It is released on a request error, on a response error
	/// key, when the guild battle message is closed, and at the end of Init.
	/// </summary>
	private bool m_isClick = false;


	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override IEnumerator Init()
	{
		// In colosseum mode no texture is loaded, so both meshes keep whatever texture they
		// already had.
		if(textureAvatarMesh1 != null) {
			if(masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL) {
				yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("StatusAvatarChangeMesh", (x) => { textureAvatarMesh1.mainTexture = x; });
			}
		}
		if(textureAvatarMesh2 != null) {
			if(masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL) {
				yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("StatusAvatarChangeMesh", (x) => { textureAvatarMesh2.mainTexture = x; });
			}
		}
		// ジョブ情報 from アバター情報
		int target_job_id = masterDataManager.statusWork.jobEditData.jobId;
		// Pending target chosen elsewhere; it can be the current job with only a different avatar.
		int target_avatar_id = masterDataManager.statusWork.jobEditData.avatarId;

		// 所持ジョブ情報
		uJobListData user_job = masterDataManager.statusWork.jobEditData.UserJobData;

		//ジョブのアートIDは、現在のモードに合わせなければならない
		int _job_avatar_id = user_job.jobAvatarId;
		// Colosseum uses the job's pvp avatar instead of its regular one. The before summary, the
		// before totals and the same-job check all follow this mode-matched id.
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM) {
			_job_avatar_id = user_job.pvpAvatarId;
		}

		LogHelper.Log("dev_log _____ UIDialogJobChange - user_job.jobAvatarId : " + user_job.jobAvatarId);
		LogHelper.Log("dev_log _____ UIDialogJobChange - user_job.pvpAvatarId : " + user_job.pvpAvatarId);

		// ジョブタイプボーナスを適用する
		if( beforeJobTypeBonus != null ) {
			// The before panel gets the owned job's id and the after panel gets the target job id;
			// both are called with 0 and true.
			beforeJobTypeBonus.Apply(user_job.jobId, 0, true);
		}
		if( afterJobTypeBonus != null ) {
			afterJobTypeBonus.Apply(target_job_id, 0, true);
		}

		// ジョブのアビリティ情報を反映する.

		//ジョブ情報からアビリティデッキを取得
		//各デッキのアビリティ情報を反映する
		viewMyJobSummaryBefore.JobId = user_job.jobId;
		viewMyJobSummaryBefore.AvatarId = _job_avatar_id;

		viewMyJobSummaryAfter.JobId = target_job_id;
		viewMyJobSummaryAfter.AvatarId = target_avatar_id;


		// Deck numbers start as the regular attack and defense decks and switch to the battle
		// tower decks in colosseum. The same two card decks feed both totals, so only job, avatar
		// and ability decks make the difference.
		uUserCardDeckSet.DECK_NUM attack_deck = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum; // 使用デッキ通常
		uUserCardDeckSet.DECK_NUM defense_deck = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM) {
			//コロシアムのデッキならコロシアムの指定デッキを設定する
			attack_deck = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum; // 使用デッキコロシアム
			defense_deck = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
		}

		uUserCardDeck deckAtk = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck, uUserCardDeck.DECK_KIND.ATTACK);
		uUserCardDeck deckDef = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck, uUserCardDeck.DECK_KIND.DEFENSE);


		//今と変更後のアビリティデッキを取得
		CollectionUserAbility befDeckAbility = new CollectionUserAbility() ;
		// Normal mode uses the regular category with the main ability deck ids, and any other mode
		// uses the colosseum ids. The before collection sets no UserJobAvatarId.
		if(masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			befDeckAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular ;
			befDeckAbility.UserJobId = user_job.jobId ;
			befDeckAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action);
			befDeckAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support);
		} 
		else
		{
			befDeckAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum ;
			befDeckAbility.UserJobId = user_job.jobId ;

			befDeckAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Action);
			befDeckAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Support);
		}

		// Called once category, job and deck ids are set, before SetValue reads the collection.
		befDeckAbility.Change();

		ValueMisc befValueMisc = APIResponseBase.CreateInstance<ValueMisc>(null) ;
		ValueMisc aftValueMisc = APIResponseBase.CreateInstance<ValueMisc>(null) ;

		JobData jobData = masterDataManager.Instance.GetJobData( user_job.jobId ) ;
		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(_job_avatar_id);

		// Total for the current job, using the avatar that matches the current mode.
		befValueMisc.SetValue(ValueMisc.ValueType.Total, user_job, avatarData, deckAtk, deckDef, befDeckAbility);

		m_beforePhisicalAtk = befValueMisc.physicalAttack;
		m_beforeMagicalAtk = befValueMisc.magicAttack;

		m_beforePhisicalDef = befValueMisc.physicalDefense;
		m_beforeMagicalDef = befValueMisc.magicDefense;

		// Example: physical 1200 and magical 800 give an attack of 2000.
		m_beforeAttack = m_beforePhisicalAtk + m_beforeMagicalAtk; 
		m_beforeDefense = m_beforePhisicalDef + m_beforeMagicalDef;


		//変更後のアビリティを取得
		befDeckAbility = new CollectionUserAbility();

		// The same variable is rebuilt for the target with the same mode branch, and this time it
		// also carries the target avatar id.
		if(masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			befDeckAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular ;
			befDeckAbility.UserJobId = target_job_id ;	
			befDeckAbility.UserJobAvatarId = target_avatar_id ;	

			befDeckAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action);
			befDeckAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support);
		} 
		else
		{
			befDeckAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum ;
			befDeckAbility.UserJobId = target_job_id ;	
			befDeckAbility.UserJobAvatarId = target_avatar_id ;	

			befDeckAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Action);
			befDeckAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Support);
		}

		befDeckAbility.Change();


		jobData = masterDataManager.Instance.GetJobData( target_job_id ) ;
		avatarData = masterDataManager.Instance.GetJobAvatarData(target_avatar_id);
		// The target's owned job record is looked up by job id, while the before side used
		// jobEditData.UserJobData directly.
		uJobListData target_user_jobdata = masterDataManager.Instance.GetUserJobData(target_job_id);

		aftValueMisc.SetValue(ValueMisc.ValueType.Total, target_user_jobdata, avatarData, deckAtk, deckDef, befDeckAbility);


		m_afterPhisicalAtk = aftValueMisc.physicalAttack;
		m_afterMagicalAtk = aftValueMisc.magicAttack;

		m_afterPhisicalDef = aftValueMisc.physicalDefense;
		m_afterMagicalDef = aftValueMisc.magicDefense;


		m_afterAttack = m_afterPhisicalAtk + m_afterMagicalAtk;
		m_afterDefense = m_afterPhisicalDef + m_afterMagicalDef;


		LogHelper.Log("dev_log @@@@@ m_beforeAttack : " + m_beforeAttack);
		LogHelper.Log("dev_log @@@@@ m_beforeDefense : " + m_beforeDefense);
		LogHelper.Log("dev_log @@@@@ m_afterAttack : " + m_afterAttack);
		LogHelper.Log("dev_log @@@@@ m_afterDefense : " + m_afterDefense);

		// Positive when the target is stronger. Example: 2350 after and 2000 before gives 350.
		int _disAtk = m_afterAttack - m_beforeAttack;
		int _disDef = m_afterDefense - m_beforeDefense;

		string _plusAtk = string.Empty;
		// 350 shows as (+350) inside a color tag. -120 shows as (-120) inside a different tag,
		// because the sign comes from the number itself. Zero shows as plain (+0). The #,0 format
		// adds group separators, for example 12,345.
		if (_disAtk > 0) {
			_plusAtk = string.Format("[00ffff](+{0:#,0})[-]", _disAtk);
		} else if ( _disAtk < 0) {
			_plusAtk = string.Format("[ff3366]({0:#,0})[-]", _disAtk);
		} else {
			_plusAtk = "(+0)";
		}

		string _plusDef = string.Empty;
		if (_disDef > 0) {
			_plusDef = string.Format("[00ffff](+{0:#,0})[-]", _disDef);
		} else if ( _disDef < 0) {
			_plusDef = string.Format("[ff3366]({0:#,0})[-]", _disDef);
		} else {
			_plusDef = "(+0)";
		}



		if (Label_BeforeAttack != null) {
			Label_BeforeAttack.text = string.Format("{0:#,0}",m_beforeAttack);
		}
		if (Label_AfterAttack != null) {
			// Total, two spaces, then the signed difference built above.
			Label_AfterAttack.text = string.Format("{0:#,0}  ",m_afterAttack) + _plusAtk;
		}
		if (Label_BeforeDefense != null) {
			Label_BeforeDefense.text = string.Format("{0:#,0}",m_beforeDefense);
		}
		if (Label_AfterDefense != null) {
			Label_AfterDefense.text = string.Format("{0:#,0}  ",m_afterDefense) + _plusDef;
		}


		if (Toggle_JobChangeButton != null) {
			bool isSame = false;
			// Compared against the mode-matched avatar id, so the same target avatar can count as
			// a change in one mode and not in the other.
			if (target_job_id == user_job.jobId && target_avatar_id == _job_avatar_id) {
				isSame = true;
			}
			Toggle_JobChangeButton.booleanValue = isSame;
		}

		// Must run after the summary views got their ids, because it reads the texts of their
		// bonus labels.
		SetBattleStatus();

		m_isClick = false;

		// Ends initialization by bringing the canvas in after all labels are filled.
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();

		// The fade-in starts only once the dialog reports it is shown.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	//ジョブチェンジ
	private void OnClick_JobChange()
	{
		// Ignores taps while an earlier click is still being handled.
		if (m_isClick) {
			return;
		}

		m_isClick = true;

		// ジョブ情報 from アバター情報
		int target_job_id = masterDataManager.statusWork.jobEditData.jobId;
		int target_avatar_id = masterDataManager.statusWork.jobEditData.avatarId;
		int target_equip = masterDataManager.statusWork.jobEditData.equipFlg;

		// 所持ジョブ情報
		uJobListData user_job = masterDataManager.statusWork.jobEditData.UserJobData;

		//ジョブのアートIDは、現在のモードに合わせなければならない
		int _job_avatar_id = user_job.jobAvatarId;
		// Same mode rule as in Init, so the check below compares against the avatar shown on the
		// before side.
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM) {
			_job_avatar_id = user_job.pvpAvatarId;
		}

		// The change is refused when the ability edit data is in the regular category and a guild
		// battle is open. The message differs for an avatar-only change (same job) and a job
		// change.
		LogHelper.Log("dev_log !!!!! OnClick_JobChange");

		//ギルドバトル中は、ジョブチェンジできない
		if( masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular && masterDataManager.Instance.OpenGvG ) {

			LogHelper.Log("dev_log !!!!! error1");

			string msg_text = string.Empty;
			if (target_job_id == user_job.jobId) {
				msg_text = "ギルドバトル開催中は\nアバター変更できません";
			} else {
				msg_text = "ギルドバトル開催中は\nジョブチェンジできません";
			}

			// The guard is released only when the message dialog's button is pressed.
			UIDialogMsg.ShowDialog(string.Empty, msg_text, UIDialog.CommandType.OK, (btn_ix) => { this.m_isClick = false;} );

		} 
		else {

			//ジョブチェンジ可能かチェック-----------------------------
			if (user_job.jobId == target_job_id &&
				_job_avatar_id == target_avatar_id) {
				//同アバターは切り替えられない
				LogHelper.Log("同ジョブ＆アバターのためチェンジできません");
				// Nothing is sent when job and avatar both equal the current ones.
				return;
			}

			//ジョブチェンジ可能
			//--------------------------------------------------------
			//チェンジ前後の見てくれが違うので特殊演出が入る
			m_BeforeAvatarId  = _job_avatar_id;
			// Before is the mode-matched current avatar and after is the target avatar; both are
			// read later by cbSuccessForJobChange.
			m_AfterAvatarId   = target_avatar_id;

			LogHelper.Log("dev_log ============ OnClick_JobChange =============");

			AccessJobChange();
		}
	}
	
	
	/// <summary>
	/// Reads the target again from jobEditData and batches the job change request and a guild
	/// battle entry info request into one call. The reply goes to cbSuccessForJobChange or
	/// cbErrorForJobChange, and either one settles the click guard.
	/// </summary>
	private void AccessJobChange()
	{
		// ジョブ情報 from アバター情報
		int target_job_id = masterDataManager.statusWork.jobEditData.jobId;
		int target_avatar_id = masterDataManager.statusWork.jobEditData.avatarId;
		int target_equip = masterDataManager.statusWork.jobEditData.equipFlg;

		List<APIRequestBase> apiList = new List<APIRequestBase>();
		
		var reqJob = new APIRequestJobChange();
		reqJob.jobId = target_job_id;
		reqJob.jobAvatarId = target_avatar_id;
		reqJob.equipFlg = target_equip;
		
		apiList.Add(reqJob);
		
		//(newがキモ) ギルドバトル会場から出るときのみ取得し直せば更新される仕様なので特別に
		apiList.Add(new APIRequestGuildBattleEntryInfo());
		
		
		// API通信開始
		APIAgent.Instance.Access<APIResponseJobChange>(apiList,
			cbSuccessForJobChange, cbErrorForJobChange,
			false, false, //ネットワークチェックしない、フォーカス確認しない
			false, false, //コネクトメッセージ表示しない、エラーメッセージ表示しない
			-1, -1, 0, //リトライなし、表示エラー番号なし、リトライディレイなし
			false);

	}
	

	/// <summary>
	/// ジョブチェンジ通信成功時.
	/// </summary>
	/// <param name="res"></param>
	private void cbSuccessForJobChange(APIResponseJobChange res) 
	{
		//通信に失敗したならジョブチェンジ不可能
		if (res.errorListKey != null) {
			// A response carrying an error key counts as a failure: the guard is released and no
			// cache or screen changes follow.
			LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
			m_isClick = false;
			return;
		}


		//ここで使う変数はキャッシュの更新の前に使用する
		bool isPVP = (masterDataManager.statusWork.jobEditData.equipFlg & (int)JobData.EQUIP_FLG.PVP) != 0;
		// If the PVP bit is set in the equip flags, the colosseum deck category is refreshed;
		// otherwise the regular one is.
		uUserCardDeckSet.DECK_CATEGORY deckCategory = isPVP ? uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM : uUserCardDeckSet.DECK_CATEGORY.REGULAR;



		//所持カードリストを更新(ジョブによって特攻状態が変わるため)
		masterDataManager.Instance.UserCardList.Reflesh();
		//デッキアバターの更新
		masterDataManager.Instance.UserCardDeckInfo.Reflesh(deckCategory);




		// ジョブ情報 from アバター情報
		//--------------------------------------------
		JobData jobData = masterDataManager.Instance.GetJobData( masterDataManager.statusWork.jobEditData.jobId ) ;
		// Slot 0 takes the target job's name and slot 1 the target avatar's title, while the ids
		// come from the values taken at click time.
		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(masterDataManager.statusWork.jobEditData.avatarId);

		masterDataManager.AnimationJobChangeData.MyAvatarId[0] = m_BeforeAvatarId;
		masterDataManager.AnimationJobChangeData.MyAvatarId[1] = m_AfterAvatarId;
		masterDataManager.AnimationJobChangeData.MyAvatarName[0] = jobData.JobName;
		masterDataManager.AnimationJobChangeData.MyAvatarName[1] = avatarData.JobAvatarTitle;

		// After a 0.8 fade to black, every open dialog, this one included, is removed. The
		// animation screen is then requested, and its StartAnim runs through the done callback.
		RsGUIManager.CameraFadeBlackOut(0.8f, () => {
			// 現在開いているダイアログを全て閉じる
			RsGUIManager.RemoveDialogAll();


			// ジョブ専用スクリーン遷移
	        Action<UIScreenJobChangeAnimation> done = (screen) => { screen.StartAnim(); };

	        RsGUIManager.ReqScreen<UIScreenJobChangeAnimation>(
	            "UIScreenJobChangeAnimation",
	            true,
	            false,
	            false,
				done);

		});

	}

	protected override void OnHidden()
	{
		// Releases the background textures assigned in Init.
		if(textureAvatarMesh1 != null) {
			textureAvatarMesh1.mainTexture = null;
		}
		if(textureAvatarMesh2 != null) {
			textureAvatarMesh2.mainTexture = null;
		}
		base.OnHidden();
	}

	/// <summary>
	/// The change did not happen, so a new click is allowed.
	/// </summary>
	private void cbErrorForJobChange(APIError error) 
	{
		//通信に失敗したのでジョブチェンジ不可能
		m_isClick = false;
	}

	
	/// <summary>
	/// 閉じるボタン押下時.
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}


	/// <summary>
	/// Compares each of the eight bonus labels of the before view with the label at the same index
	/// in the after view. An index is skipped when its before label is null.
	/// </summary>
	private void SetBattleStatus()
	{
		bool isPVP = (masterDataManager.statusWork.jobEditData.equipFlg & (int)JobData.EQUIP_FLG.PVP) != 0;

		//ステータスボーナス
		for (int j=0; j < 8; j++)
		{
			if ( viewMyJobSummaryBefore.labelJobAvatarBonusNotPercentTypeArrayAll[j] != null ) {

				SetAfterDiffColor(viewMyJobSummaryBefore.labelJobAvatarBonusNotPercentTypeArrayAll[j], 
					viewMyJobSummaryAfter.labelJobAvatarBonusNotPercentTypeArrayAll[j],percentAfter[j],upArrowObj[j]);


			}
		}
	}



	/// <summary>
	/// Reads a number from each label, compares the two, and rewrites both labels through
	/// BonusRatingStr. A drop or a rise also colors the after text and the percent label; an equal
	/// result keeps the after label plain.
	/// </summary>
	private void SetAfterDiffColor(UILabel LabelBefore , UILabel LabelAfter,UILabel PercentAfter = null,GameObject upArrow = null)
	{
		//計算式みたいなところを抜き出したいので正規表現
		string BeforeStr  = Regex.Replace(LabelBefore.text, @"[^\d\.]", "");
		string AfterStr  = Regex.Replace(LabelAfter.text, @"[^\d\.]", "");

		// The regex keeps only digits and dots, so a text like +12.5% parses as 12.5.
		float before_num = float.Parse(BeforeStr);
		float after_num  = float.Parse(AfterStr);

		LogHelper.Log("dev_log @@@@@ before_num : " + before_num);
		LogHelper.Log("dev_log @@@@@ after_num : " + after_num);
			  
		// A drop uses the down color and hides the arrow; a rise uses the up color and shows it.
		if(after_num < before_num)
		{
			LabelAfter.color = Color.white;
			LabelBefore.text = JobAvatarData.BonusRatingStr(before_num, false ,false);
			LabelAfter.text = StringConversion.SetStringColor(JobAvatarData.BonusRatingStr(after_num, false, false),colorParameterDown);
			if(PercentAfter != null) {
				PercentAfter.text = StringConversion.SetStringColor(PercentAfter.text,colorParameterDown);

			}
				
			if( upArrow != null ){
				upArrow.SetActive(false);
			}
		}
		else  if(after_num > before_num)
		{
			LabelAfter.color = Color.white;
			LabelBefore.text = JobAvatarData.BonusRatingStr(before_num, false,false);
			LabelAfter.text = StringConversion.SetStringColor(JobAvatarData.BonusRatingStr(after_num, false, false),colorParameterUp);
			if(PercentAfter != null) {
				PercentAfter.text = StringConversion.SetStringColor(PercentAfter.text, colorParameterUp);
			}
			if( upArrow != null ){
				upArrow.SetActive(true);
			}

		}
		else{
			// Equal values use the default label color and leave the percent label untouched.
			LabelAfter.color = colorParameterDefault;
			LabelBefore.text = JobAvatarData.BonusRatingStr(before_num, false,false);
			LabelAfter.text = JobAvatarData.BonusRatingStr(after_num, false,false);
            
            if( upArrow != null ){
				upArrow.SetActive(false);
			}
		}
	}



	private void OnClick_TypeCorrection()
	{
		// Opens the type correction dialog for the attack deck kind, with the deck category
		// matching the mode and the pending target job and avatar.
		var d = RsGUIManager.ReqDialog<UIDialogStatusTypeCorrection>(
			"UIDialogStatusTypeCorrection",
			true,
			null);

		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL) {
			d.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		} else {
			d.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
		}

		d.DeckKind = uUserCardDeck.DECK_KIND.ATTACK;
		d.JobId = masterDataManager.statusWork.jobEditData.jobId;
		d.JobAvatarId = masterDataManager.statusWork.jobEditData.avatarId;

	}
	
	
	
	/// <summary>
	/// 物理攻撃、魔法攻撃を線形算出
	/// </summary>
	private int calcValue(int _job_id, int _avatar_id, uUserCardDeckSet.DECK_CATEGORY DeckCategory, uUserCardDeck.DECK_KIND deckKind, List<uUserCard> cards, int phisicalOrMagic)
	{
		int valueTotal = 0;
		
		JobData jobData = null;
		JobAvatarData avatarData = null;
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData( _job_id );
		
		
		// Fills in missing ids. With both ids, both records are looked up. With only a job id, the
		// job's default avatar is used. With only an avatar id, the job comes from that avatar.
		// With neither, both records stay null.
		if (_job_id > 0 && _avatar_id > 0) {
			jobData = masterDataManager.Instance.GetJobData( _job_id ) ;
			avatarData = masterDataManager.Instance.GetJobAvatarData(_avatar_id);
		}
		else if (_job_id > 0) {
			jobData = masterDataManager.Instance.GetJobData( _job_id ) ;
			avatarData = masterDataManager.Instance.GetJobAvatarDefaultData( _job_id );
			_avatar_id = avatarData.JobAvatarId;
		}
		else if (_avatar_id > 0) {
			avatarData = masterDataManager.Instance.GetJobAvatarData( _avatar_id );
			jobData = masterDataManager.Instance.GetJobData( avatarData.JobId );
			_job_id = jobData.JobId;
		}

		
		// Owned job: each card's base value goes through avatarData.CalcValue with the job level,
		// the card's type and kind, and the count from the loop below.
		if (userJobData != null) {
			int iLv = (userJobData == null ? 1 : userJobData.level);
			
			
			//アバターボーナス計算を行うために、獲得済みのスタンダードアバターの数を算出
			List<JobAvatarData> jobAvatarList = masterDataManager.Instance.GetUserAvatarDataFromJobId(userJobData.jobId);
			// Counts the job's avatars whose CharaAvatarFlg is false. Example: three avatars with
			// one flagged give 2.
			int iAvatarNum = 0;
			if (jobAvatarList != null && jobAvatarList.Count > 0) {
				foreach (var d in jobAvatarList) {
					if (d.CharaAvatarFlg == false ) {
						iAvatarNum++;
					}
				}
			}

			
			foreach (var d in cards) {
				if (d == null) continue; //0クリアや、無しもあるので。

				CardData card = masterDataManager.Instance.GetCardData(d.cardId);
				// A phisicalOrMagic of 1 selects the physical base value; any other value selects
				// the magic one.
				int iOriginalValue = (phisicalOrMagic == 1 ? d.originalPhysicalValue : d.originalMagicValue);
				
				if( card == null ){
					continue;
				}
				
				valueTotal += avatarData.CalcValue(iOriginalValue, iLv, card.CardTypeId, card.CardKindId, iAvatarNum);
				
			}
		}
		else
		{
			// Without an owned job record, the raw base values are added unchanged.
			foreach (var d in cards) {
				if (d == null) continue; //0クリアや、無しもあるので。

				CardData card = masterDataManager.Instance.GetCardData(d.cardId);
				int iOriginalValue = (phisicalOrMagic == 1 ? d.originalPhysicalValue : d.originalMagicValue);
				
				valueTotal += iOriginalValue;			
				
			}
		}
		
		return valueTotal;
	}

}
