/*
 * Runs the raid gacha screen: Init loads tutorial talk data if needed and waits for a batched API
 * request that refreshes the marquee, then SetView fills the stone count, prices, banner and pull
 * buttons from master data. Each pull button opens the confirmation dialog under the button_called
 * guard and passes ShowResult as its finish callback. ShowResult waits for the gacha animation,
 * may show the rare-result dialog and decides whether a review prompt is due, then calls SetView
 * again, whose coroutine shows that prompt once the intro animation ends. UIGacha, declared
 * alongside, holds only static flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DataTable;
using SERVER_API;

/// <summary>
/// Is10SRGachaLoop is initialized to false explicitly; the other flags take the bool default, also
/// false.
/// </summary>
public class UIGacha
{
	public static bool IsStepupGachaLoop;
	public static bool Is10SRGachaLoop = false;
	public static bool IsGachaOpenAll;
	public static bool IsGachaFlag1;	
	public static bool IsGachaFlag2;
	public static bool IsGachaFlag3;
}

public class UIScreenMonsterSubjugationGacha : UIScreen
{
	[SerializeField]
	GameObject TopObject;

	[SerializeField]
	UILabel labelStoneNum;
	[SerializeField]
	UICompositeToggle toggleGachaButton;
	[SerializeField]
	UICompositeToggle toggleGachaButtonNum;

	[SerializeField]
	UILabel labelGachaOneNum;
	[SerializeField]
	UILabel labelGachaOneNumSingle;
	[SerializeField]
	UILabel labelGachaOneNumGray;

	[SerializeField]
	TextMeshPro multiButtonGachaCount;
	[SerializeField]
	UILabel labelGachaMultiNum;

	[SerializeField]
	UITexture texturePickup;

	[SerializeField]
	UIScrollStringFont marquee;
	/// <summary>
	/// The setter replaces marqueeTextList with a one-entry list; the getter returns its first
	/// entry, or null before anything was set.
	/// </summary>
	protected string DefaultMarquee {
		get {
			return marqueeTextList == null? null : marqueeTextList[0];
		}
		set {
			marqueeTextList = new List<string>();
			marqueeTextList.Add(value);
		}
	}
	protected List<string> marqueeTextList;

	protected bool isShowDialogReview = false;

	[SerializeField]
	UICanvasWidgetBase canvas;
	[SerializeField]
	private UIPanel Panel_Footer;
	[SerializeField]
	private AnimationTransformController AnimController;


	private UIPartsPocoSystem	pocoBtn;
	private UIPartsCommonBack	backBtn;

	int	isSetCount;

	/// <summary>
	/// 連続ガチャの回数
	/// </summary>
	int multiCount = 1;

	/// <summary>
	/// When true, the back button re-enters the raid through RaidBattleManager instead of the base
	/// back navigation.
	/// </summary>
	public bool isFromRaid = false;

	int haveStoneNum = 0;
	int m_StoneNum = 0;
	int m_gachaThemeId = 0;

	bool isAPIFinish;
	/// <summary>
	/// Set when a confirmation dialog opens; the next SetView then fades the camera back in and
	/// clears it.
	/// </summary>
	bool isAnimationCall;
	int lastId;

	protected override IEnumerator Init()
	{
		// The fallback marquee is set before ApiAccess because cbErrorForApi shows this list if
		// the batch fails.
		DefaultMarquee = "レイドガチャは[ffff00]1日1回無料！[-]次元石を使用して武具や様々な強化アイテムが獲得できます。レイドを討伐して次元石を集めよう！";

		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM025, 1.0f, true);

		isAPIFinish = false;

		pocoBtn		= UIPartsPocoSystem.Create(Panel_Footer);
		backBtn		= UIPartsCommonBack.Create(Panel_Footer);
		isSetCount = 0;

		// The tutorial talk data is loaded here because SetView starts the talk of this same sub
		// tutorial when the check still holds.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GACHA_RAID))
		{
			yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_tutorial_001"));
		}

		// Waiting lets the API batch end before SetView reads master data such as GachaRaid and
		// the suffix constant.
		yield return ApiAccess();
		canvas.CanvasIn();
		SetView();
	}


	protected override void OnShown()
	{
		base.OnShown();
	}

	/// <summary>
	/// Sends the marquee, raid gacha and unity-constant requests as one batch and returns the
	/// coroutine so Init can wait; success fills the marquee from master data, failure falls back
	/// to marqueeTextList.
	/// </summary>
	UnityEngine.Coroutine ApiAccess()
	{
		var apis = new List<APIRequestBase>();

		var userMarqueeGet = new APIRequestUserMarquee();
		userMarqueeGet.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_RAID);
		apis.Add(userMarqueeGet);
		var api_gacha = new APIRequestGachaRaid();
		apis.Add(api_gacha);

		var dbConst = new APIRequestDatabaseUnityConst();
		dbConst.unityKey = "gachaRaidSuffixWord";
		apis.Add(dbConst);

		return APIAgent.Instance.Access<APIResponseUserMarquee>(apis, (data)=>
		{
			SetMarquee();
		}
		, (e)=>
		{
			cbErrorForApi();
		});
	}

	protected void SetMarquee()
	{
		SetMarquee(masterDataManager.Instance.UserMarquee.MarqueeTextList);
	}

	protected void SetMarquee(List<string> list)
	{
		if (marquee == null)
			return;

		// While its tween runs, the list goes to TextBuilder instead of SetTextList; otherwise the
		// builder is cleared and the list is set at once.
		if(marquee.IsTweenRunning(marquee.gameObject))
		{
			marquee.TextBuilder = ()=>{return list;};
		}
		else
		{
			marquee.TextBuilder = null;
			marquee.SetTextList(list);
		}
	}

	protected void StartMarquee()
	{
		if (marquee == null)
			return;

		// marqueeTextList is loaded only when no text is present yet; the scroll restarts either
		// way.
		if(marquee.text == null)
		{
			marquee.SetTextList(marqueeTextList);
		}
		LogHelper.Log("########################## レイドガチャ");
		LogHelper.Log("########################## " + marquee.text);
		marquee.ReStart();
	}

	// エラー
	void cbErrorForApi()
	{
		SetMarquee(marqueeTextList);
	}

	/// <summary>
	/// Re-requests the API batch without waiting for it and starts the camera fade at once.
	/// </summary>
	public void BlackIn()
	{
		ApiAccess();
		RsGUIManager.CameraFadeBlackIn (RsGUIManager.FADE_SPEED.NORMAL);
	}

	void SetView()
	{
		// Only the first SetView assigns the theme id; later calls keep it.
		if( m_gachaThemeId == 0 )
		{	// レイドガチャのIDは 6
			m_gachaThemeId = (int)GachaTypeDef.MONSTER_SUBJUGATION;
		}

		pocoBtn.gameObject.SetActive(true);
		backBtn.gameObject.SetActive(true);
		lastId = 0;

		if (TopObject) {
			TopObject.SetActive (true);

		}

		{   // ガチャ一回分の次元石数
			// Price of one pull in the item currency; if no row is found, m_StoneNum keeps its
			// previous value.
			GachaThemePriceTypeData data01 = masterDataManager.Instance.GetGachaThemePriceTypeData (m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.ITEM);
			if (data01 != null) {
				m_StoneNum = data01.Price;
			}
		}

		// 持っている次元石の数
		uUserItemListData user_data = masterDataManager.Instance.GetUserItem (33);
		// A missing user item row counts as zero owned.
		haveStoneNum = (user_data == null) ? 0 : user_data.itemLife;

		// アイテムの最大数
		ItemData itemData = masterDataManager.Instance.GetItemData (33);
		if (itemData != null) {
			if (labelStoneNum) {
				// Shows owned and maximum with group separators, e.g. 1234 and 5000 give
				// "1,234/5,000".
				labelStoneNum.text = string.Format ("{0:#,0}", haveStoneNum) + string.Format ("/{0:N0}", itemData.ItemLifeMax);
			}

			LogHelper.Log ("MonsterGacha : haveStoneNum : " + haveStoneNum);
			LogHelper.Log ("MonsterGacha : _itemData.ItemLifeMax : " + itemData.ItemLifeMax);
		}

		if( texturePickup != null )
		{
			// サフィックス名
			string urlSuffix = string.Empty;
			if (masterDataManager.Instance.DataBaseUnityConst != null)
			{
				uDataBaseUnityConstData suffix;
				suffix = masterDataManager.Instance.DataBaseUnityConst.gachaRaidSuffixWord;
				if (suffix != null)
				{
					urlSuffix = suffix.unityValue;
				}
			}

			// Without the suffix constant the banner path ends at its base name; the material is
			// assigned when the async load calls back.
			string texturePath = string.Format("UIParts/Gacha/Gacha01_RaidGacha_Banner_01{0}", urlSuffix);

			RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(texturePath,
				(Material x)=>
				{
					texturePickup.material = x;
				}
			);
		}

		/* 普通(白)ガチャ */
		bool isGachaFlg = masterDataManager.Instance.GachaRaid.playedTodayFlg;
		// Not yet played today selects the free-pull state of the toggle; otherwise the prices and
		// the multi-pull count are filled in.
		if (!isGachaFlg) {
			if (toggleGachaButton) {
				toggleGachaButton.booleanValue = true;
			}
		} else {
			if (toggleGachaButton) {
				toggleGachaButton.booleanValue = false;
			}

			if (labelGachaOneNum) {
				labelGachaOneNum.text = NumberDisp.Instance.ConvNum (m_StoneNum,3);
			}
			if( labelGachaOneNumSingle ){
				labelGachaOneNumSingle.text = NumberDisp.Instance.ConvNum  (m_StoneNum,3);
			}
			if( labelGachaOneNumGray ){
				labelGachaOneNumGray.text = NumberDisp.Instance.ConvNum  (m_StoneNum,3);
			}

			// Number of affordable pulls, e.g. 250 owned at 50 each gives 5: below 1 selects index
			// 1, exactly 1 selects index 2, 2 to 9 sets multiCount to that number, and 10 or more
			// caps it at 10.
			int possibleCount = haveStoneNum / m_StoneNum;
			if (possibleCount <= 0 ){
				// 次元石不足
				toggleGachaButtonNum.SetIndexValue(1);
			}else if(possibleCount == 1 ){
				// 次元石が１回分
				toggleGachaButtonNum.SetIndexValue(2);
			}else if(1 < possibleCount && possibleCount < 10 ){
				multiCount = possibleCount;
				toggleGachaButtonNum.SetIndexValue(0);
			}else{
				multiCount = 10;
				toggleGachaButtonNum.SetIndexValue(0);
			}

			if (multiButtonGachaCount) {
				multiButtonGachaCount.text = multiCount.ToString () + "連ガチャ";
			}

			if (labelGachaMultiNum) {
				// The multi price is count times unit price, e.g. 5 × 50 = 250, formatted by
				// ConvNum.
				labelGachaMultiNum.text = NumberDisp.Instance.ConvNum (multiCount * m_StoneNum,3);
			}
		}

		if (isAnimationCall)
		{
			RsGUIManager.CameraFadeBlackIn (RsGUIManager.FADE_SPEED.NORMAL);
			isAnimationCall = false;
		}

		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GACHA_RAID))
		{
			SubTutorialTalk();
		}

		RsUtil.StartCoroutineSafe (this, canvas.FadeIn ());
		// SetViewCoroutine, started next, sets the controller's Callback and waits for this
		// sequence to end.
		AnimController.AnimationSequence();

		RsUtil.StartCoroutineSafe (this, SetViewCoroutine());
	}
	
	protected IEnumerator SetViewCoroutine()
	{
		// アニメーション中は待つ
		if (AnimController != null) {
			bool wait = true;
			// This replaces any earlier Callback; the loop yields one frame at a time until the
			// controller invokes it.
			AnimController.Callback = () =>
			{
				wait = false;
			};
			while (wait)
				yield return null;
		}

		// The review prompt needs the flag set by ShowResultCoroutine and IS_AU false; the barrier
		// constant blocks it unless its value is exactly "0".
		if (isShowDialogReview && !masterDataManager.Instance.IS_AU)
		{
			// レビュー押下バリアの設定
			bool barrier = false;
			if (masterDataManager.Instance.DataBaseUnityConst != null) {
				uDataBaseUnityConstData data = null;
				data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;

				if (data != null) {
					string val = data.unityValue;
					if (!val.Equals ("0")) {
						barrier = true;
					}
				}
			}

			// バリア表示設定が0の時だけ表示
			if( barrier == false )
			{
				bool wait = true;
				// Closing the dialog clears both wait and isShowDialogReview, so the prompt is
				// shown once per qualifying result.
				System.Action<int> callback = (int x) => {
					wait = isShowDialogReview = false;
				};
				
				var dialog = RsGUIManager.ReqDialog<UIDialogReview> ("Gacha/UIDialogReview", true, callback);
				if (dialog == null) {
					wait = isShowDialogReview = false;
				} else {
					dialog.msg.text = masterDataManager.Instance.MessageForKey ("DIALOG_REVIEW_RAID_GACHA_SSR_MESSAGE");
					while (wait)
						yield return null;

					// Persisting isFirstSSRinRaid stops ShowResultCoroutine from setting the
					// review flag again.
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSRinRaid = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			}
		}
	}

	void HideObject()
	{
		TopObject.SetActive (false);
	}

	/// <summary>
	/// Finish callback of the confirmation dialog: it reactivates the screen but keeps it at alpha
	/// 0 while the result animation plays, and ShowResultCoroutine restores it afterwards.
	/// </summary>
	void ShowResult()
	{
		gameObject.SetActive (true);
		panel.alpha = 0;
		RsUtil.StartCoroutineSafe (this, ShowResultCoroutine ());
	}
	
	IEnumerator ShowResultCoroutine()
	{
		yield return RsUtil.StartCoroutineSafe (this, UIScreenGachaBase.BackToAnimation (AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA));

		// Only multi-pull results (Times above 1) show the rare-result dialog, and the coroutine
		// waits until that dialog closes.
		if( masterDataManager.AnimationGachaData.Times > 1 )
		{
			bool wait = true;
			System.Action<int> callback = (int x) =>
			{
				wait = false;
			};
			var dialog = RsGUIManager.ReqDialog<UIDialogGachaRareResult>("Gacha/UIDialogGachaRareResult", true, callback);

			if( dialog != null )
			{
				dialog.GachaThemeId = m_gachaThemeId;
				while (wait)
					yield return null;
			}
		}

		// レビュー押下サイクルチェック
		bool debug = false;	// 強制的に表示するとき用
		isShowDialogReview = false;
		// A result of STAR5 or higher asks for a review only while isFirstSSRinRaid is unset;
		// debug forces the prompt.
		if (masterDataManager.AnimationGachaData.MaxCardRare >= CardData.eCardRare.STAR5 || debug )
		{
			if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSRinRaid || debug)
			{
				isShowDialogReview = true;
			}
		}

		// Clears the result card images, restores the panel and rebuilds the view so the counts
		// and prices reflect the pull.
		masterDataManager.AnimationGachaData.ClearOutCardImages();
		panel.alpha = 1;
		canvas.CanvasIn ();
		SetView ();
	}

	public override void OnClick_BackButton ()
	{
		if (isFromRaid)
		{
			RaidBattleManager.isRaidbossInfoAccessSuccess = true;
			RaidBattleManager.InitRaid ();
		} else {
			base.OnClick_BackButton ();
		}
	}

	/// <summary>
	/// Re-entry guard shared by the three pull buttons: set on click, and cleared when the dialog
	/// closes, when it cannot be created, or when stones are short.
	/// </summary>
	bool button_called = false;
	void OnClick_MuryoButton ()
	{
		if (button_called) {
			return;
		}
		button_called = true;

		System.Action<int> callback = (int x) => {
			button_called = false;
		};
		UIDialogMonsterSubjugationGachaConfirm dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm> ("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, callback);
		if (dialog == null) {
			button_called = false;
			return;
		}

		// The free pull skips the stone check; ShowResult runs when the dialog finishes.
		dialog.SetFinishCallback (ShowResult);
		dialog.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;
		dialog.multiCount = 1;
		dialog.bFree = true;
		isAnimationCall = true;

		RsUtil.StartCoroutineSafe (this, dialog.SetView ());
	}

	void OnClick_SingleButton ()
	{
		if (button_called) {
			return;
		}
		button_called = true;

		// The single pull needs owned stones of at least one unit price.
		if (m_StoneNum <= haveStoneNum) {

			System.Action<int> callback = (int x) => {
				button_called = false;
			};
			UIDialogMonsterSubjugationGachaConfirm dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm> ("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, callback);
			if (dialog == null) {
				button_called = false;
				return;
			}
			
			dialog.SetFinishCallback (ShowResult);
			dialog.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;
			dialog.multiCount = 1;
			dialog.bFree = false;
			isAnimationCall = true;
			
			RsUtil.StartCoroutineSafe (this, dialog.SetView ());

		} else {
			UIDialogMsg.ShowDialog(string.Empty, "次元石が足りません");
			button_called = false;
		}

	}

	void OnClick_MultiButton ()
	{
		if (button_called) {
			return;
		}
		button_called = true;

		// Needs at least two pulls' worth, matching SetView, which sets multiCount only when two
		// or more pulls are affordable.
		if ((m_StoneNum * 2) <= haveStoneNum)
		{

			System.Action<int> callback = (int x) => {
				button_called = false;
			};
			UIDialogMonsterSubjugationGachaConfirm dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm> ("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, callback);
			if (dialog == null) {
				button_called = false;
				return;
			}

			dialog.SetFinishCallback (ShowResult);
			dialog.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;
			dialog.multiCount = multiCount;
			dialog.bFree = false;
			isAnimationCall = true;
			
			RsUtil.StartCoroutineSafe (this, dialog.SetView ());

		} else {
			UIDialogMsg.ShowDialog(string.Empty, "次元石が足りません");
			button_called = false;
		}

	}

	/// <summary>
	/// Help, Detail and History all open the same web detail page for this theme.
	/// </summary>
	void OnClick_Help ()
	{
		UIScreenGachaBase.OpenDialogWebDetail ("レイドガチャの中身", "RaidGachaDetail", m_gachaThemeId);
	}

	void OnClick_Detail ()
	{
		UIScreenGachaBase.OpenDialogWebDetail ("レイドガチャの中身", "RaidGachaDetail", m_gachaThemeId);
	}

	void OnClick_History ()
	{
		UIScreenGachaBase.OpenDialogWebDetail ("レイドガチャの中身", "RaidGachaDetail", m_gachaThemeId);
	}

	void OnClick_GachaTop ()
	{
		RsGUIManager.ReqScreen ("Gacha/UIScreenGachaTop", true, false);
	}

	void OnClick_GachaMenu ()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogGachaMenu> ("Gacha/UIDialogGachaMenu", true);
		if (dialog != null) {
			dialog.gachaThemeId = m_gachaThemeId;
		}
	}
	/// <summary>
	/// Plays the raid gacha sub tutorial talk loaded in Init and reports the sub tutorial as ended
	/// when the talk callback runs.
	/// </summary>
	void SubTutorialTalk()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false,false);

		RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");
		RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_RAID_GACHA_001", (int x)=>{

			TutorialManager.SUB_TUTORIAL_ID subTutoType = TutorialManager.SUB_TUTORIAL_ID.GACHA_RAID;

			RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(subTutoType, ()=>
			{
			}, false);
		});
	}
}
