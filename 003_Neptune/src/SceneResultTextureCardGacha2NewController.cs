/*
 * Runs one gacha result slot's detail screen. SceneResultTextureCardGacha2.SetNewController fills
 * in its card data. Pause opens the detail at once for a single draw; for several draws it pauses
 * the slot's animation and opens the detail 0.1 s later. Detail publishes the card to
 * AnimationGachaData and creates a card or item detail UI that calls CallBack on close. ExitDetail
 * then boots the UI out, and CallBackStartAnimation destroys it and either fires the base animator
 * event (single draw) or resumes the paused sequence.
 */
using UnityEngine;
using System.Collections;

////////////////////////////////////////////////////////////////////////////////////////////////////////
///
///	ガチャ結果のカードの詳細画面を表示する処理をかく
///
public class SceneResultTextureCardGacha2NewController : AnimatorBase
{
	public enum GachaType
	{
		RareGacha = 0,
		MonsterGacha = 1,
		Recipe = 2,
	}

	/// <summary>
	/// Its AnimationTransformController is paused in PauseInvoke and resumed in
	/// CallBackStartAnimation.
	/// </summary>
	[SerializeField]
	public GameObject go;
	[SerializeField]
	public GameObject fxRaidLine;

	/// <summary>
	/// Set by SceneResultTextureCardGacha2.SetNewController before any detail is opened.
	/// </summary>
	public int CardId = 0;
	public masterDataManager.eAssetCategory AssetCategory;
	public bool isCard = false;
	public bool isCardNew = false;
	public int bonusAvatarId = 0;

	// 配列の何番目に格納されているか確認するために使う
	public int cardIndex = 0;

    // ガチャの種類
	[SerializeField]
	public GachaType gachaType = GachaType.RareGacha;

	private UIPartsGachaAvatarGet m_UiPartsGachaAvatarGet;
	private GameObject m_camera;

	/// <summary>
	/// Cleared each time it runs, so it fires at most once per assignment.
	/// </summary>
	public System.Action CallBackInstance = null;
	/// <summary>
	/// Set in OnDestroy; CallBack checks it, so a detail UI that closes after this object is gone
	/// starts no coroutine.
	/// </summary>
	private bool isDestroy = false;
	/// <summary>
	/// Detail UI created by Detail; the exit path reads it and destroys it.
	/// </summary>
	private GameObject _UIPartsObj = null;

