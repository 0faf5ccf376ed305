/*
 * Drives the hi-and-low card minigame view. Each animation is chosen by setting
 * Toggle_Animation_Switch to an AnimSwitch index, and WaitAnimation runs a callback after that
 * toggle's AnimationTransformController time. A caller runs Init, sets the left, upper and lower
 * right cards and the win flag, then calls StartHiandLow. Only the first High or Low click after
 * Init is accepted, and it reveals whichever right card makes the result agree with isWin. Result
 * labels read masterDataManager ranking and execution data; BackupPoint must run before points
 * change so that SetResultReward can show the gain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsMetalRushCardSelect : MonoBehaviour
{
	/// <summary>
	/// The values are indices into Toggle_Animation_Switch, so their order must match the toggle's
	/// list.
	/// </summary>
	public enum AnimSwitch
	{
		NONE,
		ENCOUNNT,
		START,
		HIGH,
		LOW,
		SUCCESS,
		FAILURE,
		WIN,
		LOSE,
		POINTMOVE,
		END
	};

	[SerializeField] private GameObject HiAndLow;
	[SerializeField] private UILabel Label_Player_Name;
	[SerializeField] private UILabel Label_Enemy_Name;
	[SerializeField] private UICompositeToggle Toggle_Animation_Switch;
	[SerializeField] private UICompositeToggle Toggle_Left_Num;
	[SerializeField] private UICompositeToggle Toggle_Right_Num;
	[SerializeField] private UICompositeToggle Toggle_Word;
	[SerializeField] private UICompositeToggle Toggle_Result;
	[SerializeField] private UICompositeToggle Toggle_Result_Condition;
	[SerializeField] private UILabel Label_Result_Win_Now;
	[SerializeField] private UILabel Label_Result_Win_Rate;
	[SerializeField] private UIPanel Panel_Result;
	[SerializeField] private UISprite Sprite_BG;
	[SerializeField] private GameObject Win_Count;
	[SerializeField] private GameObject Lose_Count;
	[SerializeField] private UILabel label_Point;
	[SerializeField] private UITexture itemImage;
	[SerializeField] private UILabel itemName;

	/// <summary>
	/// Runs after the HIGH or LOW animation; set through SetHighAndLowAnimationEndCallback.
	/// </summary>
	private System.Action m_HighAndLowAnimationEndCallback = null;
	/// <summary>
	/// Runs once after the result panel fades out, then is cleared.
	/// </summary>
	private System.Action m_ResultEndCallback = null; 
	/// <summary>
	/// Supplied to Init and invoked by OnCall_SetResult.
	/// </summary>
	private System.Action m_ResultChangeCallback = null; 
    private bool isHigh;
    private bool isClick;
    private bool isWin;
    private int leftCard;
    private int upCard;
    private int lowCard;
    private int _old_point;

	private void Awake()
	{
		HiAndLow.SetActive(false);
	}

	public void Init(int eggId,Action resultCallback)
	{
		m_ResultChangeCallback = resultCallback;
		// プレイヤー名前取得
		var playerName = string.Empty;
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			// ranking[0] is read as the player's own entry.
			uMetalRushRankingData ownData = masterDataManager.Instance.MetalRushRankingDataList.ranking[0];
			playerName = ownData.userData.nickname;
		}
		// 敵情報取得
		var enemyName = "ブロンズエッグ";
		var eggdata = masterDataManager.Instance.GetMetalRushEggData(eggId);
		// When this test is false, the default enemy name is kept.
		if ( eggdata)
		{
			enemyName = eggdata.Eggname;
		}

		// 設定
		// 掛け合わせるエッグ
		Toggle_Word.indexValue = eggId - 1;
		// 敵の名前
		Label_Enemy_Name.text = enemyName;
		// プレイヤーの名前
		Label_Player_Name.text = playerName;

		// アニメーションは0
		Toggle_Animation_Switch.indexValue = 0;

		// カウントの反映
		SetWinCount();

		// クリック出来るかのフラグ
		isClick = false;
	}

	/// <summary>
	/// Switches the animation at once; any callback fires after that animation's duration.
	/// </summary>
	public void PlayAnim(AnimSwitch anim,System.Action animEndCallback = null)
	{
		Toggle_Animation_Switch.indexValue = (int)anim;
		RsUtil.StartCoroutineSafe(this, WaitAnimation(anim,animEndCallback));
	}

	public void SetHighAndLowAnimationEndCallback(System.Action callback)
	{
		m_HighAndLowAnimationEndCallback = callback;
	}

	// Highが押された時の処理
	public void OnClick_High()
	{
		if (isClick == false)
		{
			isClick = true;
			isHigh = true;
			// When isWin is set, High reveals upCard, so the revealed card agrees with the guess;
			// on a loss the cards swap. Card values start at 1, so upCard 9 selects index 8.
			Toggle_Right_Num.indexValue = (isWin ? upCard : lowCard) - 1;
			PlayAnim(AnimSwitch.HIGH, m_HighAndLowAnimationEndCallback);
		}
	}

	// Lowが押された時の処理
	public void OnClick_Low()
	{
		if (isClick == false)
		{
			isClick = true;
			isHigh = false;
			// Mirror of High: a win reveals lowCard and a loss reveals upCard.
			Toggle_Right_Num.indexValue = (isWin ? lowCard : upCard) - 1;
			PlayAnim(AnimSwitch.LOW, m_HighAndLowAnimationEndCallback);

		}
	}

	private IEnumerator WaitAnimation(AnimSwitch animSwitch,System.Action callback)
	{
		// With no callback there is nothing to wait for, and the animation just plays.
		if (callback == null)
		{
			yield break;
		}
		// The wait time comes from the controller on the toggle entry for this animation.
		var controller = Toggle_Animation_Switch.toggleList[(int) animSwitch].gameObject.GetComponent<AnimationTransformController>();
		yield return new WaitForSeconds(controller.Time);
		callback();
	}

    public bool IsSelectHigh()
    {
        return isHigh;
    }

    public void SetLeftNum(int num)
    {
        leftCard = num;
    }
    
    public void SetUpperRightNum(int num)
    {
        upCard = num;
    }
    
    public void SetLowerRightNum(int num)
    {
        lowCard = num;
    }

    public void SetWinLose(int win)
    {
        // 0だったらLose
        isWin = win == 0 ? false : true;
    }

    public void StartHiandLow()
    {
        // 2スタートだから-2する
        Toggle_Left_Num.indexValue = leftCard - 2;
        PlayAnim(AnimSwitch.START);
    }

    // エネミーの名前セット
    public void SetEnemyName(string name)
    {
        Label_Enemy_Name.text = name;
    }

    // 報酬
    public void BackupPoint()
    {
        _old_point = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].point;
    }

	public void SetResultReward()
	{
		// Shows the current points minus the value saved by BackupPoint; for example, 1500 after
		// 1200 shows 300.
		int new_point = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].point;
		// ポイント設定
		label_Point.text = (new_point - _old_point).ToString();
		// アイテム報酬アイコン設定
		// リストにあるexIdを取る
		int exId = masterDataManager.Instance.MetalRushExecutionData.action[0].rewardIds[0];

        LogHelper.LogWarning("hi&low reward = " + exId, "green");
		var reward = UISupporter.GetExtendRewardData(exId);
		if (reward)
		{
			if (reward != null)
			{
				// 貰ったアイテムの名前
				itemName.text = AssetSupport.GetAssetNameAndNum(reward.AssetCategoryId,reward.AssetValue,reward.AssetNum);

				// Texture
				AssetSupport.LoadTextureAsync(itemImage,reward.AssetCategoryId, reward.AssetValue, reward.AssetNum, false, true);
			}
		}
	}
	
    // 当選カウントの設定
	public void SetWinCount()
	{
		// 報酬倍率取得
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			uMetalRushRankingData ownData = masterDataManager.Instance.MetalRushRankingDataList.ranking[0];
			if ( masterDataManager.Instance.MasterMetalRushEggPointDataList != null )
			{
				var winningCount = ownData.status.nowWin;
				// The win streak is capped at 6 for the rate lookup, so 9 wins uses the row for 6;
				// the label below still shows the real count.
				if( winningCount >= 6 )
				{
					winningCount = 6;
				}
				// Only rate rows with EggId 1 are searched. Rate is stored times 100 and shown
				// with one decimal, so 150 shows 1.5.
				var data = masterDataManager.Instance.MasterMetalRushEggPointDataList.Find(x => x.EggId == 1 && x.Win == winningCount);
				if (data != null)
				{
					Label_Result_Win_Rate.text = string.Format("{0:0.0}" ,data.Rate / 100.0f);
				}
				else
				{
					// 1.0 is the rate shown when no row matches or the data is missing.
					Label_Result_Win_Rate.text = "1.0";
				}
			}
			else
			{
				Label_Result_Win_Rate.text = "1.0";
			}
			Label_Result_Win_Now.text = ownData.status.nowWin.ToString();
		}
		else
		{
			Label_Result_Win_Now.text = "0";
			Label_Result_Win_Rate.text = "1.0";
		}
	}

	public void OnClick_End()
	{
		StartCoroutine(ResultPanelFadeOut());
	}

	public void OnCall_SetResult()
	{
		// Runs the caller's result handler first, then refreshes the win labels.
		if( m_ResultChangeCallback != null )
		{
			m_ResultChangeCallback();
		}
		SetWinCount();
	}

	// RESULTのパネルをフェードアウトさせる
	private IEnumerator ResultPanelFadeOut()
	{
		// The color is a struct, so the copy is changed and assigned back each frame.
		var spriteColor = Sprite_BG.color;
		while (Panel_Result.alpha > 0f)
		{
			yield return null;

			// Subtracts 0.06 alpha per frame, so starting from 1 it takes about 17 frames to reach
			// 0; after the loop both values are set to exactly 0 and the panel is deactivated.
			Panel_Result.alpha -= 0.06f;
			spriteColor.a -= 0.06f;

			Sprite_BG.color = spriteColor;
		}
		Panel_Result.alpha = 0;
		spriteColor.a = 0f;
		Sprite_BG.color = spriteColor;
		Panel_Result.gameObject.SetActive(false);

		// リザルトコールバックの呼び出し
		if (m_ResultEndCallback != null)
		{
			// The callback runs only after the panel is hidden, and it is cleared so it fires
			// once.
			m_ResultEndCallback();
		}
		m_ResultEndCallback = null;
	}
} 
