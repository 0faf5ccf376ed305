using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// メタルラッシュのイベントパーツスクリプト.
/// </summary>
public class UIPartsEventMetalRash : UIPartsEventQuestBase
{
																	[SerializeField]
	private GameObject Object_Parts;                // メタルラッシュイベントパーツ.

																	[SerializeField]
	private UILabel Label_Egg_Num;                  // 表示卵の数.

																	[SerializeField]
	private UILabel Label_Egg_Win;                  // 挑戦卵の数.

																	[SerializeField]
	private UILabel Label_Egg_Lose;                 // 敗退卵の数.

																	[SerializeField]
	private UILabel Label_Player_Name;              // プレイヤーの名前.

																	[SerializeField]
	private UILabel Label_Enemy_Name;               // 対戦相手の名前.

																	[SerializeField]
	private UICompositeToggle Toggle_King_Egg;      // 王者の卵のトグル.

																	[SerializeField]
	private UICompositeToggle Toggle_Animation_Switch;      // 演出用のトグル.

																	[SerializeField]
	private UICompositeToggle Toggle_Left_Num;      // 左の番号トグル.

																	[SerializeField]
	private UICompositeToggle Toggle_Right_Num;      // 右の番号トグル.

																	[SerializeField]
	private GameObject Object_Result;               // 勝利結果のテキスト.

																	[SerializeField]
	private UICompositeToggle Toggle_Result;        // 勝敗の文字用のトグルスイッチ.

																	[SerializeField]
	private UICompositeToggle Toggle_Result_Condition; // 勝ったか負けたか用の文字用のトグルスイッチ.

																	[SerializeField]
	private UILabel Label_Result_New_Win_Now;     // 達成したときの連勝数表示ラベル.

																	[SerializeField]
	private UILabel Label_Result_Win_Now;     // 現在の連勝数表示ラベル.

																	[SerializeField]
	private UILabel Label_Result_Win_Max;     // 最大の連勝数表示ラベル.

																	[SerializeField]
	private UILabel Label_Result_Lose_Now;     // 連勝数表示ラベル.

																	[SerializeField]
	private UIPanel Panel_Result;               // 資格を得たか等の情報を表示するパネル.

																	[SerializeField]
	private UISprite Sprite_BG;                 // 背景画像.

	private System.Action m_HighAndLowAnimationEndCallback = null;	// バトル演出終了コールバック.

	private System.Action m_ResultEndCallback = null;				// 結果演出終了コールバック.

	private bool isHigh             = false;        // 大か小かを選択したフラグ.

	private bool isClick            = false;        // ボタンを押したか.

	/// <summary>
	/// アニメーションさせるためのスイッチ.
	/// </summary>
	public enum AnimSwitch : int
	{
		NONE,   // 最初,

		START,  // スタート.

		HIGH,   // ハイアニメ.

		LOW,    // ロアニメ.

		SUCCESS,    // 勝利.

		FAILURE,    // 敗退.

		END,    // 最後.
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	private void Awake()
	{
		this.Object_Parts.SetActive(false);
		this.Object_Result.SetActive(false);
		this.Panel_Result.gameObject.SetActive(false);
	}

	/// <summary>
	/// 初期化用.
	/// </summary>
	/// <param name="eggNum"> 卵の数. </param>
	/// <param name="eggMax"> 卵の最大数. </param>
	/// <param name="playerName"> プレイヤー名. </param>
	public void Init(int eggNum, int eggMax, string playerName)
	{
		this.Object_Parts.SetActive(false);
		this.Object_Result.SetActive(false);
		// The king egg shows once the count reaches the maximum, e.g. 5 of 5.
		this.Toggle_King_Egg.booleanValue = (eggNum >= eggMax) ? true : false;
		this.Label_Egg_Num.text = eggNum.ToString();
		this.Label_Player_Name.text = playerName;
		this.Toggle_Animation_Switch.indexValue = (int)AnimSwitch.NONE;
		// Clears the click lock so the next round accepts one High or Low press again.
		this.isClick = false;
	}

