/*
 * Drives the world and story selection dialog. Init runs as a coroutine: it sends the gacha,
 * banner and story-top requests in one batch, builds the banner strip from the response, and fills
 * the story and world labels and balloons. It then raises the shared UIFaceHeader above this
 * panel. OnShown fades the dialog in and plays the tutorial talk that Init preloaded. The button
 * handlers lead to the world quest list, the world map, the story screen or a banner target, and
 * most of these paths return the header to the depth saved in HeaderDepthBeforeDialogOpen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogWorldSelect : UIDialog
{
public UIDialogWorldSelect()
{
}

/// <summary>
/// Stays 0 when no UIFaceHeader with the component is found, so restoring it later sets the header
/// depth to 0.
/// </summary>
private int HeaderDepthBeforeDialogOpen { get; set; } // header_quest を開く前の深度

protected override IEnumerator Init()
{
RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
UISupporter.SetEnableButtonTween(this.buttonWorld, true);
UIBannerSetting.Display = false;
// The auto play started here ends in StartInitAnim after the fade-in, so it covers the whole
// opening sequence.
RsSingleton<UISupporter>.Instance.StartAutoPlay();
// The story toggle shows as locked while the AFTER_SAKURA_FIRST_EVENT sub-tutorial is pending; the
// same check then hides the banner area and story balloon and shows the quest balloon instead.
this.toggleStoryLock.booleanValue = RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT);
if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
{
this.bannerContents.SetActive(false);
if (this.Toggle_StoryBalloon != null)
{
this.Toggle_StoryBalloon.gameObject.SetActive(false);
}
if (this.Go_QuestBalloon != null)
{
this.Go_QuestBalloon.SetActive(true);
}
}
else if (this.Go_QuestBalloon != null)
{
this.Go_QuestBalloon.SetActive(false);
}
// All three requests go out in one Access call, but only the gacha response is typed; the banner
// list is read afterwards from master data in cbSuccessForAPI.
List<APIRequestBase> requestList = new List<APIRequestBase>();
requestList.Add(new APIRequestGacha());
APIRequestSystemBannerList request = new APIRequestSystemBannerList();
request.displayPlaceBit = 8;
requestList.Add(request);
APIRequestStoryTop requestStory = new APIRequestStoryTop();
requestList.Add(requestStory);
// isInit is set only inside the success callback, so CreateBannerList runs only when the batch
// succeeded.
bool isInit = false;
yield return APIAgent.Instance.Access<APIResponseGacha>(requestList, delegate(APIResponseGacha res)
{
this.m_themeList = res.themeList;
isInit = true;
this.cbSuccessForAPI();
}, delegate(APIError e)
{
this.cbErrorForAPI(e);
}, false, false, false, false, -1, -1, 0f, false);
if (isInit)
{
yield return RsUtil.StartCoroutineSafe(this, this.CreateBannerList());
}
uStoryQuestUserTopProgressInfo storyQuest = masterDataManager.Instance.StoryQuestTop.userStoryQuest;
if (storyQuest != null)
{
StoryQuestMissionData storyMission = masterDataManager.Instance.MasterStoryQuestMissionList.Find((StoryQuestMissionData x) => x.StoryQuestMissionId == storyQuest.storyQuestMissionId);
StoryQuestStageData storyStage = masterDataManager.Instance.MasterStoryQuestStageList.Find((StoryQuestStageData x) => x.StoryQuestStageId == storyQuest.storyQuestStageId);
this.storyOpen = false;
// storyOpen means the story screen should boot straight into the current stage: save data reports
// all story read and the latest read id differs from this stage id. OnClick_StoryButton reads
// these three fields.
if (RsSingleton<SaveDataManager>.Instance.GetStoryAllRead() && RsSingleton<SaveDataManager>.Instance.GetLatestStoryId() != storyQuest.storyQuestStageId)
{
this.storyOpen = true;
this.openStoryAreaID = storyQuest.storyQuestAreaId;
this.openStoryStageID = storyQuest.storyQuestStageId;
}
string stageStr = string.Empty;
LogHelper.Log("drararen_log >>>>> Priority : " + storyStage.Priority);
LogHelper.Log("drararen_log >>>>> StoryQuestAreaId : " + storyStage.StoryQuestAreaId);
// iconIndex picks the story balloon icon; area 3 keeps -1, and ids not listed fall back to the
// area 1 prefix and icon 0. For example, area 4 prefixes its name to the stage name and selects
// icon 3.
int iconIndex = -1;
switch (storyStage.StoryQuestAreaId)
{
case 1:
stageStr += "サクラ ";
iconIndex = 0;
break;
case 2:
stageStr += "ガイ ";
iconIndex = 1;
break;
case 3:
stageStr += "ノア ";
break;
case 4:
stageStr += "ロドリ ";
iconIndex = 3;
break;
case 5:
stageStr += "ラピス ";
iconIndex = 2;
break;
default:
stageStr += "サクラ ";
iconIndex = 0;
break;
}
stageStr += storyStage.Name;
this.storyLabel.text = stageStr;
// The balloon is shown only when the story is unlocked, the stage has Priority 1 and the area has
// an icon.
if (!this.toggleStoryLock.booleanValue)
{
if (storyStage.Priority == 1)
{
if (iconIndex != -1)
{
if (this.Toggle_StoryBalloon != null)
{
this.Toggle_StoryBalloon.gameObject.SetActive(true);
this.Toggle_StoryBalloon.indexValue = iconIndex;
}
}
}
}
}
else
{
this.storyLabel.text = "次回公開までお待ち下さい";
}
UISupporter.QusetType = BattleManager.QUEST_TYPE.WORLD;
int selectWordId = UISupporter.GetLatestWorldId();
uWorldListData worldData = masterDataManager.Instance.UserWorldQuestList.worldList.Find((uWorldListData x) => x.worldId == selectWordId);
int evoItemAquiredNum = 0;
int evoItemAquiredNumMax = 0;
// Counts the areas whose clear reward is a JOB asset, and how many of those have achievementFlg
// set.
foreach (uAreaListData area in worldData.areaList)
{
ExtendRewardData rewardData = UISupporter.GetWorldAreaClearReward(area.worldAreaId);
if (rewardData == null)
{
continue;
}
if (rewardData.AssetCategoryId != masterDataManager.eAssetCategory.JOB)
{
continue;
}
evoItemAquiredNumMax++;
if (area.achievementFlg == true)
{
evoItemAquiredNum++;
}
}
this.worldLabel.text = worldData.name;
this.isNewAddWorld = UISupporter.IsNewAddWorld();
this.isNewAddArea = UISupporter.IsNewAddArea();
// The new badge shows for a new world or a new area; its toggle is true only for a new world, and
// either case hides the quest balloon.
this.toggleNewWorld.gameObject.SetActive(this.isNewAddWorld || this.isNewAddArea);
if ((this.isNewAddWorld || this.isNewAddArea))
{
this.toggleNewWorld.booleanValue = (this.isNewAddWorld) ? true : false;
if (this.Go_QuestBalloon != null)
{
this.Go_QuestBalloon.SetActive(false);
}
}
// The new-story flag is updated only when the story balloon stayed hidden.
if (this.Toggle_StoryBalloon != null)
{
if (!this.Toggle_StoryBalloon.gameObject.activeSelf)
{
bool newStory = UISupporter.IsNewAddStory();
this.newStoryFlag.SetActive(newStory);
}
}
SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click, 1f, false);
// Loads the tutorial talk data that checkSubTutorial plays after the fade-in.
if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
{
yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_tutorial_001", null));
}
this.bannerTable.Reposition();
this.canvas.CanvasIn();
// Pools the three list item prefabs by path ahead of later quest screens.
RsGUIManager.PoolPrefabUI<UIPartsWorldAreaListItem>("Quest/UIPartsWorldAreaListItem");
RsGUIManager.PoolPrefabUI<UIPartsWorldStageListItem>("Quest/UIPartsWorldStageListItem");
RsGUIManager.PoolPrefabUI<UIPartsWorldQuestListItem>("Quest/UIPartsWorldQuestListItem");
// Saves the header's current depth, then puts the header one above this panel so it draws in front
// of the dialog, e.g. panel depth 10 gives header depth 11; AdjustHeaderDepth with the saved value
// undoes this.
this.HeaderDepthBeforeDialogOpen = 0;
GameObject headerObj = GameObject.Find("UIFaceHeader");
if (headerObj != null)
{
UIFaceHeader header = headerObj.gameObject.GetComponent<UIFaceHeader>();
if (header != null)
{
this.HeaderDepthBeforeDialogOpen = header.depth;
}
}
UIPanel panel = this.gameObject.GetComponent<UIPanel>();
if (panel != null)
{
LogHelper.Log("drararen_log >>>>> panel.depth : " + panel.depth);
AdjustHeaderDepth(panel.depth + 1);
}
yield return null;
}

protected override void OnShown()
{
base.OnShown();
LogHelper.Log("OnShown");
// Starts the fade-in as a coroutine so that OnShown returns at once.
RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
}

/// <summary>
/// Fades in, starts the tutorial talk if pending, waits one frame, then ends the auto play begun in
/// Init.
/// </summary>
IEnumerator StartInitAnim()
{
yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
checkSubTutorial();
yield return null;
RsSingleton<UISupporter>.Instance.FinishAutoPlay();
yield break;
}

void checkSubTutorial()
{
// Runs only while the AFTER_QUEST_FIRST_GO_QUEST sub-tutorial is pending; it clears SelectWorldId
// and plays the talk from the data Init loaded.
if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
{
masterDataManager.questWork.SelectWorldId = 0;
RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_QUEST_LIST_001", delegate(int x)
{
}, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER, true, false, 0f, false);
}
}

/// <summary>
/// Called from the success callback right after m_themeList is stored; CreateBannerList relies on
/// m_bannerList being set here.
/// </summary>
void cbSuccessForAPI()
{
// バナー取得
this.m_bannerList = masterDataManager.Instance.SystemBannerList.bannerList;
}

void cbErrorForAPI(APIError error)
{
// エラー
this.InitFailed();
}

/// <summary>
/// Builds one banner object under bannerTable for each eligible entry and wires its buttons to
/// OnClick_BannerButton with the bannerId. It records a firstClick monitor for each placed banner
/// and plays the update sound once if any banner was placed.
/// </summary>
IEnumerator CreateBannerList()
{
List<int> updateBanner = new List<int>();
float storyBannerTime = 0;
LogHelper.Log("sort bannterlist");
// The comparison uses each entry's current position in the list.
this.m_bannerList.Sort((APIResponseSystemBannerListData a, APIResponseSystemBannerListData b) => Comparer<int>.Default.Compare(this.m_bannerList.IndexOf(a), this.m_bannerList.IndexOf(b)));
LogHelper.Log("aftger sort");
List<int> bannerIndices = new List<int>();
foreach (APIResponseSystemBannerListData data in this.m_bannerList)
{
// A val2 of zero is treated as version 200 in the saved-version test further down.
if (data.val2 == 0)
{
data.val2 = 200;
}
int index = this.m_bannerList.IndexOf(data);
if (!(bannerIndices.IndexOf(index) != -1))
{
bannerIndices.Add(index);
}
}
// Each step removes bannerIndices[i] when it is smaller than the next entry and steps back, so bannerIndices ends as a
// non-increasing run; from indices 0,1,2 only the last index survives, leaving one entry.
for (int i = 0; i < bannerIndices.Count - 1; i++)
{
LogHelper.Log(string.Concat(new object[]
{
"if (A[i]<A[i+1]) i++",
bannerIndices[i],
" ",
bannerIndices[i + 1]
}));
if (bannerIndices[i] < bannerIndices[i + 1])
{
bannerIndices.RemoveAt(i);
i--;
}
}
// Iterates over a copy because placed banners are appended to m_bannerList, and a List throws when
// it is changed during enumeration.
foreach (APIResponseSystemBannerListData bannerData in new List<APIResponseSystemBannerListData>(this.m_bannerList))
{
this.m_gachaThemeData = null;
// Banners with adjustType 1 are skipped once boostEndDateTime is at or before the current time.
if (bannerData.adjustType == 1)
{
if (bannerData.boostEndDateTime <= AccessTimeManager.Instance.GetNowTime())
{
continue;
}
}
// Any entry whose externalBrowserUrl differs from string.Empty is skipped, and that includes null.
if (bannerData.externalBrowserUrl != string.Empty)
{
continue;
}
// isNew starts true and becomes false when save data holds val1 with a version at or above val2.
// For example, a saved 200 against a val2 of 0 (raised to 200 above) is not new.
short bannerIndex = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList((int)bannerData.val1, false);
bool isNew = true;
if (bannerIndex != -1)
{
if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[bannerIndex] >= bannerData.val2)
{
isNew = false;
}
}
// assetPath prefers webViewPath, then bannerUrl; an entry with neither continues only if its
// bannerPlacement is 0.
string assetPath = string.Empty;
if (bannerData.webViewPath != string.Empty)
{
assetPath = bannerData.webViewPath;
}
else
{
if (bannerData.bannerUrl != string.Empty)
{
assetPath = bannerData.bannerUrl;
}
else
{
if (bannerData.bannerPlacement != 0)
{
continue;
}
}
}
// hasClick finds a firstClick monitor whose value equals this bannerId, as recorded by an earlier
// run of this method.
MonitorData hasClick = masterDataManager.Instance.LocalMonitorList.datas.Find((MonitorData x) => x.Name == "firstClick" && x.MonitorValue == bannerData.bannerId);
if (bannerData.bannerType == 7)
{
// For bannerType 7, the last theme whose id equals val1 sets m_gachaThemeData and recomputes isNew
// from that theme's saved version; its bannerId is also collected in m_gachaThemeIds.
foreach (APIResponseGachaTheme gachaTheme in this.m_themeList)
{
if ((int)bannerData.val1 != gachaTheme.gachaThemeId)
{
continue;
}
this.m_gachaThemeData = gachaTheme.GachaThemeData;
isNew = this.IsNewGachaBanner(gachaTheme.GachaThemeData);
this.m_gachaThemeIds.Add(bannerData.bannerId);
}
}
// ガチャバナーの場合はアップデートをつける
if (bannerData.bannerType == 7)
{
// Of this type, only banners still judged new are placed.
if (isNew)
{
GameObject bannerObj = NGUITools.AddChild(this.bannerTable.gameObject, this.bannerBase);
UIDragScrollView UIDSV = bannerObj.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UIDragScrollView>();
UIDSV.scrollView = bannerScroll;
MonoBehaviourScrollable bannerComp = bannerObj.transform.GetChild(0).GetChild(0).gameObject.GetComponent<MonoBehaviourScrollable>();
bannerComp.scrollView = bannerScroll;
bannerComp.prevScrollView = bannerScroll;
bannerObj.SetActive(true);
if (bannerIndices.Count == 0)
{
bannerObj.transform.localPosition = new Vector3(4000, 0);
}
else
{
// bannerIndices[0] only counts banners placed when bannerIndices is non-empty; with bannerIndices empty the banner is parked at
// x=4000, outside the table's normal layout.
bannerIndices[0] += 1;
}
// The toggle's indexValue carries the bannerId; when hasClick was found it is replaced by 2 before
// being queued in updateBanner.
UICompositeToggle bannerButton = bannerObj.GetComponent<UICompositeToggle>();
bannerButton.indexValue = bannerData.bannerId;
// ボタンに処理
GameObject bannerButtonObj = new GameObject("BannerEventDelegate");
bannerButtonObj.transform.SetParent(bannerButton.transform);
UIButtonMessage BannerButtonMessage = bannerButtonObj.AddComponent<UIButtonMessage>();
BannerButtonMessage.target = base.gameObject;
BannerButtonMessage.functionName = "OnClick_BannerButton";
BannerButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
// 引数はバインドで
EventDelegate eventDelegate = new EventDelegate(BannerButtonMessage, "OnClick_BannerButton", bannerButton.indexValue);

bannerButton.onValueChange.Add(eventDelegate);

if (hasClick != null)
{
bannerButton.indexValue = 2;
}
updateBanner.Add(bannerButton.indexValue);
if (this.m_gachaThemeData != null)
{
// Stores the theme's version in save data so the next open can compare against it.
this.CheckNewGachaBanner(this.m_gachaThemeData);
}
this.m_bannerList.Add(bannerData);
// ストーリーバナー
if (bannerData.bannerType == 3)
{
storyBannerTime = storyBannerTime + 1f;
}
}
}
else
{
if (this.m_gachaThemeData == null || this.IsNewGachaBanner(this.m_gachaThemeData) == true)
{
GameObject bannerObj = NGUITools.AddChild(this.bannerTable.gameObject, this.bannerBase);
UIDragScrollView UIDSV = bannerObj.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UIDragScrollView>();
UIDSV.scrollView = bannerScroll;
MonoBehaviourScrollable bannerComp = bannerObj.transform.GetChild(0).GetChild(0).gameObject.GetComponent<MonoBehaviourScrollable>();
bannerComp.scrollView = bannerScroll;
bannerComp.prevScrollView = bannerScroll;
bannerObj.SetActive(true);
if (bannerIndices.Count == 0)
{
bannerObj.transform.localPosition = new Vector3(4000, 0);
}
else
{
bannerIndices[0] += 1;
}
// In this branch the banner reuses the UIButtonMessage components already on the prefab: the first
// child of each of the first three children targets OnClick_BannerButton with the bannerId as its
// param.
UICompositeToggle bannerButton = bannerObj.GetComponent<UICompositeToggle>();
bannerButton.indexValue = bannerData.bannerId;
//ボタンの処理
GameObject onObj;
onObj = bannerObj.transform.GetChild(0).GetChild(0).gameObject;
onObj.transform.GetComponent<UIButtonMessage>().target = base.gameObject;
onObj.transform.GetComponent<UIButtonMessage>().functionName = "OnClick_BannerButton";
onObj.transform.GetComponent<UIButtonMessage>().param = bannerButton.indexValue;
bannerObj.transform.GetChild(1).GetChild(0).gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
bannerObj.transform.GetChild(1).GetChild(0).gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_BannerButton";
bannerObj.transform.GetChild(1).GetChild(0).gameObject.GetComponent<UIButtonMessage>().param = bannerButton.indexValue;
bannerObj.transform.GetChild(2).GetChild(0).gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
bannerObj.transform.GetChild(2).GetChild(0).gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_BannerButton";
bannerObj.transform.GetChild(2).GetChild(0).gameObject.GetComponent<UIButtonMessage>().param = bannerButton.indexValue;
if (hasClick != null)
{
bannerButton.indexValue = 2;
}
updateBanner.Add(bannerButton.indexValue);
if (this.m_gachaThemeData != null)
{
this.CheckNewGachaBanner(this.m_gachaThemeData);
}
this.m_bannerList.Add(bannerData);
if (bannerData.bannerType == 3)
{
storyBannerTime = storyBannerTime + 1f;
}
}
}
}
if (updateBanner.Count != 0)
{
SoundManager.SePlay("sse_ui_banner_update");
}
foreach (int bannerId in updateBanner)
{
// Each queued value is stored as a firstClick monitor, which hasClick matches on later runs.
MonitorData monitor = new MonitorData();
monitor.Name = "firstClick";
monitor.MonitorValue = bannerId;
masterDataManager.Instance.LocalMonitorList.datas.Add(monitor);
}
// Lays out the newly added children; Init repositions the table again before CanvasIn.
this.bannerTable.Reposition();
yield return null;
yield break;
}
public override void OnClick_BackButton()
{
// Restores the header depth, starts the close coroutine, and turns banner display back on after
// Init turned it off.
LogHelper.Log("========onclick back1 (world select)");
this.CloseDialog();
UIBannerSetting.Display = true;
}

void CloseDialog()
{
AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
RsUtil.StartCoroutineSafe(this, "co_CloseDialog", null);
}

IEnumerator co_CloseDialog()
{
// Plays CanvasOut and the fade-out, waits three more frames, then hands over to the base back
// handler.
this.canvas.CanvasOut();
yield return null;
yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
yield return null;
yield return null;
yield return null;
base.OnClick_BackButton();
yield break;
}

/// <summary>ワールドボタン押下</summary>
void OnClick_WorldButton()
{
// Returns early, leaving the buttons untouched, when CheckRareRaidEventOp(8) returns true;
// otherwise it disables the world tween and the back collider before the request.
UISupporter.QusetType = BattleManager.QUEST_TYPE.WORLD;
// イベントチェック
if(RsSingleton<UISupporter>.Instance.CheckRareRaidEventOp(8))
{
return;
}
UISupporter.SetEnableButtonTween(buttonWorld, false);
BackButtonCol.enabled = false;
LogHelper.Log(">@>@>@>@> OnClick_WorldButton");
if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
{
RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
}
UIDialogLoadingBarrier.ShowDialog(0, false);
UIFaceFooter.Instance.FinishInitialize();
// Fetches the world quest list and movie list together. On success, a new world with a positive
// latest cleared id opens UIDialogQuestWorldMap in opening mode; a new area first updates the
// saved area count; otherwise the world quest list screen boots its area list.
List<APIRequestBase> requestList = new List<APIRequestBase>();
requestList.Add(new APIRequestWorldQuestList());
requestList.Add(new APIRequestWorldQuestMovieList());
APIAgent.Instance.Access<uWorldQuestList>(requestList, delegate(uWorldQuestList res)
{
// openWorldId stays 0 unless isNewAddWorld is set, so only a new world with a cleared id above 0
// takes the world map path.
int openWorldId = 0;
if (this.isNewAddWorld)
{
openWorldId = UISupporter.GetLatestClearedWorldId();
}
if (openWorldId > 0)
{
this.BackButtonCol.enabled = true;
// This path and the new-area path clear the detect bit through AccessDeleteDetect before they open
// anything.
this.AccessDeleteDetect(delegate
{
// 開封演出を表示
UIDialogQuestWorldMap dialog = RsGUIManager.ReqDialog<UIDialogQuestWorldMap>("UIDialogQuestWorldMap", true, delegate(int x)
{
UISupporter.SetEnableButtonTween(buttonWorld, true);
}, null);
dialog.BootAsOpen(openWorldId);
this.AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
});
return;
}
masterDataManager.questWork.SelectWorldId = UISupporter.GetLatestWorldId();
if (this.isNewAddArea)
{
RsSingleton<SaveDataManager>.Instance.UpdateWorldAreaNumArray(masterDataManager.Instance.UserWorldQuestList, false);
this.AccessDeleteDetect(delegate
{
RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, delegate (UIScreenWorldQuestList _s)
{
_s.BootAreaList();
this.AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
});
});
}
else
{
RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, delegate (UIScreenWorldQuestList _s)
{
_s.BootAreaList();
this.AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
});
}
}, delegate(APIError e)
{
}, false, false, false, false, -1, -1, 0f, false);
}

void AccessDeleteDetect(Action action)
{
// Sends a WORLD detect delete for the COUNTSTOP bit, followed by a fresh detect get, in one hidden
// request; the action runs only from the success callback.
List<APIRequestBase> requestList = new List<APIRequestBase>();
APIRequestSystemDetectDelete apiRequestSystemDetectDelete = new APIRequestSystemDetectDelete();
apiRequestSystemDetectDelete.categoryId = APIDetect.CATEGORY.WORLD;
apiRequestSystemDetectDelete.deleteBits = new List<int>();
apiRequestSystemDetectDelete.deleteBits.Add(APIDetectBit.World.COUNTSTOP);
requestList.Add(apiRequestSystemDetectDelete);
requestList.Add(APIAgent.Instance.GetSystemDetectGet());
APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, delegate(APIResponseBase res)
{
action.Invoke();
}, delegate(APIError e)
{
});
}

///<summary>ストーリーボタン押下</summary>
void OnClick_StoryButton()
{
// Requests the story top screen, then closes this dialog at once through OnClick_BackButton; when
// Init set storyOpen, the screen callback boots into the saved area and stage.
this.BackButtonCol.enabled = false;
APIAgent.Instance.ShowConnectingIndicator(0f);
RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, delegate (UIScreenStoryTop screen)
{
if (this.storyOpen == true)
{
screen.BootOpen(this.openStoryAreaID, this.openStoryStageID);
this.AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
}
});
this.OnClick_BackButton();
}

void OnClick_LockStoryButton()
{
string message = masterDataManager.Instance.GetSimpleMessageForKey("STORY_MODE_LOCK").Message;
UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate (int x)
{
});
}

void OnClick_BannerButton(int _bannerId, UICompositeToggle _toggle)
{
this.BackButtonCol.enabled = false;
// The banner is looked up by id in master data; 8 matches the displayPlaceBit that Init used to
// request banners. The first callback resets a toggle index of 1 or 2 to 0 and re-enables back,
// and the second closes this dialog.
APIResponseSystemBannerListData tapBannerData = masterDataManager.Instance.SystemBannerList.bannerList.Find((APIResponseSystemBannerListData x) => x.bannerId == _bannerId);
RsSingleton<UISupporter>.Instance.OnClick_BannerButton(_bannerId, 8, delegate
{
if (_toggle.indexValue == 1 || _toggle.indexValue == 2)
{
_toggle.indexValue = 0;
}
this.BackButtonCol.enabled = true;
this.ReturnHeaderDepthWhenBannerClick(tapBannerData); // バナーのお知らせに遷移した場合はheaderのdepthを戻す
}, delegate
{
this.OnClick_BackButton();
this.BackButtonCol.enabled = true;
this.ReturnHeaderDepthWhenBannerClick(tapBannerData);　// 閉じた時もheaderのdepthを戻す
});
}

  private void ReturnHeaderDepthWhenBannerClick(APIResponseSystemBannerListData tapBannerData)　// バナークリック時にheaderを元に戻す
  {
    // Restores the header depth only for a banner that was found and has neither an external
    // browser URL nor a web view path.
    if (tapBannerData != null && RsUtil.IsNullOrEmpty(tapBannerData.externalBrowserUrl) && RsUtil.IsNullOrEmpty(tapBannerData.webViewPath))
    {
      AdjustHeaderDepth(this.HeaderDepthBeforeDialogOpen);
    }
  }

  private void AdjustHeaderDepth(int depth) // header_quest の深度を変更する
  {
    // Looks up UIFaceHeader by name on every call, so nothing changes when the object or its
    // component is missing.
    GameObject headerObj = GameObject.Find("UIFaceHeader");
    if (headerObj != null)
    {
      UIFaceHeader header = headerObj.gameObject.GetComponent<UIFaceHeader>();
      if (header != null)
      {
        header.SetDepth(depth);
      }
    }
  }

/// <summary>
/// A theme counts as new when save data has no entry for its id (index below 0) or its saved
/// version is lower; for example, a saved 3 against Version 4 is new, and a saved 4 is not.
/// </summary>
public bool IsNewGachaBanner(GachaThemeData _themeData)
{
bool isNew = false;
short index = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(_themeData.GachaThemeId, false);
if (index < 0)
{
isNew = true;
}
else
{
if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[index] < _themeData.Version)
{
isNew = true;
}
}
return isNew;
}
private void CheckNewGachaBanner(GachaThemeData _themeData)
{
// Records the theme's current version and saves at once, so later checks compare against it.
if (this.IsNewGachaBanner(_themeData))
{
int themeId = _themeData.GachaThemeId;
RsSingleton<SaveDataManager>.Instance.GachaBannerListAdd(themeId, _themeData.Version);
RsSingleton<SaveDataManager>.Instance.Save();
}
}

/// <summary>
/// Gacha themes from the Init response, matched against the val1 of bannerType 7 entries in
/// CreateBannerList.
/// </summary>
private List<APIResponseGachaTheme> m_themeList = new List<APIResponseGachaTheme>();

private List<APIResponseSystemBannerListData> m_bannerList;

private List<string> m_eventPath;

private bool m_isInit = false;

/// <summary>
/// bannerIds of bannerType 7 banners whose theme was found in m_themeList.
/// </summary>
private List<int> m_gachaThemeIds = new List<int>();

[SerializeField]
private GameObject bannerBase;

[SerializeField]
private UITable bannerTable;

[SerializeField]
private UIGrid bannerGrid;

[SerializeField]
private UIScrollView bannerScroll;

[SerializeField]
private GameObject mainContents;

[SerializeField]
private GameObject bannerContents;

[SerializeField]
private UICompositeToggle toggleNewWorld;

[SerializeField]
private GameObject newStoryFlag;

[SerializeField]
private UILabel Labe_AddWorldQuest;

[SerializeField]
private UICanvasWidgetBase canvas;

[SerializeField]
private UILabel worldLabel;

[SerializeField]
private UILabel storyLabel;

[SerializeField]
private UICompositeToggle toggleStoryLock;

[SerializeField]
private BoxCollider BackButtonCol;

[SerializeField]
private UIButtonTween buttonWorld;

[SerializeField]
private UICompositeToggle Toggle_StoryBalloon;

[SerializeField]
private GameObject Go_QuestBalloon;

/// <summary>
/// Set in Init when the story screen should open at openStoryAreaID and openStoryStageID; read by
/// OnClick_StoryButton.
/// </summary>
private bool storyOpen;

private int openStoryAreaID;

private int openStoryStageID;

/// <summary>
/// Captured in Init; isNewAddWorld selects the world map path in OnClick_WorldButton, and
/// isNewAddArea selects the saved area update.
/// </summary>
private bool isNewAddWorld = false;

private bool isNewAddArea = false;

private bool m_isWaitNext = false;

private APIResponseGachaTheme m_gachaTheme;

/// <summary>
/// Per-banner value, reset at the start of each iteration in CreateBannerList.
/// </summary>
private GachaThemeData m_gachaThemeData;
}
