/*
 * Base screen for showing one reward asset. A subclass calls Boot to store the category, value,
 * count and header. Init then loads the asset's texture material and waits for it, and primes the
 * transform animation. OnShown plays the animation and fills the labels. OK plays a sub-tutorial
 * talk, fades to black and then goes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenRewardCharacterBase : UIScreen
{
    [SerializeField]
    private TMPro.TextMeshPro titleLabel;
    [SerializeField]
    private UILabel titleLabelUI;
    [SerializeField]
    private TMPro.TextMeshPro assetNameLabel;
    [SerializeField]
    private UILabel assetNameLabelUI;
    [SerializeField]
    private UILabel assetDescription = null;

    [SerializeField]
    private UITexture assetTexture = null;

    [SerializeField]
    private ParticleSystem effect;

	[SerializeField]
	private UILabel getLabel = null;
	
    private AnimationTransformController AnimController;

	/// <summary>
	/// When true, Init and OnShown leave AnimController untouched, so no transform animation plays.
	/// </summary>
	protected bool isNoAnim = false;

	masterDataManager.eAssetCategory assetCategoryId;
	int assetValue = 0;
	int assetNum = 0;
    /// <summary>
    /// Boot overwrites this for any value except the empty string, so an empty header keeps the
    /// earlier value, which starts as null.
    /// </summary>
    string headerText;

    protected override IEnumerator Init()
    {
        // Set only inside the load callback, so the loop below waits frame by frame until the
        // material has been assigned.
        bool isFinish = false;
        AssetSupport.LoadAsync(this.assetTexture, this.assetCategoryId, this.assetValue, null, null, (x) => {
            this.assetTexture.material = x;
            isFinish = true;
		}, 0, true);

        while (!isFinish)
        {
            yield return null;
        }

        AnimController = this.gameObject.GetComponent<AnimationTransformController>();
        // Starting the sequence and pausing it one frame later leaves it paused until OnShown
        // calls AnimationSequence again.
        if(AnimController != null && isNoAnim == false){
            AnimController.AnimationSequence();
            yield return null;
            AnimController.PauseAnimationSequence();
        }
    }
    protected override void OnShown()
    {
        base.OnShown();
		if(AnimController != null && isNoAnim == false)
			AnimController.AnimationSequence();

        SetupView();
    }
    
    protected void Boot(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, string headerText)
    {
        this.assetCategoryId = assetCategoryId;
        this.assetValue = assetValue;
		this.assetNum = assetNum;
        // Null is not the empty string, so a null header does replace the stored text.
        if (headerText != string.Empty){
            this.headerText = headerText;
		}

		if (this.getLabel != null){
			getLabel.text = "※プレゼントボックスへ送られました";
		}

    }
    protected virtual void SetupView()
    {
		SoundManager.SePlay(SoundManager.SE_ID._se_item01);
        // Every label is optional, and both the TextMeshPro and the UILabel versions are filled
        // when they are assigned.
        if (this.titleLabel != null)
        {
            titleLabel.text = this.headerText;
        }
        if (this.titleLabelUI != null)
        {
            titleLabelUI.text = this.headerText;
        }
        if (this.assetNameLabel != null)
        {
            assetNameLabel.text = AssetSupport.GetAssetNameAndNum(this.assetCategoryId,this.assetValue, this.assetNum);
        }
        if(this.assetNameLabelUI != null)
        {
            assetNameLabelUI.text = AssetSupport.GetAssetNameAndNum(this.assetCategoryId,this.assetValue, this.assetNum);
        }
        if (this.assetDescription != null)
        {
            assetDescription.text = AssetSupport.GetAssetDescription(this.assetCategoryId, this.assetValue);
        }
        if (this.effect != null)
        {
            effect.gameObject.SetActive(true);
        }
    }
    protected virtual void OnClick_Ok()
    {
        BootSubTutorial(() =>
        {
            RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL ,()=>{
                this.OnClick_BackButton();
            });
        });
    }

    /// <summary>
    /// cmdID is appended to the talk name, so 0 plays "TALK_SUB_CHARA_EQUIP_000" and 6 plays
    /// "TALK_SUB_CHARA_EQUIP_006".
    /// </summary>
    protected void BootSubTutorial(System.Action Callback, int cmdID = 0)
    {
        SubTutorialTalk(cmdID, Callback);
    }

    private void SubTutorialTalk(int cmdID, System.Action Callback)
    {
        //サブチュートリアル再生
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();
        RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
        // The talk result value is ignored, and the given callback runs when the talk ends, if it
        // is not null.
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_CHARA_EQUIP_00" + cmdID, (int value) =>
        {
            if (Callback != null)
            {
                Callback();
            }
        });
    }
}
