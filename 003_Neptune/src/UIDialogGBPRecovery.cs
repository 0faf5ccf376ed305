/*
 * Confirmation dialog for restoring guild battle BP with an item. Init reads the current BP from
 * the guild battle status, the owned count of the item, and the time left until BP is full, and
 * fills the gauge and labels through property setters. Setting ItemNum also sets ItemNumMinusOne,
 * and that setter switches the dialog between a use-one-item prompt and a go-to-shop prompt.
 * OnUpdate counts the timer down once per whole second. Confirming sends a recovery request
 * through the UIAPISocketGvG singleton, and the success or error handler that Init subscribed then
 * closes the dialog or shows a message.
 */
using UnityEngine;
using System.Collections;

public class UIDialogGBPRecovery : UIDialog {
	// 効果アイテムのビュー
	[SerializeField] private UIViewItemSummary View_ItemSummary;

	// 現在のBP(ラベル)
	[SerializeField] private UILabel labelCurrentBp;
	// BPゲージ
	[SerializeField] private UIPartsGauge BPGauge;
	/// <summary>
	/// Backing value for BPNum. The property setter also pushes each new value into the gauge when
	/// one is assigned.
	/// </summary>
	private int bpNum;
	public int BPNum { get { return bpNum; } set 
		{ 
			bpNum = value; 

			if(BPGauge != null)
			{
				BPGauge.GaugeNum = bpNum;
			}
		} }
	
	/// <summary>
	/// Backing value for BPMaxNum, which is mirrored into the gauge's maximum in the same way.
	/// </summary>
	private int bpMaxNum;
	public int BPMaxNum { get { return bpMaxNum; } set 
		{ 
			bpMaxNum = value; 

			if(BPGauge != null)
			{
				BPGauge.GaugeMax = bpMaxNum;
			}
		} }


	// 現在の所持数のゲームオブジェクト(のやつ)
	[SerializeField] private GameObject GameObjectOwnedNum;
	// 現在の所持数ラベル
	[SerializeField] private UILabel LabelItemNum;
	// 所持数
	private int itemNum;
	/// <summary>
	/// Setting this formats the count with thousands separators ("{0:#,0}" turns 1234 into
	/// "1,234"). It colours the label white when the count is above 0 and red otherwise, then
	/// derives ItemNumMinusOne.
	/// </summary>
	[SerializeField] private int ItemNum
	{
		get
		{
			return itemNum;
		}
		set
		{
			itemNum = value;

			if(itemNum > 0)
			{
				if (LabelItemNum != null)
				{
					LabelItemNum.text = string.Format ("{0:#,0}", itemNum);
					LabelItemNum.color = new UnityEngine.Color (1f, 1f, 1f);
				}
			}
			else
			{
				if (LabelItemNum != null)
				{
					LabelItemNum.text = string.Format ("{0:#,0}", itemNum);
					LabelItemNum.color = new UnityEngine.Color (1f, 0f, 0f);
				}
			}



			// 所持数の処理
			ItemNumMinusOne = itemNum - 1;
		}
	
	}

	// 使用後の所持数のゲームオブジェクト
	[SerializeField] private GameObject GameObjectOwnedNumArrow;
	// 使用後の所持数のゲームオブジェクト(のやつ)
	[SerializeField] private GameObject GameObjectOwnedNumMinusOne;
	// 使用後の所持数ラベル
	[SerializeField] private UILabel LabelItemNumMinusOne;
	// 所持数 - 1
	private int itemNumMinusOne;
	
	/// <summary>
	/// A negative value, which means no item is owned, hides the arrow and the after-use count and
	/// changes the prompt and buttons to the shop offer. Zero or more shows them and asks to use
	/// one item. The after-use label is only updated in that second case.
	/// </summary>
	[SerializeField] private int ItemNumMinusOne
	{
		get
		{
			return itemNumMinusOne;
		}
		set
		{
			itemNumMinusOne = value;

			if(itemNumMinusOne < 0)
			{
				if (GameObjectOwnedNumArrow != null)
				{
					GameObjectOwnedNumArrow.SetActive(false);
				}
				if (GameObjectOwnedNumMinusOne != null)
				{
					GameObjectOwnedNumMinusOne.SetActive(false);
				}

				if (LabelQuestionText != null)
				{
					LabelQuestionText.text = "バトルエリクサーを持っていません\nショップで購入しますか？";
				}
				if (LabelNoText != null)
				{
					LabelNoText.text = "閉じる";
				}
				if (LabelYesText != null)
				{
					LabelYesText.text = "ショップへ";
				}
			}
			else
			{
				if (GameObjectOwnedNumArrow != null)
				{
					GameObjectOwnedNumArrow.SetActive(true);
				}
				if (GameObjectOwnedNumMinusOne != null)
				{
					GameObjectOwnedNumMinusOne.SetActive(true);
				}

				if (LabelQuestionText != null)
				{
					LabelQuestionText.text = "バトルエリクサーを1個使用しますか？";
				}
				if (LabelNoText != null)
				{
					LabelNoText.text = "いいえ";
				}				
				if (LabelYesText != null)
				{
					LabelYesText.text = "はい";
				}

				if (LabelItemNumMinusOne != null)
				{
					LabelItemNumMinusOne.text = string.Format ("{0:#,0}", itemNumMinusOne);
				}
			}


		}

	}

	// 疑問符
	[SerializeField] private UILabel LabelQuestionText;
	// No
	[SerializeField] private UILabel LabelNoText;
	// Yes
	[SerializeField] private UILabel LabelYesText;


	/// <summary>
	/// GBP回復成功時のデリゲート
	/// </summary>
	public System.Action BPRecoverySuccessAction;


