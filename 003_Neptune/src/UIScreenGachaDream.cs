/*
 * Shows a gacha top screen whose layout is chosen at random each time SetView runs: one of the
 * four DreamGachaType values sets the banner and main toggles, and the crystal labels are
 * refreshed. Init builds the shared NGUI parts, sends a marquee request and polls isAPIFinish,
 * which the success callback sets after SetView; on an error the screen goes back instead. SetView
 * also runs on reload, after the result dialog and on return from the shop. The play buttons
 * compare the per-draw costs with the player's crystals, and DoGacha hides the top object and
 * sends the draw, card, item and user status requests together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaDream : UIScreen
{
	public enum DreamGachaType
	{
		BEFORE_PURCHASE,
		AFTER_PURCHASE,
		WAITING_RESULT,
		RESULT,
	}

	[SerializeField]
	private GameObject TopObject;

	[SerializeField]
	private UILabel CrystalNum;
	[SerializeField]
	private UILabel CrystalFreeNum;

	[SerializeField]
	private GameObject Schedule;
	[SerializeField]
	private UILabel ScheduleTime;

	[SerializeField]
	private GameObject Timer;
	[SerializeField]
	private UILabel LimitTime;

	[SerializeField]
	private GameObject goBeginnersInfo;

	[SerializeField]
	private UICompositeToggle		toggleBanner;
	[SerializeField]
	private UICompositeToggle		toggleMain;

	[SerializeField]
	private UIPartsGachaAvalonTopScroll	ScrollArea;
	[SerializeField]
	private UIPartsGachaTypeShotTopScrollList ScrollList;

	[SerializeField]
	private GameObject _Character;

	[SerializeField]
	GameObject	CardShine;

	[SerializeField]
	private UICompositeToggle		toggleCardShine;

	// 初回ボタンの演出制御
	[SerializeField]
	private GameObject InitialButtonInfo; // 無料10連ガチャの無いときのお知らせ

	// ガチャ回数
	private int gachaNum = 0;

	[SerializeField]
	private UILabel		labelGachaSingleCrystalNum;
	[SerializeField]
	private UILabel		labelGachaSingleCrystalFreeNum;
	[SerializeField]
	private	GameObject		BtnPlayMulti;
	[SerializeField]
	private UILabel		labelGachaMultiCrystalNum;
	[SerializeField]
	private UILabel		labelGachaMultiCrystalFreeNum;
	[SerializeField]
	private UICompositeToggle		toggleButtonFukidashi;

	/// <summary>
	/// Set only by cbSuccessApi; Init yields each frame until it is true.
	/// </summary>
	private	bool			isAPIFinish;

	/// <summary>
	/// Overwritten with a random state by every SetView.
	/// </summary>
	public DreamGachaType dreamGachaType;
	private int m_gachaTryNum;

	/// <summary>
	/// Draws per multi play; OnClick_DoTen multiplies the per-draw costs by it.
	/// </summary>
	private int multiCount = 10;

	/// <summary>
	/// Per-draw cost in free and paid crystals; with multiCount 10 a multi draw needs 50 of either.
	/// </summary>
	private int m_CrystalFreeNum = 5;
	private int m_CrystalNum = 5;

	private bool isKira = false;
	private bool m_IsDebug = true;

	// Debug用の処理
	private void InitForDebug(){
	}

	protected override IEnumerator Init()
	{
		LogHelper.Log("AvalonGacha : Init");

		isAPIFinish = false;

		// NGUIコンポーネント生成
		UIPartsPocoSystem.Create(this);
		UIPartsCommonBack.Create(this);

		// The returned coroutine is not awaited; the loop below waits on the flag instead, which
		// is never set on error because cbErrorForApi calls OnClick_BackButton.
		ApiAccess();
		while( !isAPIFinish ){
			yield return null;
		}

		yield break;
	}

	protected override void OnReload()
	{
		LogHelper.Log("AvalonGacha : OnReload");
		// SetView runs before the base reload, so the state is re-rolled first.
		SetView();
		base.OnReload();
	}

	// バナー情報のみ
	private UnityEngine.Coroutine ApiAccess()
	{
		LogHelper.Log("AvalonGacha : ApiAccess");
		var apiRequests = new List<APIRequestBase>();

		// gacha_pattern
		var req = new APIRequestUserMarquee();
		req.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_RARE);
		apiRequests.Add(req);

		return APIAgent.Instance.Access<APIResponseUserMarquee>(apiRequests,
			(res) =>
			{
				cbSuccessApi();
			},
			(e) =>
			{
				cbErrorForApi();
			});
	}

	private void cbSuccessApi()
	{
		LogHelper.Log("AvalonGacha : cbSuccessApi");
		SetView();
		isAPIFinish = true;
	}

	private void cbErrorForApi()
	{
		LogHelper.Log("AvalonGacha : cbErrorForApi");
		OnClick_BackButton();
	}

	private void SetView()
	{
		// 開始演出見たいに必ずトップキャラクターが見えるようにする必要が在る
		TopObject.SetActive(true);

		// ランダムガチャ
		// 4つのタイプを内部変数
		int rngen = UnityEngine.Random.Range( 0, 4 );
		// Random.Range with int bounds excludes the upper one, giving 0 to 3, which map to the
		// enum values in declaration order.
		dreamGachaType = (DreamGachaType)rngen;

		// Banner and main toggle indexes per state: before purchase 0 and 0, after purchase 0 and
		// 1, waiting result 1 and 1, result 1 and 2.
		switch(dreamGachaType){
		case DreamGachaType.BEFORE_PURCHASE:
			toggleBanner.SetIndexValue(0);
			toggleMain.SetIndexValue(0);
			break;
		case DreamGachaType.AFTER_PURCHASE:
			toggleBanner.SetIndexValue(0);
			toggleMain.SetIndexValue(1);
			break;
		case DreamGachaType.WAITING_RESULT:
			toggleBanner.SetIndexValue(1);
			toggleMain.SetIndexValue(1);
			break;
		case DreamGachaType.RESULT:
			toggleBanner.SetIndexValue(1);
			toggleMain.SetIndexValue(2);
			break;
		}

		// 画面表示二必要な情報の設定
		CrystalNum.text = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystal );
		CrystalFreeNum.text =NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystalFree );
	}

	private System.Collections.IEnumerator SetActiveCardShineEffect(){
		// Hiding first lets the shine restart; it reappears after 2 seconds and plays its
		// particles once.
		CardShine.SetActive( false );
		yield return new WaitForSeconds( 2.0f );
		CardShine.SetActive( true );
		CardShine.GetComponent<ParticleActivation>().PlayOneShot( true );
	}

	/**
	* キャラクターの表示をさせる
	*/
	protected UnityEngine.Coroutine SetAvatar(GameObject go,int avatarId)
	{
		if (go == null)
		{
			return null;
		}
		// The coroutine runs on the AnimatorManager instance rather than on this screen; a null
		// object returns null without starting it.
		return RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, co_SetAvatar(go, avatarId));
	}

	protected IEnumerator co_SetAvatar(GameObject go, int avatarId)
	{
		SkeletonDataAsset sklData = null;

		if (go == null)
		{
			yield break;
		}

		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if(avatarSkeletonData == null)
		{
			LogHelper.LogFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}
		// Skeleton data is cached by file name; on a miss it is loaded asynchronously and added to
		// the cache so later calls reuse it.
		sklData = AnimatorManager.GetCacheObject<SkeletonDataAsset>(avatarSkeletonData.Filename);
		if (sklData == null)
		{
			bool isLoaded = false;
			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (x) =>
			{
				// The loaded data is stored, and the wait ends, only while the target object still
				// exists.
				if (go != null)
				{
					sklData = x;
					AnimatorManager.AddCacheObject(avatarSkeletonData.Filename, sklData);
					isLoaded = true;
				}
			});

			while (isLoaded == false)
			{
				yield return null;
			}
		}

		SkeletonAnimation _sklAnim = go.GetComponent<SkeletonAnimation>();
		if (sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			_sklAnim.Reset();
			// The loop flag is set on _Character's SkeletonAnimation, whichever object was passed
			// in.
			_Character.GetComponent<SkeletonAnimation>().loop = true;
		}
		else
		{
			LogHelper.LogErrorFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, avatarSkeletonData.Filename);
		}

		// Materials stored by ClipYForShader are reset after the new skeleton is applied, when
		// that component exists.
		ClipYForShader clipYForShader = go.GetComponent<ClipYForShader>();
		if (clipYForShader)
		{
			clipYForShader.ResetSroredMaterials();
		}
	}

	private System.Collections.IEnumerator AvatarFirstAnimation(){
		// Turns on the wink after a 0.4 second delay.
		yield return new WaitForSeconds( 0.4f );
		_Character.GetComponent<NGUIForSpine>().SetWink( true );
	}

	private void HideObject()
	{
		TopObject.SetActive(false);
	}
	/**
	 * ウィッシュス期間中
	 */
	private void SetScheduleTime()
	{
		var producList = masterDataManager.shopWork.ProductList;

		if(producList != null)
		{
			// Month, day and hour are written unpadded followed by the hour suffix, so 9 o'clock
			// appears as 9, not 09.
			System.DateTime convDate = System.DateTime.Parse(producList.closeTime);
			ScheduleTime.text = "" + convDate.Month + "/" + convDate.Day + " " + convDate.Hour + "時まで";
		}
	}
	/**
	 * 期間残り時間
	 */
	private void SetCountDownTime(){
	}

	private void ShowResult()
	{
		UIDialogGachaRareResult dialog = RsGUIManager.ReqDialog<UIDialogGachaRareResult>( "Gacha/UIDialogGachaRareResult", true );
		// Closing the result dialog runs SetView, which picks a new random state.
		dialog.Callback = SetView;
	}
	/// <summary>
	/// Enough paid crystals or enough free crystals is sufficient; the not-enough dialog opens only
	/// when both fall short.
	/// </summary>
	public void OnClick_DoSingle(){
		// ガチャチェックの共通化
		if( m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal ||
			m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree ){
		}else{
			UIDialogGachaCrystalNotEnough dialog = RsGUIManager.ReqDialog<UIDialogGachaCrystalNotEnough>("Gacha/UIDialogGachaCrystalNotEnough", true);
		}
	}
	/// <summary>
	/// Same check as the single draw with each cost multiplied by multiCount, e.g. 5 × 10 = 50.
	/// </summary>
	public void OnClick_DoTen(){

		// ガチャチェックの共通化
		if( m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal ||
			m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree ){
		}else{
			UIDialogGachaCrystalNotEnough dialog = RsGUIManager.ReqDialog<UIDialogGachaCrystalNotEnough>("Gacha/UIDialogGachaCrystalNotEnough", true);
		}

	}
	/**
	 * クリスタルの数の変化
	 */
	private void OnClick_ToShop()
	{
		// SetView is handed over as the shop's return callback, so the crystal labels and state
		// refresh afterwards.
		UISupporter.OnClick_ToShop(SetView);
	}

	/**
	 * クリスタルの情報が変わった
	 *
	 * @param   void
	 * @return  void
	 */
	private void cbSuccessForUserStatus()
	{
		LogHelper.Log("AvalonGacha : cbSuccessForUserStatus");

		// ガチャを回した後の表示系の変更がここに入る状態
		ScrollArea.SetView();
		// Only the paid crystal label is refreshed here.
		CrystalNum.text = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystal );
	}

	private void DoGacha(int _playCount,int _assetValue = 1)
	{
		// UI表示なくす
		HideObject();

		// The draw count is stored for the gacha animation before the request goes out.
		masterDataManager.AnimationGachaData.Times = _playCount;

		// ガチャ回します
		RsGUIManager.ShowBarrier(false);
		var apiRequests = new List<APIRequestBase>();

		var req = new APIRequestGachaPlay();
		req.gachaThemeId = 1;
		req.priceType = 2;
		req.assetValue = _assetValue;
		req.playCount = _playCount;

		apiRequests.Add(req);

		APIRequestCardList reqCardList = new APIRequestCardList();
		apiRequests.Add(reqCardList);

		APIRequestItemList reqItemList = new APIRequestItemList();
		apiRequests.Add(reqItemList);

		// User status is requested together with the draw so the crystal counts reflect the spend.
		APIRequestUserStatus reqUserStatus = new APIRequestUserStatus();
		apiRequests.Add(reqUserStatus);

		APIAgent.Instance.Access<uGachaPlay>(apiRequests,
			(res) =>
			{
				CbGachaPlaySuccess();
			},
			(e) =>
			{
				CbGachaPlayError();
			}
			);
	}

	// ガチャ成功シタ
	private void CbGachaPlaySuccess()
	{
		// ガチャスタート
		LogHelper.Log("AvalonGacha : CbGachaPlaySuccess");

		StartGacha();

		return;
	}

	private void CbGachaPlayError()
	{
		LogHelper.Log("AvalonGacha : CbGachaPlayError");
	}

	private void StartGacha( ){
	}

	/**
	 * たんに武具情報を見せるだけ
	 */
	private void OnClick_News()
	{
		UIDialogWebView.ShowDialog("新規追加武具", "simpleView/Index?page=DreamGachaDetail&isWebViewLaunch=1");
	}

	// ガチャメニュー
	private void OnClick_GachaMenu()
	{
		UIDialogGachaMenu dialog = RsGUIManager.ReqDialog<UIDialogGachaMenu>("Gacha/UIDialogGachaMenu", true);
		// The menu dialog is given theme id 15 after it is requested.
		dialog.gachaThemeId = 15;
	}

	// カード一覧
	private void OnClick_CardList()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaDischargeCatalog", true);
	}

	// 当選景品一覧
	private void OnClick_PrizeList()
	{
	}

	// 当選者一覧
	private void OnClick_WinnerList()
	{
	}

	// 当選番号一覧
	private void OnClick_WinNoList()
	{
	}
}