	/// <summary>
	/// アニメーション.
	/// </summary>
	/// <param name="anim"> 変更しようとしているアニメーション. </param>
	/// <param name="animEndCallback"> アニメーション終了時に呼ばれるコールバック. </param>
	public void PlayAnim(AnimSwitch anim, Action animEndCallback = null)
	{
		//　最初.
		if (anim == AnimSwitch.START)
		{
			this.Object_Parts.SetActive(true);
		}
		// 途中で呼ばれたら.
		else if (anim == AnimSwitch.NONE)
		{
			// NONE hides the parts and calls the callback at once, without waiting for any
			// animation.
			this.Toggle_Animation_Switch.indexValue = (int)AnimSwitch.NONE;
			this.Object_Parts.SetActive(false);
			if (animEndCallback != null)
			{
				animEndCallback();
			}
			return;
		}

		// The enum value doubles as the toggle index, so the enum order must match the order of
		// toggleList.
		this.Toggle_Animation_Switch.indexValue = (int)anim;
		this.Toggle_Animation_Switch.toggleList[(int)anim].gameObject.GetComponent <AnimationTransformController>().AnimationSequence();

		RsUtil.StartCoroutineSafe(this, this.WaitAnimation(anim, animEndCallback));
	}

	/// <summary>
	/// ハイとロアニメーション終了時のコールバックを設定します.
	/// </summary>
	/// <param name="callback"> 呼び出すコールバック. </param>
	public void SetHighAndLowAnimationEndCallback(System.Action callback)
	{
		this.m_HighAndLowAnimationEndCallback = callback;
	}

	/// <summary>
	/// ハイボタンが押された.
	/// </summary>
	public void OnClick_High()
	{
		// Only the first press per round counts; later High or Low presses are ignored until Init
		// resets the flag.
		if (this.isClick == false)
		{
			this.isClick = true;
			this.isHigh = true;
			this.PlayAnim( AnimSwitch.HIGH ,this.m_HighAndLowAnimationEndCallback);
		}
	}

	/// <summary>
	/// ロアボタンが押された.
	/// </summary>
	public void OnClick_Low()
	{
		if (this.isClick == false)
		{
			this.isClick = true;
			this.isHigh = false;
			this.PlayAnim( AnimSwitch.LOW ,this.m_HighAndLowAnimationEndCallback);
		}
	}

	/// <summary>
	/// アニメーションの終了を待つ.
	/// </summary>
	/// <param name="animSwitch"> 対象となるアニメーション. </param>
	/// <param name="callback"> アニメーション終了時に呼ばれるコールバック. </param>
	private IEnumerator WaitAnimation(AnimSwitch animSwitch, System.Action callback)
	{
		// With no callback there is nothing to wait for, so the timer is skipped.
		if (callback == null)
		{
			// コールバックがなにも入っていない場合はここで処理を抜ける.
			yield break;
		}
		var controller = Toggle_Animation_Switch.toggleList[(int)animSwitch].gameObject.GetComponent<AnimationTransformController>();
		// Waits for the controller's configured duration rather than for the animation itself to
		// report completion.
		yield return new WaitForSeconds(controller.Time);

		callback();
	}

	/// <summary>
	/// 大を選択したか.
	/// </summary>
	public bool IsSelectHigh()
	{
		return this.isHigh;
	}

	/// <summary>
	/// 左の番号設定.
	/// </summary>
	/// <param name="num"> 変更したい番号. </param>
	public void SetLeftNum(int num)
	{
		this.Toggle_Left_Num.indexValue = num;
	}

	/// <summary>
	/// 右の番号設定.
	/// </summary>
	/// <param name="num"> 変更したい番号. </param>
	public void SetRightNum(int num)
	{
		this.Toggle_Right_Num.indexValue = num;
	}