	/// <summary>
	/// GBP回復時間
	/// </summary>
	[SerializeField]public UILabel RecoveryTime;
	/// <summary>
	/// Seconds left until BP is full. Worked example: BP 70 with a maximum of 100 gives (100 - 70)
	/// * 60 = 1800.
	/// </summary>
	private int recoveryTime;
	/// <summary>
	/// Whole-second Time.time at which recoveryTime was last brought up to date. OnUpdate measures
	/// elapsed seconds from this value.
	/// </summary>
	private int startTime;
	private int minusTime;
	
	/// <summary>
	/// The handlers are subscribed here and removed in OnTerminate. Because of this, a reply to a
	/// request sent from this dialog reaches this instance only while it is alive.
	/// </summary>
	protected override IEnumerator Init ()
	{
		//Event
		RsSingleton <UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback  += OnReceiveGBPRecovery;
		RsSingleton <UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback  += OnErrorGBPRecovery;

		// アイテムのデータ
		if(View_ItemSummary){
			// The same item ID, 21, is used both for the summary view and for the owned-count
			// lookup below.
			View_ItemSummary.ItemId = 21;
		}

		// BPゲージ
		BPNum = UIScreenGuildBattle.GvgStatus.MyStatus.BP;
		labelCurrentBp.text = BPNum.ToString();
		// The maximum is set after BPNum, and the remaining time below is worked out from both
		// values.
		BPMaxNum = 100;

		// 所持品の管理
		uUserItemListData _userItem = masterDataManager.Instance.GetUserItem(21);
		// No user item entry counts as 0 owned, which turns the dialog into the shop prompt
		// through ItemNumMinusOne.
		ItemNum = (_userItem != null) ?_userItem.itemLife : 0;

		//BP回復までの時間を表示
		recoveryTime =((BPMaxNum - BPNum) * 60);
		if(recoveryTime > 0)
		{
			startTime =(int) Time.time;
			// Formats the value as hours, minutes and seconds. For example, 3725 becomes
			// "01:02:05" (3725/3600 = 1, 3725/60%60 = 2, 3725%60 = 5).
			RecoveryTime.text =string.Format("{0:D2}",recoveryTime/3600) +":"+ string.Format("{0:D2}",recoveryTime/60%60) +":"+ string.Format("{0:D2}",recoveryTime%60);
		}
		
		yield break;
	}
	
	/// <summary>
	/// イベント解除
	/// </summary>
	protected override void OnTerminate()
	{
		// Removes the handlers that were added in Init, so the singleton no longer calls into this
		// dialog.
		RsSingleton <UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback  -= OnReceiveGBPRecovery;
		RsSingleton <UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback  -= OnErrorGBPRecovery;
	}
	
	protected override void OnUpdate ()
	{
		// Runs only when at least one whole second has passed since startTime and time is still
		// left.
		if (startTime < (int)Time.time && recoveryTime > 0)
		{
			minusTime += (int)Time.time;

			//１分経過を、BPにプラス１で自動回復し直す。
			// The count after this update's seconds decides it, so the countdown opening on a whole
			// minute adds no BP on its first second.
			if((recoveryTime + startTime -(int)Time.time) %60 == 0)
			{
				LogHelper.Log("recover="+(recoveryTime %60));
			    // Adds one BP when the remaining count lands on a multiple of 60. For example,
			    // with startTime 10 and 1800 seconds left, per-second updates reach 1740 at
			    // Time.time 70 and add one BP there.
			    BPNum++;
			}

			// Takes the elapsed whole seconds off the remaining time. startTime then moves to now,
			// so the next update counts only the seconds after this one.
			recoveryTime = recoveryTime + startTime -(int)Time.time;

			startTime = (int)Time.time;

			// Keeps the count at 0 once the time runs out. From then on, the condition at the top
			// of OnUpdate stops all further updates.
			recoveryTime =recoveryTime <0 ? 0:recoveryTime;

			RecoveryTime.text =string.Format("{0:D2}",recoveryTime/3600) +":"+ string.Format("{0:D2}",recoveryTime/60%60) +":"+ string.Format("{0:D2}",recoveryTime%60);
		}
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Drops the success callback so that leaving by the back button never triggers it.
		BPRecoverySuccessAction = null;
		base.OnClick_BackButton();
	}

	/// <summary>
	/// GBP回復確定
	/// </summary>
	void OnClick_BPRecovery()
	{
		// The result comes back asynchronously through OnReceiveGBPRecovery or OnErrorGBPRecovery.
		RsSingleton <UIAPISocketGvG>.Instance.RequestGBPRecovery();
	}
	
	/// <summary>
	/// GBP回復のコールバック
	/// </summary>
	/// <param name="gbp"></param>
	void OnReceiveGBPRecovery(APISocketCallbackGvGGBPRecovery gbp)
	{
		// 受け取った値を入力
		LogHelper.Log("=======GBP回復成功");
		// The BP value from the server replaces the local count and is pushed into the gauge.
		BPNum = gbp.gbp;
		
		// The callback runs at most once and is cleared right after it is called.
		if (BPRecoverySuccessAction != null)
		{
			BPRecoverySuccessAction();
			BPRecoverySuccessAction = null;
		}

		// Calls the base back handler directly, which skips this class's override and its clearing
		// of the callback.
		base.OnClick_BackButton();
	}

	/// <summary>
	/// GBP回復のエラーコールバック
	/// </summary>
	/// <param name="err"></param>
	void OnErrorGBPRecovery(APISocketErrorParam err)
	{
		// Shows the server's error text with a single OK button. The callback does nothing, so
		// this dialog stays open.
		UIDialogMsg.ShowDialog(
			string.Empty,
			err.errorMessage,
			UIDialog.CommandType.OK,
			delegate(int x)
			{
				return;
			}
		);
	
	}


}
