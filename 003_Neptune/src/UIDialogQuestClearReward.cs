/*
 * Shows the quest-clear reward dialog. Boot stores the stage name, a callback and one of two
 * reward lists, then sets IsBoot. The Init coroutine polls IsBoot every frame before it fills
 * anything. Init writes the player's current mana from the user status, then scans the chosen list
 * for entries of asset category 2. For each one it writes the amount with thousands separators
 * plus a mana suffix and starts an async thumbnail load. A non-null _rewardData list takes
 * precedence over _reward. OnShown plays the transform animation, and the back button runs the
 * stored callback before the base handling.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using TMPro;

public class UIDialogQuestClearReward : UIDialog
{
	[SerializeField]
	private AnimationTransformController animTrans = null;
	[SerializeField]
	private TextMeshPro labelStageName = null;

	[SerializeField]
	private UILabel labelGetManaNum = null;

	[SerializeField]
	private UITexture thumbItem = null;

	[SerializeField]
	private UILabel labelOwnManaNum = null;

	[SerializeField]
	private UISprite spriteOverBlack = null;

	private System.Action m_callback = null;
	private List<uQuestRewardData> m_reward = null;
	private List<uQuestRewardListData> m_rewardData = null;
	private int m_clearType = 0;

    private bool m_isInput = false;
    /// <summary>
    /// Init holds this true while it waits for Boot and sets it false once the data has arrived.
    /// </summary>
    public bool IsInput { get { return m_isInput; }
    set { this.m_isInput = value; } }

	public bool IsBoot = false;
    /// <summary>
    /// Init cannot proceed until this has been called; when _rewardData is null, Init iterates
    /// _reward instead.
    /// </summary>
    public void Boot(int _clear_type, string _quest_name, List<uQuestRewardData> _reward, System.Action _callback = null, List<uQuestRewardListData> _rewardData = null)
    {
		this.labelStageName.text = _quest_name;
		this.m_clearType = _clear_type;
		this.m_callback = _callback;
		this.m_reward = _reward;
		this.m_rewardData = _rewardData;

		// Set after every field is stored, so Init, which polls this flag, sees complete data.
		this.IsBoot = true;
    }

	protected override IEnumerator Init()
    {
        this.m_isInput = true;
        // Waits one frame at a time until Boot has supplied the data.
        while (!IsBoot)
        {
            yield return null;
        }
        this.m_isInput = false;

        uUserStatusData _status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
		this.labelOwnManaNum.text = NumberDisp.Instance.ConvNum(_status.gamemoney);

        string _text = string.Empty;
        if (this.m_rewardData != null)
        {
            foreach (uQuestRewardListData _rewardData in this.m_rewardData)
            {
                _text = string.Empty;
                // Only category 2 entries produce text. With several such entries, the label and
                // thumbnail end on the last one: rewards of 500 then 1200 show "1,200" plus the
                // suffix.
                if (_rewardData.assetCategoryId == 2)
                {
                   _text = string.Format("{0:#,0}", _rewardData.assetNum) + "マナ";
                    this.labelGetManaNum.text = _text;
                }

                // The load is asynchronous, and its callbacks set either the texture or the
                // material when it completes, which may be after Init has returned.
                if (_text != string.Empty) AssetSupport.LoadAsync(this.thumbItem, (masterDataManager.eAssetCategory)_rewardData.assetCategoryId, _rewardData.assetValue,
                                              null, (Texture2D x) => { this.thumbItem.mainTexture = x; }, (Material x) => { this.thumbItem.material = x; },_rewardData.assetNum, true);
            }
        }
        else
        {
            foreach (uQuestRewardData _reward in this.m_reward)
            {
                _text = string.Empty;
                if (_reward.assetCategoryId == 2)
                {
                    _text = string.Format("{0:#,0}", _reward.assetNum) + "マナ";
                    this.labelGetManaNum.text = _text;
                }

                if (_text != string.Empty) AssetSupport.LoadAsync(this.thumbItem, (masterDataManager.eAssetCategory)_reward.assetCategoryId, _reward.assetValue,
                                              null, (Texture2D x) => { this.thumbItem.mainTexture = x; }, (Material x) => { this.thumbItem.material = x; }, _reward.assetNum, true);
            }
        }

		// Hides the dark overlay once the labels have been filled.
		if(this.spriteOverBlack != null)
		{
			this.spriteOverBlack.gameObject.SetActive(false);
		}
    }

	protected override void OnEnable()
	{
		base.OnEnable();


	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();

		animTrans.AnimationSequence();
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}

	public override void OnClick_BackButton ()
	{
		// The callback runs before the base back-button handling.
		if (this.m_callback != null)
			this.m_callback();

		base.OnClick_BackButton ();
	}
}
