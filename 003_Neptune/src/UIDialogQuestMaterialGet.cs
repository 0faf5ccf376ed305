/*
 * Shows a quest reward obtained as an ability material. Boot keeps only the first entry of the
 * reward list and sets IsBoot. Init waits for that flag, loads the entry's ability image into the
 * thumbnail and writes its reward name. Init also sends an ability-list request for the current
 * player, whose response handlers take no action. Input is held until OnShown; the back and home
 * buttons both latch input, run the callback and then the base back-button handling.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogQuestMaterialGet : UIDialog
{
	public enum QUEST_MODE
	{
		NORMAL,			// 通常クエスト.

		MIRAGE,			// 幻影クエスト.
		FULLMOON,		// 満月クエスト.
		SUBSPECIES		// 異種クエスト.
	}
    [SerializeField]
    private AnimationTransformController animTrans = null;

    private QUEST_MODE m_mode = QUEST_MODE.NORMAL;

	[SerializeField]
	private UITexture thumbItem = null;
	[SerializeField]
	private UILabel labelItemName = null;

	private System.Action m_callback = null;
	private bool m_isInput = false;
    private int assetCategoryId = 0;
    private int assetValue = 0;
    private int assetNum = 0;

	private uQuestRewardListData reward = null;

	public bool IsBoot = false;


	/// <summary>
	/// ダイアログ起動.
	/// </summary>
	public void Boot(List<uQuestRewardListData> rewardDataList, System.Action _callback = null)
	{
		this.m_callback = _callback;

		// Only the first entry is used, so the list must hold at least one.
		reward = rewardDataList[0];

		this.IsBoot = true;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init START");
		this.m_isInput = true;

		while (!this.IsBoot)
		{
			yield return null;
		}

		LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init END1");

		// サムネイル.
		RsSingleton<RsAssetManager>.Instance.LoadAbilityOrgImageAsync(reward.assetValue, (Texture2D x) => { this.thumbItem.mainTexture = x; });

		// 名前.
		this.labelItemName.text = AssetSupport.GetRewardName((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue);

		APIRequestAbilityList request = new APIRequestAbilityList();
		request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		APIAgent.Instance.Access<uAbilityList>(request, (uAbilityList _res) =>
		{
		},
		(APIError e) =>
		{
		}
		);

		// Init does not wait for the request's response; it finishes after one frame.
		yield return null;

		LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init END2");
	}


	/// <summary>
	/// アクティブになった時.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary>
	/// 非アクティブになった時.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// ダイアログが表示された時.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();

		LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> OnShown");

		this.m_isInput = false;

		animTrans.AnimationSequence();
	}

	/// <summary>
	/// ダイアログが隠れた時.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}


	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		// The first press sets the latch, so the callback runs at most once.
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		if (this.m_callback != null)
			this.m_callback ();

		base.OnClick_BackButton ();
	}

	/// <summary>
	/// ホームボタンが押された時.
	/// </summary>
	private void OnClick_HomeButton()
	{
		// Follows the same path as the back button, including the shared latch.
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		if (this.m_callback != null)
			this.m_callback ();

		base.OnClick_BackButton ();
	}
}