	/// <summary>
	/// 挑戦卵の数を設定.
	/// </summary>
	/// <param name="num"> 卵の数. </param>
	public void SetEggWinNum(int num)
	{
		this.Label_Egg_Win.text = num.ToString();
	}

	/// <summary>
	/// 敗退卵の数を設定.
	/// </summary>
	/// <param name="num"> 卵の数. </param>
	public void SetEggLoseNum(int num)
	{
		this.Label_Egg_Lose.text = num.ToString();
	}

	/// <summary>
	/// 敵の名前を設定.
	/// </summary>
	/// <param name="name"> 名前. </param>
	public void SetEnemyName(string name)
	{
		this.Label_Enemy_Name.text = name;
	}

	/// <summary>
	/// 勝利結果報酬.
	/// </summary>
	/// <param name="isWin"> 勝ったかどうか. </param>
	/// <param name="categoryId"> アセットカテゴリ. </param>
	/// <param name="assetValue"> アセット値. </param>
	/// <param name="nowWins"> 現在の連勝数. </param>
	/// <param name="maxWins"> 最大の連勝数. </param>
	/// <param name="resultEndCallback"> 終了に呼ばれるコールバック処理. </param>
	public void ResultReward(bool isWin, masterDataManager.eAssetCategory categoryId, int assetValue, int assetNum, int nowWins, int maxWins, System.Action resultEndCallback)
	{
		this.Toggle_Result.booleanValue = isWin;

		if (isWin == true)  // 勝っているとき.
		{
			// 連勝達成.
			if (nowWins >= maxWins)
			{
				this.Toggle_Result_Condition.booleanValue = true;
				this.Label_Result_New_Win_Now.text = nowWins.ToString();
			}
			else
			{
				this.Toggle_Result_Condition.booleanValue = false;
				this.Label_Result_Win_Now.text = nowWins.ToString();
				this.Label_Result_Win_Max.text = maxWins.ToString();
			}
		}
		else // 負けているとき.
		{
			// On a loss, nowWins is shown as the streak just ended.
			this.Label_Result_Lose_Now.text = nowWins.ToString();
		}

		this.m_ResultEndCallback = resultEndCallback;
		StartCoroutine(this.ResultPanelFade());
	}

	/// <summary>
	/// 結果パネルフェード.
	/// </summary>
	private IEnumerator ResultPanelFade()
	{
		this.Panel_Result.alpha = 0.0f;
		// One frame passes at alpha zero before activation so the panel does not flash fully
		// opaque.
		yield return null;
		this.Panel_Result.gameObject.SetActive(true);

		// Rising 0.06 per frame takes 17 frames to pass 1.0, and the value is then clamped to
		// exactly 1.
		while (this.Panel_Result.alpha < 1.0f)
		{
			yield return null;
			this.Panel_Result.alpha += 0.06f;

		}
		this.Panel_Result.alpha = 1.0f;
		this.Object_Result.SetActive(true);
	}

	/// <summary>
	/// 資格を得たか等の情報表示を終了するために呼ばれる.
	/// </summary>
	public void OnClick_End()
	{
		StartCoroutine(this.ResultPanelFadeOut());
	}

	/// <summary>
	/// 結果パネルフェードアウト.
	/// </summary>
	private IEnumerator ResultPanelFadeOut()
	{
		// The background fades in step with the panel, starting from its current alpha.
		var col = this.Sprite_BG.color;

		while (this.Panel_Result.alpha > 0.0f)
		{
			yield return null;
			this.Panel_Result.alpha -= 0.06f;
			col.a -= 0.06f;
			this.Sprite_BG.color = col;
		}
		this.Panel_Result.alpha = 0.0f;
		col.a = 0.0f;
		this.Sprite_BG.color = col;
		this.Panel_Result.gameObject.SetActive(false);

		// The callback is cleared after use so a second OnClick_End cannot run it twice.
		if (this.m_ResultEndCallback != null)
		{
			this.m_ResultEndCallback();
		}
		this.m_ResultEndCallback = null;
	}
}