	////////////////////////////////////////////////////////////////////////////////////////////////
	/// 1件の場合は、そのまま詳細を表示し、複数件の場合は PauseInvoke() を呼び出す
	public void Pause()
	{
        LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : Pause");

		// With a single draw there is no running sequence to pause, so the callback runs and the
		// detail opens immediately.
		if (masterDataManager.AnimationGachaData.Times == 1)
		{
			if (CallBackInstance != null)
			{
				CallBackInstance();
				CallBackInstance = null;
			}
			Detail ();
		}
		else
		{
			PauseInvoke();
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////
	/// アニメーションを一旦止めて、少し遅らせて詳細を表示する
	private void PauseInvoke()
	{
        LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : PauseInvoke");

		// timeScale is set to zero only around the pause call and restored at once, so later
		// animation runs at normal speed.
		Time.timeScale = 0f;
		AnimationTransformController animator = go.GetComponent<AnimationTransformController>();
		animator.PauseAnimationSequence();
		Time.timeScale = 1.0f;

		AMInvoke(WaitForDetail, 0.1f);
	}
	private void WaitForDetail()
	{
		if (CallBackInstance != null)
		{
			CallBackInstance();
			CallBackInstance = null;
		}
		Detail ();
	}
	////////////////////////////////////////////////////////////////////////////////////////////////
	/// カードの詳細、またはアイテムの詳細を表示する
	public void Detail (bool isSimpleMode = false)
	{
		LogHelper.Log("###############################");
        LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : Detail");
		// Publishes the chosen card to the shared AnimationGachaData before building the UI, and
		// marks the animation as in progress.
		masterDataManager.AnimationGachaData.IsAnimationNow = true;
        
		masterDataManager.AnimationGachaData.newCardId = CardId;
		masterDataManager.AnimationGachaData.isCard = isCard;
		masterDataManager.AnimationGachaData.useNewIcon = isCardNew;

        GameObject camera = m_camera == null ? GameObject.Find ("Camera") : m_camera;

		if (fxRaidLine)
		{
			fxRaidLine.SetActive(false);
		}

		// 賞品獲得フラグ
		bool prizeFlg = (masterDataManager.Instance.GachaPlay.hitCard[cardIndex].prizeFlg == 1);

        // カードdata生成
		if (isCard)
		{
			UIPartsCardDetailStatus10 _UIPartsCardDetailStatus10 = RsGUIManager.CreateUI<UIPartsCardDetailStatus10> ("UIPartsCardDetailStatus10", camera, true);
            _UIPartsObj = _UIPartsCardDetailStatus10.gameObject;

			// 重複解放だったかの取得をする
			bool isSame = masterDataManager.Instance.GachaPlay.hitCard[cardIndex].autoDivide != null;
			// nowPoint is current gamemoney minus the auto-decomposition total. Example: 1200 held
			// with a total of 200 passes nowPoint 1000 and maxPoint 1200.
			int point = masterDataManager.Instance.GachaPlay.AutoDecompoManaTotal;
			int maxPoint = masterDataManager.Instance.UserStatus.playerInfo.gamemoney;
			int nowPoint = maxPoint - point;

			_UIPartsCardDetailStatus10.BootAsGacha (CallBack, isSame, nowPoint, maxPoint , bonusAvatarId, cardIndex , isSimpleMode,prizeFlg);
		}
		else
		{
			UIPartsItemDetailStatus _UIPartsItemDetailStatus = RsGUIManager.CreateUI<UIPartsItemDetailStatus>("UIPartsItemDetailStatus", camera , true);
            _UIPartsObj = _UIPartsItemDetailStatus.gameObject;
			_UIPartsItemDetailStatus.BootAsGacha (CallBack, this.AssetCategory, CardId , isSimpleMode,prizeFlg);
		}

		// A callback not already used by Pause or WaitForDetail runs here, after the UI exists. It
		// is cleared before it runs, so a nested call cannot run it twice.
		if (CallBackInstance != null)
		{
			System.Action tempAction = CallBackInstance;
			CallBackInstance = null;
			tempAction();
		}
	}

	void DebugPresentBox()
	{
		int cardCount = masterDataManager.Instance.UserStatus.playerInfo.userCardCount;
		int maxCount = masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;

		LogHelper.Log("GachaPresentBox : cardCount : " + cardCount);
		LogHelper.Log("GachaPresentBox : maxCount : " + maxCount);

		for(int i = 0 ; i < masterDataManager.Instance.GachaPlay.hitCard.Count ; ++i)
		{
			LogHelper.Log("GachaPresentBox : i : " + i);
			LogHelper.Log("GachaPresentBox : prizeFlg : " + masterDataManager.Instance.GachaPlay.hitCard[i].prizeFlg);
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////
	/// カードの詳細の画面から通常のガチャの結果に戻す
	private void CallBack()
	{
        LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : CallBack");
		LogHelper.Log("AnimationGachaData CallBack 2:" + masterDataManager.AnimationGachaData.newCardId);

		if (isDestroy)
		{
			return;
		}

		// Runs as a coroutine on this component so that ExitDetail can wait for the fade.
		RsUtil.StartCoroutineSafe(this, ExitDetail());
	}

	private IEnumerator ExitDetail()
	{
		// Single draw: fade the camera to black and wait for the fade to finish before booting the
		// UI out. With several draws the exit skips the fade.
		if(masterDataManager.AnimationGachaData.Times < 2)
		{
			RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_IN_NEED_TIME, null, false);
			yield return new WaitForSeconds(UISupporter.TRANSISION_FADE_IN_NEED_TIME);
		}

		// If the expected detail component is missing, nothing is booted out and
		// CallBackStartAnimation never runs.
		if (isCard)
		{
			UIPartsCardDetailStatus10 _UIPartsCardDetailStatus10 = _UIPartsObj.GetComponent<UIPartsCardDetailStatus10>();
			
			if (_UIPartsCardDetailStatus10)
			{
				_UIPartsCardDetailStatus10.BootOut(CallBackStartAnimation);
			}
		}
		else
		{
			UIPartsItemDetailStatus _UIPartsItemDetailStatus = _UIPartsObj.GetComponent<UIPartsItemDetailStatus>();
			
			if (_UIPartsItemDetailStatus)
			{
				_UIPartsItemDetailStatus.BootOut(CallBackStartAnimation);
			}
		}
	}
	
	private void CallBackForAvatarGet()
	{
		LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : CallBackForAvatarGet");
		LogHelper.Log("AnimationGachaData CallBack 2:" + masterDataManager.AnimationGachaData.newCardId);
		
		if(isDestroy)
		{
			return;
		}

		if(_UIPartsObj != null)
		{
            LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : m_UiPartsGachaAvatarGet Destroy");
			GameObject.Destroy (_UIPartsObj);
		}

		UIPartsCardDetailStatus10 obj = _UIPartsObj.GetComponent<UIPartsCardDetailStatus10>();
		
		if (obj)
		{
			obj.BootOut(CallBackStartAnimation);
		}
	}

	// 生成した詳細画面を、シーン遷移前に削除する
	public static void DestroyDetail()
	{
		// Finds the detail UIs by object name and destroys at most one object of each name per
		// call.
		GameObject go = GameObject.Find("UIPartsCardDetailStatus10");
		if (go != null)
		{
            LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : DestroyDetail : UIPartsCardDetailStatus10");
			GameObject.Destroy(go);
		}
		go = GameObject.Find("UIPartsItemDetailStatus");
		if (go != null)
		{
            LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : DestroyDetail : UIPartsItemDetailStatus");
			GameObject.Destroy(go);
		}
	}
	

	private void CallBackStartAnimation()
	{
        LogHelper.Log("GachaResult : SceneResultTextureCardGacha2NewController : CallBackStartAnimation");
		// Single draw: fire the base animator event, then drop the UI. Several draws: drop the UI,
		// resume the sequence paused in PauseInvoke and reset the parent's scale to 1.
		if (masterDataManager.AnimationGachaData.Times < 2)
		{
			_AnimatorEvent();
            GameObject.Destroy(_UIPartsObj);
		}
		else
		{
            GameObject.Destroy(_UIPartsObj);
			AnimationTransformController anim = go.GetComponent<AnimationTransformController>();
			anim.ResumeAnimationSequence ();

			// 結果出力の座標を戻しておく
			GameObject ob = gameObject.transform.parent.gameObject;
			ob.transform.localScale = Vector3.one;
		}
	}
	
	void OnDestroy()
	{
		isDestroy = true;
	}
}
