/*
 * Runs an avatar gacha screen paid with the KPT price type. Init sets the scene, theme and music,
 * redirects the back button to the screen named by the first theme's DisplayData3, and waits for
 * the marquee request before SetView. SetView refreshes the crystal count and the shared gacha
 * button, then picks an avatar layout whose index comes from the job count and loads a title
 * material for the theme. Pulls open a common confirm dialog whose callback is DoGacha. The pull
 * request list also refreshes the user's avatar data that CheckIsFirstAvatar reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Att.UI;


public class UIScreenGachaAvatar : UIScreenGachaBase
{
    [SerializeField]
    private UICanvasWidgetBase[] ListCanvas;
    [SerializeField]
    private UICompositeToggle toggleAvatarLayout;
    [SerializeField]
    private UIPartsGachaAvatarPattern[] layout;
    [SerializeField]
    private UITexture texJobName;
	[SerializeField] private UIPartsCommonGachaBtn commonGachaButton;

    protected override IEnumerator Init()
    {
        LogHelper.Log("AvatarGacha : Init");
        gachaThemeId = MainGachaTheme.gachaThemeId;
        sceneId = (int)GuiData.SCENE_ID._Gacha_Avatar;
        SetInitScreen(SoundManager.BGM_ID._BGM059);
        

        if (backBtn != null)
        {
            backBtn.ForceSetButtonFunc(new Action(() =>
                                                  {
                // Assumes gachaThemes has at least one entry and that some screen matches
                // DisplayData3, because a failed Find leaves master null.
                APIResponseGachaTheme gachaTheme = gachaThemes[0];
                GachaThemeData _gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaTheme.gachaThemeId);
                GuiScreenData master = masterDataManager.Instance.MasterGuiScreenList.Find(x => x.screenid == _gachaThemeData.DisplayData3);
                Action<UIScreenGachaBase> act = delegate(UIScreenGachaBase screen)
                {
                    // Each theme's clone is assigned to the same gachaTheme field in turn, so the
                    // screen keeps the clone of the last theme.
                    foreach (APIResponseGachaTheme gachaTheme2 in gachaThemes)
                    {
                        screen.gachaTheme = gachaTheme2.Clone();
                    }
                };
                RsGUIManager.ReqScreen<UIScreenGachaBase>(master.screenname, true, false, false, act);
            }), (int)UIDefines.SE_ID.BUTTON);
        }


        yield return ApiAccess();

        yield return RsUtil.StartCoroutineSafe(this, SetView(true));
    }

    /// <summary>
    /// Only the marquee is requested here; the job and price data come from masterDataManager.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_Init(int _gachaThemeId)
    {
        List<APIRequestBase> reqList = new List<APIRequestBase>();

        // 広告換装の取得
        APIRequestUserMarquee reqMarquee = new APIRequestUserMarquee();
        reqMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_AVATAR);
        reqList.Add(reqMarquee);

        return reqList;
    }

    protected override IEnumerator SetView(bool _anim = true)
    {
        LogHelper.Log("AvatarGacha : SetView");
        TopObject.SetActive(true);

        SetViewCristal();

		if( commonGachaButton != null ) {
			commonGachaButton.SetCommonGachaBtn( this, multiCount );
		}

        RsUtil.StartCoroutineSafe(this, SetList());

        if (texJobName != null)
        {
            // The asset path ends in the theme id, so for example theme 7 loads "..._MainTitle_7".
            // The material is instantiated so this texture gets its own copy.
            var filename = string.Format("UIParts/Gacha/Avatar/Gacha_Avatar_MainTitle_{0}", m_gachaThemeId);
            RsSingleton<RsAssetManager>.Instance.LoadAsync<Material>(filename, (x) =>
            {
                texJobName.material = Instantiate(x);
            });
        }

        if (_anim)
        {
            if (AnimController != null)
            {
                AnimController.AnimationSequence();
            }
            if (canvas != null)
            {
                canvas.CanvasIn();
                RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
            }
        }
        RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));
        yield break;
    }

    /// <summary>
    /// The layout index is jobCount - 2, so 2 jobs use entry 0 and 4 jobs use entry 2. ListCanvas
    /// and layout must both have an entry at that index.
    /// </summary>
    private IEnumerator SetList()
    {
        var data = masterDataManager.Instance.GetAvatarGachaJobMappingData(m_gachaThemeId);
        var jobCount = data.GetJobCount();

        var pattern = jobCount - 2;

        LogHelper.Log(" ################################ setlist : job count : " + jobCount);
        toggleAvatarLayout.SetIndexValue(pattern);
        ListCanvas[pattern].CanvasIn();
        // The layout data is awaited before the fade-in, so the fade shows a filled layout.
        yield return RsUtil.StartCoroutineSafe(this, layout[pattern].SetData(data));
        RsUtil.StartCoroutineSafe(this, ListCanvas[pattern].FadeIn());

        // Starts one delayed card sound per job, each timed by the canvas wait time for that
        // index.
        for (int i = 0; i < jobCount; i++)
        {
            var time = ListCanvas[pattern].GetWaitTime(i);
            RsUtil.StartCoroutineSafe(this, PlaySE(time, "gacha_card_01"));
        }
    }

    /// <summary>
    /// True when any result card is new and carries a bonus avatar id above 0. It assumes
    /// IsOutCardNew and hitCard both have at least Times entries.
    /// </summary>
    private bool CheckIsGetAvatar()
    {
        for(int i = 0; i < masterDataManager.AnimationGachaData.Times; i++)
        {
            //新規のアバターを取得
            if(masterDataManager.AnimationGachaData.IsOutCardNew[i] && masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId > 0)
            {
                return true;
            }
        }
        return false;
    }

    private IEnumerator PlaySE(float _waitTime, string _id)
    {
        yield return new WaitForSeconds(_waitTime);
        SoundManager.SeStagingPlay(_id, 1f);
    }

    /// <summary>
    /// There is no price check here. m_IsMulti is true for any count other than 1, and both the
    /// update and close callbacks run CloseDialogGacha.
    /// </summary>
    protected override void OnClick(int count)
    {
        if (IsCalledButton())
        {
            return;
        }

        UIDialogGachaCommonConfirm dialogLogin = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate (int x)
        {
            button_called = false;
            SetViewCristal();
        }, null);

        if (dialogLogin == null)
        {
            button_called = false;
            SetViewCristal();
        }
        else
        {
            dialogLogin.gachaThemeId = m_gachaThemeId;
            dialogLogin.m_IsMulti = count != 1;
            dialogLogin.callback = new Action<int, int>(DoGacha);
            dialogLogin.updateCallback = new Action(CloseDialogGacha);
            dialogLogin.closeCallback = new Action(CloseDialogGacha);
        }

        // showDialog is set even when ReqDialog returned null.
        showDialog = dialogLogin;
        isShowDialog = true;
    }

    /// <summary>
    /// Passes _assetValue through with the KPT price type. It adds the avatar gacha and the own
    /// user's job avatar list, plus the Android review constant unless IS_AU is set.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
    {
        List<APIRequestBase> reqList = new List<APIRequestBase>();

        APIRequestGachaPlay reqGachaPlay = new APIRequestGachaPlay();
        reqGachaPlay.gachaThemeId = m_gachaThemeId;
        reqGachaPlay.priceType = (int)GachaThemePriceTypeData.ASSET_VALUE.KPT;
        reqGachaPlay.assetValue = _assetValue;
        reqGachaPlay.playCount = _playCount;
        reqList.Add(reqGachaPlay);

        reqList.Add(new APIRequestCardList());
        reqList.Add(new APIRequestItemList());
        reqList.Add(new APIRequestUserStatus());
        APIRequestGachaAvatar reqGachaAvatar = new APIRequestGachaAvatar();
        reqGachaAvatar.gachaThemeId = 2;
        reqList.Add(reqGachaAvatar);
        APIRequestJobAvatarList jobAvatarList = new APIRequestJobAvatarList();
        // 自ユーザーIDを設定する
        jobAvatarList.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        reqList.Add(jobAvatarList);

        if(!masterDataManager.Instance.IS_AU)
        {
            APIRequestDatabaseUnityConst reqUnityConst = new APIRequestDatabaseUnityConst();
            reqUnityConst.unityKey = "gachaSsrReviewBarrierAndroid";
            reqList.Add(reqUnityConst);
        }

        return reqList;
    }

    private void OnClick_News()
    {
        OpenDialogWebDetail("ガチャ詳細", "AvatarGachaDetail", m_gachaThemeId);
    }

    /// <summary>
    /// Each of the three panel buttons opens the same detail dialog.
    /// </summary>
    private void OnClick_PanelBtn_1()
    {
        OnClick_News();
    }

    private void OnClick_PanelBtn_2()
    {
        OnClick_News();
    }

    private void OnClick_PanelBtn_3()
    {
        OnClick_News();
    }

    /** 指定した容姿を初めて獲得しているかどうか */
    public static bool CheckIsFirstAvatar(int avatarId)
    {
        LogHelper.Log("AvatarGacha : CheckIsFirstAvatar : avatarId : " + avatarId );
        JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
        if (avatarData == null)
        {
            return false;
        }

        LogHelper.Log("AvatarGacha : CheckIsFirstAvatar : avatarData.JobId : " + avatarData.JobId );
        uJobAvatarListData userAvatar = masterDataManager.Instance.GetUserJobAvatarListData(avatarData.JobId);
        if (userAvatar == null)
        {
            return true;
        }

        List<int> userAvatarIdList = userAvatar.jobAvatarIdList;
        for (int i = 0; i < userAvatarIdList.Count; i++)
        {
            LogHelper.Log("AvatarGacha : CheckIsFirstAvatar : userAvatarIdList[i] : " + userAvatarIdList[i] );
            if (avatarId == userAvatarIdList[i])
            {
                LogHelper.Log("AvatarGacha : CheckIsFirstAvatar : false : avatarId : " + avatarId );
                return false;
            }
        }
        LogHelper.Log("AvatarGacha : CheckIsFirstAvatar : true : avatarId : " + avatarId );
        return true;
    }
}
