/*
 * Plays the reward sequence shown when a mission is cleared, either as a full coin animation or as
 * a short fade and slide. Play caches the item name, note and texture, shows the input barrier and
 * starts PlayCoroutine. That coroutine can darken the screen, show the coin animation and wait for
 * a tap to reach OnFinishAnimation. Both coroutines can slide the mission panel out and back in,
 * then hide the barrier and call OnFinish, which closes the mask and fires the stored callback
 * once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ミッション達成演出.
/// </summary>
public class UIPlayMissionClear : MonoBehaviour
{
	#region SerializeField

	[SerializeField]
	protected bool isDebugBoot;
	/// <summary>ブラックマスク.</summary>
	[SerializeField]
	private UIPlayBlackMask blackMask;
	/// <summary>UITable.</summary>
	[SerializeField]
	private UITable table;
	/// <summary>ミッション演出前の待機時間.</summary>
	[SerializeField]
	private float WAIT_PREPARE = 1.0f;

	#endregion//SerializeField

	/// <summary>アイテム名.</summary>
	private string itemName = null;
	/// <summary>アイテムテキスト.</summary>
	private string itemNote = null;

	/// <summary>演出中フラグ.</summary>
	private bool isAnimation = false;

	protected struct PlayArg
	{
		public System.Action callback;						// 演出終了時に呼ばれます 中のコールバック
		public System.Action callbackFinishAnimation;		// 演出終了時に呼ばれます 外のコールバック
		public System.Action callbackSlideOutMissionInfo;	// 演出終了時に呼ばれます スライドが閉じたタイミング

		public UIPartsQuestBase slideInOutMissionInfo;
		public bool isSlideOutPlayMissionInfo;

		public float delay;

		public masterDataManager.eAssetCategory assetCategory;
		public int assetValue;
		public int assetNum;
		public bool isPlayAnim;	// アニメーションをするかどうか
	}
	/// <summary>再生コールバック.</summary>
	protected PlayArg arg;
	/// <summary>テクスチャ.</summary>
	private Texture2D texture = null;
	/// <summary>演出終了フラグ.</summary>
	private bool isFinishAnimation = false;
	/// <summary>演出入力フラグ.</summary>
	private bool isInput = false;
	/// <summary>タッチ入力からアニメーションのキャンセル処理用.</summary>
	[SerializeField]
	private UIButtonTween barrier;
	/// <summary>コインオブジェクト.</summary>
	private GameObject coinObj;

	/// <summary>
	/// 初期化.
	/// </summary>
	protected virtual void Update()
	{
		// Inspector test hook: plays once with a fixed item, then clears the flag so it does not
		// repeat each frame.
		if (this.isDebugBoot)
		{
			var arg = new PlayArg
			{
				assetCategory = masterDataManager.eAssetCategory.ITEM,
				assetValue = 69,
				assetNum = 1,
			};
			this.Play(arg);
			this.isDebugBoot = false;
		}
	}

	/// <summary>
	/// 演出を再生.
	/// </summary>
	protected void Play(PlayArg arg)
	{
		this.arg = arg;

		// アイテム名
		if (this.itemName == null)
		{
			// Filled only while null, so a later Play on the same instance keeps the first name,
			// note and texture.
			this.itemName = AssetSupport.GetAssetNameAndNum(arg.assetCategory, arg.assetValue, arg.assetNum);
		}

		// テキスト
		if (this.itemNote == null)
		{
			this.itemNote = "プレゼントボックスに送られました";
		}

		if (this.texture == null)
		{
			// The texture arrives asynchronously; PlayCoroutine waits for it before creating the
			// coin animation.
			RsSingleton<RsAssetManager>.Instance.LoadItemImageNoFlameAsync(this.arg.assetValue, (_texture) =>
			{
				this.texture = _texture;
			});
		}

		// When false the coroutine skips the mask and coin animation and goes straight to the
		// callbacks and slide.
		this.isAnimation = this.arg.isPlayAnim;

		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		RsUtil.StartCoroutineSafe(this, this.PlayCoroutine());
	}

	/// <summary>
	/// 演出再生コルーチン.
	/// </summary>
	IEnumerator PlayCoroutine()
	{
		//--------------------------------
		// 事前の待機時間
		//--------------------------------
		if (this.arg.delay > 0.0f)
		{
			// With a delay the total wait is the delay plus WAIT_PREPARE, e.g. 2 s plus the
			// default 1 s gives 3 s; without one it is a fixed 0.5 s.
			yield return new WaitForSeconds(this.arg.delay);
			// 事前準備.
			yield return RsUtil.StartCoroutineSafe(this, this.Prepare());
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (this.isAnimation)
		{
			//--------------------------------
			// 事前準備.
			//--------------------------------
			// 演出のブラックマスクの暗転
			this.blackMask.Open(true);
			yield return RsUtil.StartCoroutineSafe(this, this.blackMask.PlayFadeInOverlay(0.5f));

			//--------------------------------
			// アニメーション部
			//--------------------------------
			this.isInput = false;
			// The global barrier shown by Play is lifted during the animation and shown again once
			// it ends.
			RsGUIManager.HideBarrier(false);
			{
				// Uses real time so the 5 s limit holds even if the time scale changes; after it
				// the animation starts with whatever texture is set, possibly none.
				var startTime = Time.realtimeSinceStartup;
				while (this.texture == null)
				{
					if (Time.realtimeSinceStartup - startTime < 5.0f)
					{//TIMEOUT
						// アイテム画像取得待ち
						yield return null;
					}
					else
					{
						break;
					}
				}
			}

			// UIパーツ作成
			yield return new WaitForSeconds(0.1f);

			// コインアニメーション
			this.StartCoinAnimation();
			yield return null;

			// Reset before input is enabled, so only a tap after the 2.5 s wait can end the loop
			// below.
			this.isFinishAnimation = false;
			yield return new WaitForSeconds(2.5f);

			this.isInput = true;

			// UIパーツが移動終了まで待つ
			while (this.isFinishAnimation == false)
			{
				yield return null;
			}
		}

		// アニメーションの終わりのコールバック
		if (this.arg.callbackFinishAnimation != null)
		{
			this.arg.callbackFinishAnimation();
		}

		// 自身の終了.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		if (this.isAnimation)
		{
			// The mask fades out only if it was faded in, followed by a 1 s pause.
			yield return RsUtil.StartCoroutineSafe(this, this.blackMask.PlayFadeOut(0.25f));

			// ちょっと待つ
			yield return new WaitForSeconds(1.0f);
		}

		// 右からスライドして出て行く
		if (this.arg.isSlideOutPlayMissionInfo)
		{
			// The panel slides out, the slide-out callback runs while it is hidden, then the panel
			// slides back in.
			yield return RsUtil.StartCoroutineSafe( this, this.arg.slideInOutMissionInfo.SwitchOutMissionInfo() );
			// 出て行ったら
			if( this.arg.callbackSlideOutMissionInfo != null )
			{
				this.arg.callbackSlideOutMissionInfo();
			}
			yield return new WaitForSeconds( 0.1f );

			// 右からスライドして入って来る
			yield return RsUtil.StartCoroutineSafe( this, this.arg.slideInOutMissionInfo.SwitchInMissionInfo() );
		}
		RsGUIManager.HideBarrier(false);
		this.OnFinish();
	}

	/// <summary>
	/// 演出を再生.
	/// </summary>
	protected void Play2(PlayArg arg)
	{
		// Unlike Play, this skips the coin animation and fades the mask out directly; the barrier
		// shown here is hidden at the end of PlayCoroutine2.
		this.arg = arg;

		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		RsUtil.StartCoroutineSafe(this, this.PlayCoroutine2());
	}

	/// <summary>
	/// 演出再生コルーチン.
	/// </summary>
	IEnumerator PlayCoroutine2()
	{
		// Fades the mask with no coin animation; the fixed waits are 0.5 s here plus 1.2 s more
		// when the panel slides.
		yield return RsUtil.StartCoroutineSafe(this, this.blackMask.PlayFadeOut(0.5f));

		yield return new WaitForSeconds(0.5f);		// ちょっと待つ

		// 右からスライドして出て行く
		if( this.arg.isSlideOutPlayMissionInfo )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.arg.slideInOutMissionInfo.SwitchOutMissionInfo() );
			// 出て行ったら
			if( this.arg.callbackSlideOutMissionInfo != null )
			{
				this.arg.callbackSlideOutMissionInfo();
			}
			yield return new WaitForSeconds( 0.2f );

			// 右からスライドして入って来る
			yield return RsUtil.StartCoroutineSafe( this, this.arg.slideInOutMissionInfo.SwitchInMissionInfo() );

			yield return new WaitForSeconds( 1.0f );
		}

		RsGUIManager.HideBarrier(false);
		this.OnFinish();
	}

	/// <summary>
	/// ミッション演出前の事前準備.
	/// </summary>
	IEnumerator Prepare()
	{
		// Extra wait used only when a delay is set; its length is set in the inspector.
		yield return new WaitForSeconds(this.WAIT_PREPARE);
	}

	// コインアニメーション開始、終了.
	/// <summary>
	/// コインのアニメーションスタート.
	/// </summary>
	void StartCoinAnimation()
	{
		// バリア起動
		this.barrier.gameObject.SetActive(true);

		// The coin UI is parented under the barrier object, so deactivating the barrier also hides
		// it.
		var uiAnimationGetCoin = RsGUIManager.CreateUI<UIAnimationGetCoin>(
			"Animation/UIAnimationGetCoin", this.barrier.gameObject);
		uiAnimationGetCoin.ItemText = this.itemName;
		uiAnimationGetCoin.TextureImage = this.texture;
		uiAnimationGetCoin.NoteText = this.itemNote;
		uiAnimationGetCoin.StartAnimation();

		this.coinObj = uiAnimationGetCoin.gameObject;
	}
	/// <summary>
	/// タッチでのコイン演出終了.
	/// isInputはこちらのがわのスイッチ制御
	/// </summary>
	protected virtual void OnFinishAnimation()
	{
		// Taps are ignored until PlayCoroutine sets isInput after its 2.5 s wait; clearing it
		// again makes repeated taps do nothing.
		if (this.isInput == false)
		{
			return;
		}
		this.isInput = false;

		// フラグを落とす.
		this.isFinishAnimation = true;

		// 入力終了ならバリア終了
		this.barrier.gameObject.SetActive(false);
		if (this.coinObj != null)
		{
			Destroy(this.coinObj);
		}
	}

	/// <summary>
	/// 終了時の処理.
	/// </summary>
	void OnFinish()
	{
		// Clearing the callback after calling it keeps a second OnFinish from firing it twice.
		this.blackMask.Close();

		if (this.arg.callback != null)
		{
			this.arg.callback();
			this.arg.callback = null;
		}
	}
}
