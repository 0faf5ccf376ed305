/*
 * Builds and plays a job-tree screen of up to three upper and three lower job slots plus one
 * current slot, each slot drawn with two Spine avatars and its own icons and buttons.
 * StartAnimation shows a loading dialog, then a coroutine loads every avatar ID in data one at a
 * time before running PreLoadComplete, Initialize, PreLoadComplete again and CodeView. Initialize
 * picks, per side, the serialized array group matching the slot count, toggles icons, binds job
 * IDs to buttons and fills BlackOutList, which CodeView tints before scheduling timed tweens on
 * named scene objects. ResetAvatar runs before either outgoing button callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each slot-dependent field comes in three sizes so the layouts for one, two or three slots can be
/// wired separately in the inspector; a slot count of N selects the arrays whose name ends in N.
/// </summary>
[Serializable]
public class UIAnimationQuestJobTree : AnimatorTakeBase
{
    /// <summary>
    /// Read by Initialize, PreLoadInit and PreLoadComplete. UpperJobAvatarNum and
    /// LowerJobAvatarNum, handled as 0 to 3 by the switches below, choose the layout; rank states
    /// are indexed by slot, avatar IDs by avatar position. It must be assigned before
    /// StartAnimation runs.
    /// </summary>
    public JobTreeAnimationData data;
    [SerializeField]
    GameObject Title;
    [SerializeField]
    GameObject UpperRankGroup;
    [SerializeField]
    GameObject LowerRankGroup;
    /// <summary>
    /// Only the entry at index count minus one is shown, so two upper slots light
    /// UpperRankIcons[1]; Initialize hides all three first.
    /// </summary>
    [SerializeField]
    GameObject[] UpperRankIcons = new GameObject[3];
    [SerializeField]
    GameObject[] LowerRankIcons = new GameObject[3];
    [SerializeField]
    UILabel CurrentJobLabel;
    [SerializeField]
    SkeletonAnimation JobWindow;
    /// <summary>
    /// Avatar arrays hold two Spine objects per slot, so the one-, two- and three-slot variants
    /// have 2, 4 and 6 entries, and slot i owns entries 2i and 2i+1. ResetAvatar and WaitAvatar
    /// walk all seven avatar arrays whatever layout is in use.
    /// </summary>
    [SerializeField]
    GameObject[] SpineUpperAvatars1 = new GameObject[2];
    [SerializeField]
    GameObject[] SpineUpperAvatars2 = new GameObject[4];
    [SerializeField]
    GameObject[] SpineUpperAvatars3 = new GameObject[6];
    [SerializeField]
    GameObject[] SpineLowerAvatars1 = new GameObject[2];
    [SerializeField]
    GameObject[] SpineLowerAvatars2 = new GameObject[4];
    [SerializeField]
    GameObject[] SpineLowerAvatars3 = new GameObject[6];
    [SerializeField]
    GameObject[] SpineCurrentAvatars1 = new GameObject[2];
    /// <summary>
    /// Icon, button and master-line arrays hold one entry per slot; Initialize hides every group of
    /// every size and then re-enables entries only in the group matching the current slot count.
    /// </summary>
    [SerializeField]
    GameObject[] IconUpperNotOpen1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconUpperNotOpen2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconUpperNotOpen3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconLowerNotOpen1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconLowerNotOpen2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconLowerNotOpen3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconCurrentNotOpen1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconUpperMaster1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconUpperMaster2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconUpperMaster3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconLowerMaster1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconLowerMaster2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconLowerMaster3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconCurrentMaster1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconUpperHyde1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconUpperHyde2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconUpperHyde3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconLowerHyde1 = new GameObject[1];
    [SerializeField]
    GameObject[] IconLowerHyde2 = new GameObject[2];
    [SerializeField]
    GameObject[] IconLowerHyde3 = new GameObject[3];
    [SerializeField]
    GameObject[] IconCurrentHyde1 = new GameObject[1];
    /// <summary>
    /// The plus and frame buttons of a slot both receive that slot's job ID as their UIButtonTween
    /// commandValue in Initialize.
    /// </summary>
    [SerializeField]
    GameObject[] UpperPlusButtons1 = new GameObject[1];
    [SerializeField]
    GameObject[] UpperPlusButtons2 = new GameObject[2];
    [SerializeField]
    GameObject[] UpperPlusButtons3 = new GameObject[3];
    [SerializeField]
    GameObject[] LowerPlusButtons1 = new GameObject[1];
    [SerializeField]
    GameObject[] LowerPlusButtons2 = new GameObject[2];
    [SerializeField]
    GameObject[] LowerPlusButtons3 = new GameObject[3];
    [SerializeField]
    GameObject[] CurrentPlusButtons1 = new GameObject[1];
    [SerializeField]
    GameObject[] UpperFrameButtons1 = new GameObject[1];
    [SerializeField]
    GameObject[] UpperFrameButtons2 = new GameObject[2];
    [SerializeField]
    GameObject[] UpperFrameButtons3 = new GameObject[3];
    [SerializeField]
    GameObject[] LowerFrameButtons1 = new GameObject[1];
    [SerializeField]
    GameObject[] LowerFrameButtons2 = new GameObject[2];
    [SerializeField]
    GameObject[] LowerFrameButtons3 = new GameObject[3];
    [SerializeField]
    GameObject[] CurrentFrameButtons1 = new GameObject[1];
    /// <summary>
    /// A master-line entry is shown together with the master icon of the same slot index.
    /// </summary>
    [SerializeField]
    GameObject[] UpperLineMasters1 = new GameObject[1];
    [SerializeField]
    GameObject[] UpperLineMasters2 = new GameObject[2];
    [SerializeField]
    GameObject[] UpperLineMasters3 = new GameObject[3];
    [SerializeField]
    GameObject[] LowerLineMasters1 = new GameObject[1];
    [SerializeField]
    GameObject[] LowerLineMasters2 = new GameObject[2];
    [SerializeField]
    GameObject[] LowerLineMasters3 = new GameObject[3];
    /// <summary>
    /// Activated at the end of Initialize and deactivated by btnBarrierOnComplete about 2.1 s after
    /// CodeView starts; Initialize and CodeView test it before use, so it may be left unassigned.
    /// </summary>
    [SerializeField]
    GameObject objectBtnBarrier;

    private bool isBlackOut;
    
    /// <summary>
    /// Avatars of NotOpen slots: filled by Initialize, darkened by skeletonColorBlackOut in
    /// CodeView, and returned to full white by skeletonColorDefault at the start of the next
    /// Initialize.
    /// </summary>
    private List<GameObject> BlackOutList = new List<GameObject>();
    
    /// <summary>
    /// Raised from ButtonSelectAnimation with the chosen job ID after avatars are reset; when unset
    /// the button only resets avatars.
    /// </summary>
    public delegate void SelectJob(int jobId);
    public SelectJob SelectJobCallBack;
    /// <summary>
    /// Raised from ButtonJobList after avatars are reset; may be null.
    /// </summary>
    public delegate void JobList();
    public JobList JobListCallBack;
    
    /// <summary>
    /// Resets every avatar in all seven Spine arrays, not only the active layout's, and shrinks
    /// each to zero scale so none is visible until WaitAvatar restores scale. Active state is left
    /// as it is.
    /// </summary>
    public void ResetAvatar()
    {
        foreach (GameObject obj in SpineUpperAvatars1)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineUpperAvatars2)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineUpperAvatars3)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineLowerAvatars1)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineLowerAvatars2)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineLowerAvatars3)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in SpineCurrentAvatars1)
        {
            AnimatorBase.ResetAvatar(obj);
            obj.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Scheduled by CodeView 0.6 s into the intro: hides the loading dialog that StartAnimation
    /// raised, pairs the camera fade with StartAnimation's CameraFadeBlackOut, and sets every
    /// avatar back to unit scale, undoing ResetAvatar. Inactive avatars stay inactive because only
    /// scale changes.
    /// </summary>
    public void WaitAvatar()
    {
        UIDialogLoadingConnect.HideDialog(true, false);
        CameraFadeBlackIn(0.5f);
        
        foreach (GameObject obj in SpineUpperAvatars1)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineUpperAvatars2)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineUpperAvatars3)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineLowerAvatars1)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineLowerAvatars2)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineLowerAvatars3)
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (GameObject obj in SpineCurrentAvatars1)
        {
            obj.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Rebuilds the whole layout from data in a fixed order: clear what a previous run left, then
    /// per side show NotOpen icons, Master icons and lines, avatars and Hyde icons, then rank
    /// groups, label and buttons. Each side starts from a fallback array sized to its slot count
    /// that a switch replaces with the matching serialized array; with a count of 0 the fallback is
    /// empty, so that side's loops do nothing.
    /// </summary>
    public void Initialize()
    {
        // At this point the list still holds the previous layout's avatars, so their tint is reset.
        skeletonColorDefault();
        
        // Cleared only after the color reset above has used the old entries; refilled below with
        // this layout's NotOpen avatars.
        BlackOutList.Clear();
        
        // Every toggle group of every size is hidden first, so switching from three slots to one
        // leaves no entries of the larger group on screen.
        foreach (GameObject obj in IconUpperNotOpen1)
            obj.SetActive(false);
        
        foreach (GameObject obj in IconUpperNotOpen2)
            obj.SetActive(false);

        foreach (GameObject obj in IconUpperNotOpen3)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerNotOpen1)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerNotOpen2)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerNotOpen3)
            obj.SetActive(false);

        foreach (GameObject obj in IconCurrentNotOpen1)
            obj.SetActive(false);
        
        foreach (GameObject obj in IconUpperMaster1)
            obj.SetActive(false);

        foreach (GameObject obj in IconUpperMaster2)
            obj.SetActive(false);

        foreach (GameObject obj in IconUpperMaster3)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerMaster1)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerMaster2)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerMaster3)
            obj.SetActive(false);

        foreach (GameObject obj in IconCurrentMaster1)
            obj.SetActive(false);
        
        foreach (GameObject obj in IconUpperHyde1)
            obj.SetActive(false);

        foreach (GameObject obj in IconUpperHyde2)
            obj.SetActive(false);

        foreach (GameObject obj in IconUpperHyde3)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerHyde1)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerHyde2)
            obj.SetActive(false);

        foreach (GameObject obj in IconLowerHyde3)
            obj.SetActive(false);

        foreach (GameObject obj in IconCurrentHyde1)
            obj.SetActive(false);
        
        foreach (GameObject obj in UpperPlusButtons1)
            obj.SetActive(false);

        foreach (GameObject obj in UpperPlusButtons2)
            obj.SetActive(false);

        foreach (GameObject obj in UpperPlusButtons3)
            obj.SetActive(false);

        foreach (GameObject obj in LowerPlusButtons1)
            obj.SetActive(false);

        foreach (GameObject obj in LowerPlusButtons2)
            obj.SetActive(false);

        foreach (GameObject obj in LowerPlusButtons3)
            obj.SetActive(false);

        foreach (GameObject obj in CurrentPlusButtons1)
            obj.SetActive(false);
        
        foreach (GameObject obj in UpperFrameButtons1)
            obj.SetActive(false);

        foreach (GameObject obj in UpperFrameButtons2)
            obj.SetActive(false);

        foreach (GameObject obj in UpperFrameButtons3)
            obj.SetActive(false);

        foreach (GameObject obj in LowerFrameButtons1)
            obj.SetActive(false);

        foreach (GameObject obj in LowerFrameButtons2)
            obj.SetActive(false);

        foreach (GameObject obj in LowerFrameButtons3)
            obj.SetActive(false);

        foreach (GameObject obj in CurrentFrameButtons1)
            obj.SetActive(false);
        
        foreach (GameObject obj in UpperLineMasters1)
            obj.SetActive(false);

        foreach (GameObject obj in UpperLineMasters2)
            obj.SetActive(false);

        foreach (GameObject obj in UpperLineMasters3)
            obj.SetActive(false);

        foreach (GameObject obj in LowerLineMasters1)
            obj.SetActive(false);

        foreach (GameObject obj in LowerLineMasters2)
            obj.SetActive(false);

        foreach (GameObject obj in LowerLineMasters3)
            obj.SetActive(false);

        
        
        //非開放
        GameObject[] TempUpperIconsNotOpen = new GameObject[data.UpperJobAvatarNum];
        // Example: UpperJobAvatarNum 2 selects IconUpperNotOpen2, and its entries 0 and 1 are
        // checked against UpperRankStates[0] and UpperRankStates[1].
        switch (data.UpperJobAvatarNum)
        {
            case 1: TempUpperIconsNotOpen = IconUpperNotOpen1; break;
            case 2: TempUpperIconsNotOpen = IconUpperNotOpen2; break;
            case 3: TempUpperIconsNotOpen = IconUpperNotOpen3; break;
        }

        for(int i=0; i<TempUpperIconsNotOpen.Length; i++)
        {
            if(data.UpperRankStates[i] == JobTreeAnimationData.JobStateType.NotOpen)
                TempUpperIconsNotOpen[i].SetActive(true);
        }

        GameObject[] TemplowerIconsNotOpen = new GameObject[data.LowerJobAvatarNum];
        switch (data.LowerJobAvatarNum)
        {
            case 1: TemplowerIconsNotOpen = IconLowerNotOpen1; break;
            case 2: TemplowerIconsNotOpen = IconLowerNotOpen2; break;
            case 3: TemplowerIconsNotOpen = IconLowerNotOpen3; break;
        }

        for(int i=0; i<TemplowerIconsNotOpen.Length; i++)
        {
            if(data.LowerRankStates[i] == JobTreeAnimationData.JobStateType.NotOpen)
                TemplowerIconsNotOpen[i].SetActive(true);
        }

        // The current side always has exactly one slot, so index 0 of each Current icon array is
        // used directly.
        if(data.CurrentRankState == JobTreeAnimationData.JobStateType.NotOpen)
            IconCurrentNotOpen1[0].SetActive(true);
        
        //マスター
        GameObject[] TempUpperIconsMaster = new GameObject[data.UpperJobAvatarNum];
        // Icon and line arrays are chosen in the same case so that index i of both refers to the
        // same slot.
        GameObject[] TempUpperlineMaster = new GameObject[data.UpperJobAvatarNum];
        switch (data.UpperJobAvatarNum)
        {
            case 1:
                TempUpperIconsMaster = IconUpperMaster1;
                TempUpperlineMaster = UpperLineMasters1;
                break;
            case 2:
                TempUpperIconsMaster = IconUpperMaster2;
                TempUpperlineMaster = UpperLineMasters2;
                break;
            case 3:
                TempUpperIconsMaster = IconUpperMaster3;
                TempUpperlineMaster = UpperLineMasters3;
                break;
        }

        for(int i=0; i<TempUpperIconsMaster.Length; i++)
        {
            if(data.UpperRankStates[i] == JobTreeAnimationData.JobStateType.Master)
            {
                TempUpperIconsMaster[i].SetActive(true);
                // The master line is toggled with the icon, so a slot without Master state shows
                // neither.
                TempUpperlineMaster[i].SetActive(true);
            }
                
        }

        GameObject[] TemplowerIconsMaster = new GameObject[data.LowerJobAvatarNum];
        GameObject[] TemplowerlineMaster = new GameObject[data.LowerJobAvatarNum];
        switch (data.LowerJobAvatarNum)
        {
            case 1:
                TemplowerIconsMaster = IconLowerMaster1;
                TemplowerlineMaster = LowerLineMasters1;
                break;
            case 2:
                TemplowerIconsMaster = IconLowerMaster2;
                TemplowerlineMaster = LowerLineMasters2;
                break;
            case 3:
                TemplowerIconsMaster = IconLowerMaster3;
                TemplowerlineMaster = LowerLineMasters3;
                break;
        }

        for(int i=0; i<TemplowerIconsMaster.Length; i++)
        {
            if(data.LowerRankStates[i] == JobTreeAnimationData.JobStateType.Master)
            {
                TemplowerIconsMaster[i].SetActive(true);
                TemplowerlineMaster[i].SetActive(true);
            }
                
        }
        
        if(data.CurrentRankState == JobTreeAnimationData.JobStateType.Master)
            IconCurrentMaster1[0].SetActive(true);
        
        // Spine + Hyde表示
        GameObject[] TempUpperAvatars = new GameObject[data.UpperJobAvatarNum * 2];
        // Avatar arrays here are twice the slot count because each slot has two avatars.
        GameObject[] TempUpperIconsHyde = new GameObject[data.UpperJobAvatarNum];
        switch (data.UpperJobAvatarNum)
        {
            case 1:
                TempUpperAvatars = SpineUpperAvatars1;
                TempUpperIconsHyde = IconUpperHyde1;
                break;
            case 2:
                TempUpperAvatars = SpineUpperAvatars2;
                TempUpperIconsHyde = IconUpperHyde2;
                break;
            case 3:
                TempUpperAvatars = SpineUpperAvatars3;
                TempUpperIconsHyde = IconUpperHyde3;
                break;
        }
        
        // First pass is per avatar: an ID above 0 activates the object and applies that avatar
        // through SetAvatar, while 0 or less deactivates it.
        for(int i=0; i<TempUpperAvatars.Length; i++)
        {
            if(data.UpperAvatarIDs[i] > 0)
            {
                TempUpperAvatars[i].SetActive(true);
                SetAvatar(TempUpperAvatars[i], data.UpperAvatarIDs[i]);
            } 
            else 
            {
                TempUpperAvatars[i].SetActive(false);
            }
        }
        
        //Hydeになるかどうか
        for(int i=0; i<TempUpperIconsHyde.Length; i++)
        {
            // Second pass is per slot and can override the first: a state whose integer value is 0
            // shows the Hyde icon and hides both of the slot's avatars. Example: slot 1 of a
            // two-slot row hides avatars 2 and 3 even if their IDs are above 0.
            if((int)data.UpperRankStates[i] == 0)
            {
                TempUpperIconsHyde[i].SetActive(true);
                TempUpperAvatars[i*2].SetActive(false);
                TempUpperAvatars[(i*2)+1].SetActive(false);
            }
            
            // Checked separately from the state-0 case above; both avatars of a NotOpen slot are
            // queued for the dark tint applied in CodeView.
            if(data.UpperRankStates[i] == JobTreeAnimationData.JobStateType.NotOpen)
            {
                BlackOutList.Add(TempUpperAvatars[i*2].gameObject);
                BlackOutList.Add(TempUpperAvatars[(i*2)+1].gameObject);
            }
        }
        
        // Spine + Hyde表示
        GameObject[] TempLowerAvatars = new GameObject[data.LowerJobAvatarNum * 2];
        // Same two passes as the upper side, driven by LowerAvatarIDs and LowerRankStates.
        GameObject[] TempLowerIconsHyde = new GameObject[data.LowerJobAvatarNum];
        switch (data.LowerJobAvatarNum)
        {
            case 1:
                TempLowerAvatars = SpineLowerAvatars1;
                TempLowerIconsHyde = IconLowerHyde1;
                break;
            case 2:
                TempLowerAvatars = SpineLowerAvatars2;
                TempLowerIconsHyde = IconLowerHyde2;
                break;
            case 3:
                TempLowerAvatars = SpineLowerAvatars3;
                TempLowerIconsHyde = IconLowerHyde3;
                break;
        }
        
        for(int i=0; i<TempLowerAvatars.Length; i++)
        {
            if(data.LowerAvatarIDs[i] > 0)
            {
                TempLowerAvatars[i].SetActive(true);
                SetAvatar(TempLowerAvatars[i], data.LowerAvatarIDs[i]);
            }
            else 
            {
                TempLowerAvatars[i].SetActive(false);
            }
            
        }

        //Hydeになるかどうか
        for(int i=0; i<TempLowerIconsHyde.Length; i++)
        {
            if((int)data.LowerRankStates[i] == 0)
            {
                TempLowerIconsHyde[i].SetActive(true);
                TempLowerAvatars[i*2].SetActive(false);
                TempLowerAvatars[(i*2)+1].SetActive(false);
            }
            
            if(data.LowerRankStates[i] == JobTreeAnimationData.JobStateType.NotOpen)
            {
                BlackOutList.Add(TempLowerAvatars[i*2].gameObject);
                BlackOutList.Add(TempLowerAvatars[(i*2)+1].gameObject);
            }
        }
        
        //CurrentAvatar
        GameObject[] TempCurrentAvatars = SpineCurrentAvatars1;
        // The current side is fixed at two avatars and one Hyde icon, so the loop bound is the
        // literal 2 and CurrentAvatarIDs must hold at least two entries.
        GameObject[] TempCurrentIconsHyde = IconCurrentHyde1;
        for(int i=0; i<2; i++)
        {
            // Same rule as the other sides: an ID above 0 shows and sets the avatar, otherwise it
            // is hidden, before the state check below may hide both.
            if(data.CurrentAvatarIDs[i] > 0)
            {
                TempCurrentAvatars[i].SetActive(true);
                SetAvatar(TempCurrentAvatars[i], data.CurrentAvatarIDs[i]);
            }
            else
            {
                TempCurrentAvatars[i].SetActive(false);
            }
        }
        
        //Hydeになるかどうか
        if((int)data.CurrentRankState == 0)
        {
            TempCurrentIconsHyde[0].SetActive(true);
            TempCurrentAvatars[0].SetActive(false);
            TempCurrentAvatars[1].SetActive(false);
        }
        
        if(data.CurrentRankState == JobTreeAnimationData.JobStateType.NotOpen)
        {
            BlackOutList.Add(TempCurrentAvatars[0].gameObject);
            BlackOutList.Add(TempCurrentAvatars[1].gameObject);
        }


        // Groups and icons are all hidden first; a group is shown again only when its side has at
        // least one slot, so a count of 0 leaves that side blank.
        UpperRankGroup.SetActive(false);
        LowerRankGroup.SetActive(false);
        
        foreach(GameObject obj in UpperRankIcons)
            obj.SetActive(false);
        
        foreach(GameObject obj in LowerRankIcons)
            obj.SetActive(false);

        if (data.UpperJobAvatarNum >= 1)
        {
            UpperRankGroup.SetActive(true);
            switch (data.UpperJobAvatarNum)
            {
                // The icon index is the slot count minus one: one slot lights index 0, three slots
                // light index 2.
                case 1: UpperRankIcons[0].SetActive(true); break;
                case 2: UpperRankIcons[1].SetActive(true); break;
                case 3: UpperRankIcons[2].SetActive(true); break;
            }
        }

        if (data.LowerJobAvatarNum >= 1)
        {
            LowerRankGroup.SetActive(true);
            switch (data.LowerJobAvatarNum)
            {
                case 1: LowerRankIcons[0].SetActive(true); break;
                case 2: LowerRankIcons[1].SetActive(true); break;
                case 3: LowerRankIcons[2].SetActive(true); break;
            }
        }

        CurrentJobLabel.text = data.CurrentJobNameText;
        
        // Each frame button of the active layout is switched on and tagged with its slot's job ID,
        // so UpperJobIDs needs at least as many entries as there are upper slots.
        GameObject[] TempUpperFrameButtons = new GameObject[data.UpperJobAvatarNum];
        switch (data.UpperJobAvatarNum)
        {
            case 1: TempUpperFrameButtons = UpperFrameButtons1;break;
            case 2: TempUpperFrameButtons = UpperFrameButtons2;break;
            case 3: TempUpperFrameButtons = UpperFrameButtons3;break;
        }

        for (int i = 0; i < TempUpperFrameButtons.Length; i++)
        {
            TempUpperFrameButtons[i].SetActive(true);
            // commandValue carries the job ID that the button passes on when pressed.
            TempUpperFrameButtons[i].GetComponent<UIButtonTween>().commandValue = data.UpperJobIDs[i];
        }
        
        GameObject[] TempLowerFrameButtons = new GameObject[data.LowerJobAvatarNum];
        switch (data.LowerJobAvatarNum)
        {
            case 1: TempLowerFrameButtons = LowerFrameButtons1;break;
            case 2: TempLowerFrameButtons = LowerFrameButtons2;break;
            case 3: TempLowerFrameButtons = LowerFrameButtons3;break;
        }

        for (int i = 0; i < TempLowerFrameButtons.Length; i++)
        {
            TempLowerFrameButtons[i].SetActive(true);
            TempLowerFrameButtons[i].GetComponent<UIButtonTween>().commandValue = data.LowerJobIDs[i];
        }
        
        // Plus buttons get the same per-slot job IDs as the frame buttons above.
        GameObject[] TempUpperPlusButtons = new GameObject[data.UpperJobAvatarNum];
        switch (data.UpperJobAvatarNum)
        {
            case 1: TempUpperPlusButtons = UpperPlusButtons1;break;
            case 2: TempUpperPlusButtons = UpperPlusButtons2;break;
            case 3: TempUpperPlusButtons = UpperPlusButtons3;break;
        }

        for (int i = 0; i < TempUpperPlusButtons.Length; i++)
        {
            TempUpperPlusButtons[i].SetActive(true);
            TempUpperPlusButtons[i].GetComponent<UIButtonTween>().commandValue = data.UpperJobIDs[i];
        }
        
        GameObject[] TempLowerPlusButtons = new GameObject[data.LowerJobAvatarNum];
        switch (data.LowerJobAvatarNum)
        {
            case 1: TempLowerPlusButtons = LowerPlusButtons1;break;
            case 2: TempLowerPlusButtons = LowerPlusButtons2;break;
            case 3: TempLowerPlusButtons = LowerPlusButtons3;break;
        }

        for (int i = 0; i < TempLowerPlusButtons.Length; i++)
        {
            TempLowerPlusButtons[i].SetActive(true);
            TempLowerPlusButtons[i].GetComponent<UIButtonTween>().commandValue = data.LowerJobIDs[i];
        }

        // One current plus button per entry of CurrentPlusButtons1, each tagged with the
        // CurrentJobIDs entry at the same index.
        for (int i = 0; i < CurrentPlusButtons1.Length; i++)
        {
            CurrentPlusButtons1[i].SetActive(true);
            CurrentPlusButtons1[i].GetComponent<UIButtonTween>().commandValue = data.CurrentJobIDs[i];
        }

        //まばたき
        if (JobWindow != null)
        {
            // The skeleton data is loaded by path asynchronously; the callback assigns it and
            // calls Reset so the window rebuilds from the new asset, which can happen after
            // Initialize has returned.
            AvatarUtil.Instance.LoadAvatarAsync("Spine/UI/JobTree/job_tree_SkeletonData", x =>
            {
                JobWindow.skeletonDataAsset = x;
                JobWindow.Reset();
            });
        }

        if (objectBtnBarrier)
        {
            // Turned on here and turned off by the delayed tween that CodeView schedules.
            objectBtnBarrier.SetActive(true);
        }
    }

    /// <summary>
    /// Restores full white, opaque color on each listed avatar; entries destroyed since they were
    /// added fail Unity's implicit bool check and are skipped, as are objects without a
    /// SkeletonAnimation.
    /// </summary>
    private void skeletonColorDefault()
    {
        foreach (var blob in BlackOutList)
        {
            if (blob)
            {
                SkeletonAnimation anim = blob.GetComponent<SkeletonAnimation>();
                if (anim)
                {
                    anim.skeleton.R = 1f;
                    anim.skeleton.G = 1f;
                    anim.skeleton.B = 1f;
                    anim.skeleton.A = 1f;
                }
            }
        }
    }

    /// <summary>
    /// Darkens each listed avatar to RGB 0.3, 0.35, 0.4 at full alpha and logs its name. Unlike
    /// skeletonColorDefault it reads each entry without testing it, so every entry must still exist
    /// when this runs.
    /// </summary>
    private void skeletonColorBlackOut()
    {
        foreach (var blob in BlackOutList)
        {
            
            LogHelper.Log(blob.name);
            SkeletonAnimation anim = blob.GetComponent<SkeletonAnimation>();
            if (anim)
            {
                anim.skeleton.R = 0.3f;
                anim.skeleton.G = 0.35f;
                anim.skeleton.B = 0.4f;
                anim.skeleton.A = 1f;
            }
            
        }
    }
    
    /// <summary>
    /// Starts the intro. Earlier tweens on this object are cancelled, NotOpen avatars are darkened
    /// at once, and everything else is scheduled by delay in seconds: WaitAvatar at 0.6, mask
    /// toggles, sound cues, particle calls, camera zoom, background shrink, a blink on the Upper,
    /// Center and Lower widgets, footer fade, title pop and the barrier release near 2.1. Scene
    /// objects are found by name and their components and members are reached by reflection on name
    /// strings.
    /// </summary>
    private void CodeView()
    {
        AnimatorBase.CancelAMTweens(gameObject);

        skeletonColorBlackOut();
        
        AMInvoke(new System.Action(WaitAvatar), 0.6f);

        
        //TimelineActiveマスク表示
        GameObject objTimelineActiveBg = GameObject.Find("TimelineActiveBg");
        // GameObject.Find returns null when no active object has the name, so every object looked
        // up in this method must exist and be active when CodeView runs. Active is called with
        // false at 0 and 0.1 s and with true at 1.3 s, each time passing MaskAnim_QuestJobTree.
        Component objTimelineActiveyBgComponent = objTimelineActiveBg.GetComponent("TimelineActive");
        MethodInfo objTimelineActiveyBgMethod = objTimelineActiveyBgComponent.GetType().GetMethod("Active");
        AMTween.InvokeMethod(objTimelineActiveyBgComponent, AMTween.Hash("delay", 0.0f, "methodinfo", objTimelineActiveyBgMethod, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), false }));
        AMTween.InvokeMethod(objTimelineActiveyBgComponent, AMTween.Hash("delay", 0.1f, "methodinfo", objTimelineActiveyBgMethod, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), false }));
        AMTween.InvokeMethod(objTimelineActiveyBgComponent, AMTween.Hash("delay", 1.3f, "methodinfo", objTimelineActiveyBgMethod, "parameters", new object[] { GameObject.Find("MaskAnim_QuestJobTree"), true }));
        
        //Timeline_PlayStagingSE演出
        GameObject objTimelinePlayStagingSE = GameObject.Find("CS_PlayStagingSE");
        // Five sound cues by name at 0.3, 0.8, 1.4, just under 2.0 and 2.4 s; the same cue name
        // plays at 1.4 s and again near 2.0 s.
        Component objTimelinePlayStagingSEComponent = objTimelinePlayStagingSE.GetComponent("TimelinePlayStagingSE");
        MethodInfo objTimelinePlayStagingSEMethod = objTimelinePlayStagingSEComponent.GetType().GetMethod("PlayStagingSE");
        AMTween.InvokeMethod(objTimelinePlayStagingSEComponent, AMTween.Hash("delay", 0.3f, "methodinfo", objTimelinePlayStagingSEMethod, "parameters", new object[] { "tutorial_c_01_sf" }));
        AMTween.InvokeMethod(objTimelinePlayStagingSEComponent, AMTween.Hash("delay", 0.8f, "methodinfo", objTimelinePlayStagingSEMethod, "parameters", new object[] { "tutorial_c_line02" }));
        AMTween.InvokeMethod(objTimelinePlayStagingSEComponent, AMTween.Hash("delay", 1.4f, "methodinfo", objTimelinePlayStagingSEMethod, "parameters", new object[] { "tutorial_c_05_line" }));
        AMTween.InvokeMethod(objTimelinePlayStagingSEComponent, AMTween.Hash("delay", 1.9999999f, "methodinfo", objTimelinePlayStagingSEMethod, "parameters", new object[] { "tutorial_c_05_line" }));
        AMTween.InvokeMethod(objTimelinePlayStagingSEComponent, AMTween.Hash("delay", 2.4f, "methodinfo", objTimelinePlayStagingSEMethod, "parameters", new object[] { "tutorial_a_camera_whoosh" }));
        
        //エフェクト
        GameObject objTimelineActiveEffect = GameObject.Find("job_change_01");
        // On the ParticleActivation component of job_change_01, PlayOneShot is called with false
        // at 0.1 s and true at 0.7 s, and SetEnableEmittion with false at 3.4 s.
        Component objTimelineActiveEffectComponent = objTimelineActiveEffect.GetComponent("ParticleActivation");
        MethodInfo objTimelineActiveEffectMethod = objTimelineActiveEffectComponent.GetType().GetMethod("PlayOneShot");
        MethodInfo objTimelineActiveEffectMethodEmission = objTimelineActiveEffectComponent.GetType().GetMethod("SetEnableEmittion");
        AMTween.InvokeMethod(objTimelineActiveEffectComponent, AMTween.Hash("delay", 0.1f, "methodinfo", objTimelineActiveEffectMethod, "parameters", new object[] { false}));
        AMTween.InvokeMethod(objTimelineActiveEffectComponent, AMTween.Hash("delay", 0.7f, "methodinfo", objTimelineActiveEffectMethod, "parameters", new object[] { true}));
        AMTween.InvokeMethod(objTimelineActiveEffectComponent, AMTween.Hash("delay", 3.4f, "methodinfo", objTimelineActiveEffectMethodEmission, "parameters", new object[] { false}));
        
        // 落ちてくるスケール調整
        Component objLowerLimitTransform = GameObject.Find("LowerLimit").GetComponent("Transform");
        // Setting the start value at once means the object sits at y 36 during the 0.4 s delay
        // rather than wherever the last run left it; it then moves to y -40, ending at 4.2 s.
        PropertyInfo objLowerLimitProperty = objLowerLimitTransform.GetType().GetProperty("localPosition");
        objLowerLimitProperty.SetValue(objLowerLimitTransform, new Vector3(5f ,36f, 0f), null);
        AMTween.PropertyTo(objLowerLimitTransform, AMTween.Hash("delay", 0.4f, "time", 3.8f, "propertyinfo", objLowerLimitProperty, "from", new Vector3(5f ,36f, 0f), "to", new Vector3(5f ,-40f, 0f), "easetype", "easeInOutCubic"));

        //TimelineObjectをZoom
        Component objCameraZoomObject = GameObject.Find("APP_CameraZoom").GetComponent("TimelineObject");
        // Two chained tweens: z from -160 to -50 between 0.1 and 1.3 s, then a slow linear drift
        // to -49 until 4.2 s. The second starts exactly where the first ends in both time and
        // value, so there is no jump.
        PropertyInfo objCameraZoomObjectProperty = objCameraZoomObject.GetType().GetProperty("localPosition");
        objCameraZoomObjectProperty.SetValue(objCameraZoomObject, new Vector3(0f ,0f, -160f), null);
        AMTween.PropertyTo(objCameraZoomObject, AMTween.Hash("delay", 0.1f, "time", 1.2f, "propertyinfo", objCameraZoomObjectProperty, "from", new Vector3(0f ,0f, -160f), "to", new Vector3(0f ,0f, -50f), "easetype", "easeInOutExpo"));
        AMTween.PropertyTo(objCameraZoomObject, AMTween.Hash("delay", 1.3f, "time", 2.9f, "propertyinfo", objCameraZoomObjectProperty, "from", new Vector3(0f ,0f, -50f), "to", new Vector3(0f ,0f, -49f), "easetype", "linear"));

        //背景のスケール調整
        Component objBackGroundScaleTransform = GameObject.Find("Texture_BG").GetComponent("Transform");
        // Background x and y scale shrink from 15000 to 3000, a factor of five, over the same 0.1
        // to 1.3 s window and ease as the first camera tween.
        PropertyInfo objBackGroundScaleProperty = objBackGroundScaleTransform.GetType().GetProperty("localScale");
        objBackGroundScaleProperty.SetValue(objBackGroundScaleTransform, new Vector3(15000f ,15000f, 1f), null);
        AMTween.PropertyTo(objBackGroundScaleTransform, AMTween.Hash("delay", 0.1f, "time", 1.2f, "propertyinfo", objBackGroundScaleProperty, "from", new Vector3(15000f ,15000f, 1f), "to", new Vector3(3000f ,3000f, 1f), "easetype", "easeInOutExpo"));

        //点滅
        if(UpperRankGroup.activeSelf)
        {
            //点滅前現れない
            Component objUpperWidget = GameObject.Find("Upper").GetComponent("UIWidget");
            // Alpha is zeroed at once, then three linear tweens of 1/30 s each at 0.90, 0.933 and
            // 0.967 s turn it on, off and on again, ending fully visible at 1.0 s. This runs only
            // when Initialize showed the upper group.
            PropertyInfo objUpperProperty = objUpperWidget.GetType().GetProperty("alpha");
            objUpperProperty.SetValue(objUpperWidget, 0.0f, null);
            AMTween.PropertyTo(objUpperWidget, AMTween.Hash("delay", 0.90f, "time", 0.03333334f, "propertyinfo", objUpperProperty, "from", 0f, "to", 1f, "easetype", "linear"));
            AMTween.PropertyTo(objUpperWidget, AMTween.Hash("delay", 0.93333336f, "time", 0.03333334f, "propertyinfo", objUpperProperty, "from", 1f, "to", 0f, "easetype", "linear"));
            AMTween.PropertyTo(objUpperWidget, AMTween.Hash("delay", 0.96666664f, "time", 0.03333334f, "propertyinfo", objUpperProperty, "from", 0f, "to", 1f, "easetype", "linear"));        
        }
        
        //点滅前現れない
        Component objCenterWidget = GameObject.Find("Center").GetComponent("UIWidget");
        // Center blinks unconditionally on the same schedule as Upper and Lower, matching the
        // current slot that Initialize always fills.
        PropertyInfo objCenterProperty = objCenterWidget.GetType().GetProperty("alpha");
        objCenterProperty.SetValue(objCenterWidget, 0.0f, null);
        //点滅
        AMTween.PropertyTo(objCenterWidget, AMTween.Hash("delay", 0.90f, "time", 0.03333334f, "propertyinfo", objCenterProperty, "from", 0f, "to", 1f, "easetype", "linear"));
        AMTween.PropertyTo(objCenterWidget, AMTween.Hash("delay", 0.93333336f, "time", 0.03333334f, "propertyinfo", objCenterProperty, "from", 1f, "to", 0f, "easetype", "linear"));
        AMTween.PropertyTo(objCenterWidget, AMTween.Hash("delay", 0.96666664f, "time", 0.03333334f, "propertyinfo", objCenterProperty, "from", 0f, "to", 1f, "easetype", "linear"));        

        
        // Lower gets the same hide-then-blink sequence, only when Initialize activated
        // LowerRankGroup for at least one lower slot.
        if(LowerRankGroup.activeSelf)
        {
            //点滅前現れない
            Component objLowerWidget = GameObject.Find("Lower").GetComponent("UIWidget");
            PropertyInfo objLowerProperty = objLowerWidget.GetType().GetProperty("alpha");
            objLowerProperty.SetValue(objLowerWidget, 0.0f, null);
            AMTween.PropertyTo(objLowerWidget, AMTween.Hash("delay", 0.90f, "time", 0.03333334f, "propertyinfo", objLowerProperty, "from", 0f, "to", 1f, "easetype", "linear"));
            AMTween.PropertyTo(objLowerWidget, AMTween.Hash("delay", 0.93333336f, "time", 0.03333334f, "propertyinfo", objLowerProperty, "from", 1f, "to", 0f, "easetype", "linear"));
            AMTween.PropertyTo(objLowerWidget, AMTween.Hash("delay", 0.96666664f, "time", 0.03333334f, "propertyinfo", objLowerProperty, "from", 0f, "to", 1f, "easetype", "linear"));       
        }
        
        
        Component objFooterColor = GameObject.Find("Footer").GetComponent("UIWidget");
        PropertyInfo objFooterProperty = objFooterColor.GetType().GetProperty("alpha");
        // Footer fades from 0 to 1 between 0.1 and 0.3 s.
        objFooterProperty.SetValue(objFooterColor, 0.0f, null);
        AMTween.PropertyTo(objFooterColor, AMTween.Hash("delay", 0.10f, "time", 0.2f, "propertyinfo", objFooterProperty, "from", 0f, "to", 1f, "easetype", "easeOutCubic"));
        
        
        Component objTitle = GameObject.Find("Title").GetComponent("Transform");
        PropertyInfo objTitleProperty = objTitle.GetType().GetProperty("localScale");
        // Title starts at zero height and grows back to full height between 0.1 and 0.3 s;
        // easeOutBack overshoots past 1 before settling.
        objTitleProperty.SetValue(objTitle, new Vector3(1f ,0f, 1f), null);
        AMTween.PropertyTo(objTitle, AMTween.Hash("delay", 0.10f, "time", 0.2f, "propertyinfo", objTitleProperty, "from", new Vector3(1f ,0f, 1f), "to", new Vector3(1f ,1f, 1f), "easetype", "easeOutBack"));

        //バリア有効
        if (objectBtnBarrier)
        {
            // A 0.1 s value tween after a 2.0 s delay used purely as a timer: on completion it
            // calls btnBarrierOnComplete, which hides the barrier turned on in Initialize.
            AMTween.ValueTo(gameObject, AMTween.Hash("delay", 2.0f, "time", 0.1f, "from", 0.0f, "to", 1.0f,
                "onupdate", "btnBarrierOnUpdate",
                "oncomplete", "btnBarrierOnComplete",
                "oncompleteparams", 1.0f));
        }
    }
    
    /// <summary>
    /// Named as the onupdate target of the barrier timer in CodeView; it ignores the value.
    /// </summary>
    void btnBarrierOnUpdate(object o)
    {
    }
    
    /// <summary>
    /// Ignores its argument and turns the barrier off; CodeView schedules this only when
    /// objectBtnBarrier is assigned.
    /// </summary>
    void btnBarrierOnComplete(object o)
    {
        objectBtnBarrier.SetActive(false);
    }

    /// <summary>
    /// ContextMenu also lets the sequence be started from the component's menu in the Unity editor.
    /// </summary>
    [ContextMenu("StartAnimation")]
    public void StartAnimation()
    {
        // The loading dialog and CameraFadeBlackOut here are undone by WaitAvatar, 0.6 s into
        // CodeView.
        UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f);
        CameraFadeBlackOut(0f);
        
        // The rest runs as a coroutine so avatar loading can span several frames.
        RsUtil.StartCoroutineSafe(this, StartAnimationForYield());
    }

    IEnumerator StartAnimationForYield()
    {
        // The UIWidget on this object must exist; its alpha stays 0 through loading and setup so
        // half-built states are not seen.
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.alpha = 0.0f;
        
        RsUtil.StartCoroutineSafe(this, PreLoadInit(this));
        // Polls every frame until PreLoadInit clears m_isPreLoading after its last load.
        while (m_isPreLoading) 
        {
            LogHelper.Log("LoadPrefab / IsPreLoading .....");
            yield return null;
        }                                          
        
        // PreLoadComplete runs both before and after Initialize. The second call re-activates
        // every avatar whose ID is above 0 outside hidden slots, after Initialize has run.
        PreLoadComplete();
        Initialize();
        PreLoadComplete();
        // CodeView runs last because it reads the BlackOutList and the group active states that
        // Initialize has just set.
        CodeView();

        // Upper, Center, Lower and Footer alphas were zeroed by CodeView, so those parts still
        // appear through their own scheduled fades.
        widget.alpha = 1.0f;
    }

    /// <summary>
    /// Resets every avatar before passing the job ID to SelectJobCallBack, so the screen left
    /// behind holds only zero-scale avatars.
    /// </summary>
    public void ButtonSelectAnimation(int jobId)
    {
        ResetAvatar();
        if (SelectJobCallBack != null)
        {
            SelectJobCallBack(jobId);
        }
    }
    
    /// <summary>
    /// Same reset as ButtonSelectAnimation, then JobListCallBack if one is set.
    /// </summary>
    public void ButtonJobList()
    {
        ResetAvatar();
        if (JobListCallBack != null)
        {
            JobListCallBack();
        }
    }

    /// <summary>
    /// Looks up the default avatar for jobId, using 0 when none is found, writes the job ID, that
    /// avatar ID and JobChangeButton false into the static
    /// masterDataManager.statusWork.jobEditData, then boots the dialog from those stored values.
    /// Unlike the other button handlers it neither resets avatars nor raises a callback.
    /// </summary>
    public void ButtonJobSelect(int jobId)
    {
        int avatarId = 0;
        
        JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarDefaultData(jobId);

        if (jobAvatarData != null)
        {
            avatarId = jobAvatarData.JobAvatarId;
        }

        masterDataManager.statusWork.jobEditData.jobId = jobId;
        masterDataManager.statusWork.jobEditData.avatarId = avatarId;
        masterDataManager.statusWork.jobEditData.JobChangeButton = false;
        
        // The dialog is requested by type and name, and isStatas is set before Boot is called.
        var dialog = RsGUIManager.ReqDialog<UIDialogJobSelectForParts>("UIDialogJobSelectForParts");
        dialog.isStatas = true;
        dialog.Boot(masterDataManager.statusWork.jobEditData.jobId,
                    masterDataManager.statusWork.jobEditData.avatarId);
    }

    /// <summary>
    /// Holds m_isPreLoading true while loading every avatar ID above 0 in upper, lower, then
    /// current order, yielding on each LoadAvatarById result in turn. Arrays are chosen as in
    /// Initialize, so a side with count 0 is skipped.
    /// </summary>
    IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;
        
        // Only the array length matters here; the avatar objects themselves are not touched while
        // loading.
        GameObject[] TempUpperAvatars = new GameObject[data.UpperJobAvatarNum * 2];
        switch (data.UpperJobAvatarNum)
        {
            case 1:TempUpperAvatars = SpineUpperAvatars1;break;
            case 2:TempUpperAvatars = SpineUpperAvatars2;break;
            case 3:TempUpperAvatars = SpineUpperAvatars3;break;
        }

        for (int i = 0; i < TempUpperAvatars.Length; i++)
        {
            if(data.UpperAvatarIDs[i] > 0)
            {
                yield return LoadAvatarById(monoBehaviour, data.UpperAvatarIDs[i]);
            }
        }
        
        GameObject[] TempLowerAvatars = new GameObject[data.LowerJobAvatarNum * 2];
        switch (data.LowerJobAvatarNum)
        {
            case 1:TempLowerAvatars = SpineLowerAvatars1;break;
            case 2:TempLowerAvatars = SpineLowerAvatars2;break;
            case 3:TempLowerAvatars = SpineLowerAvatars3;break;
        }

        for (int i = 0; i < TempLowerAvatars.Length; i++)
        {
            if(data.LowerAvatarIDs[i] > 0)
            {
                yield return LoadAvatarById(monoBehaviour, data.LowerAvatarIDs[i]);
            }
        }
        
        // Current avatars are fixed at two, matching Initialize.
        GameObject[] TempCurrentAvatars = SpineCurrentAvatars1;
        for(int i=0; i<2; i++)
        {
            if(data.CurrentAvatarIDs[i] > 0)
            {
                yield return LoadAvatarById(monoBehaviour, data.CurrentAvatarIDs[i]);
            }
        }
        
        // Cleared only after the last yield, which releases the wait loop in
        // StartAnimationForYield.
        m_isPreLoading = false;
    }

    /// <summary>
    /// Turns on every avatar with an ID above 0 after loading, skipping hidden slots. It does not
    /// call SetAvatar.
    /// </summary>
    void PreLoadComplete()
    {
        // Index i / 2 maps an avatar back to its slot, so avatar 5 of a three-slot row belongs to
        // slot 2. Avatars of slots whose state is 0 are skipped, which keeps the Hyde rule from
        // Initialize intact on the second call.
        GameObject[] TempUpperAvatars = new GameObject[data.UpperJobAvatarNum * 2];
        switch (data.UpperJobAvatarNum)
        {
            case 1:TempUpperAvatars = SpineUpperAvatars1;break;
            case 2:TempUpperAvatars = SpineUpperAvatars2;break;
            case 3:TempUpperAvatars = SpineUpperAvatars3;break;
        }
        
        for(int i=0; i<TempUpperAvatars.Length; i++)
        {
            if(data.UpperAvatarIDs[i] > 0 && (int)data.UpperRankStates[i / 2] != 0)
            {
                TempUpperAvatars[i].SetActive(true);
            }

        }
            
        GameObject[] TempLowerAvatars = new GameObject[data.LowerJobAvatarNum * 2];
        switch (data.LowerJobAvatarNum)
        {
            case 1:TempLowerAvatars = SpineLowerAvatars1;break;
            case 2:TempLowerAvatars = SpineLowerAvatars2;break;
            case 3:TempLowerAvatars = SpineLowerAvatars3;break;
        }

        for (int i = 0; i < TempLowerAvatars.Length; i++)
        {
            if(data.LowerAvatarIDs[i] > 0 && (int)data.LowerRankStates[i / 2] != 0)
            {
                TempLowerAvatars[i].SetActive(true);
            }
        }
        
        GameObject[] TempCurrentAvatars = SpineCurrentAvatars1;
        for(int i=0; i<2; i++)
        {
            if(data.CurrentAvatarIDs[i] > 0 && (int)data.CurrentRankState != 0)
            {
                // For an object that is already active, switching it off and on again runs
                // OnDisable and then OnEnable on its components, which switching on alone would
                // not do.
                TempCurrentAvatars[i].SetActive(false);
                TempCurrentAvatars[i].SetActive(true);
            }
        }
    }
}
