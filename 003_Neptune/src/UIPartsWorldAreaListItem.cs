/*
 * Drives one area entry in the world map list. SetData reads the assigned uAreaData, picks the
 * banner face through UpdateStatus, and counts fully completed stages for the quest counter. It
 * also starts four asynchronous banner and reward texture loads and shows the sub-battle kill
 * count from raid boss progress. uAreaData must be assigned before SetData or GetAreaId run.
 * PlayAreaClear and PlayUnlock are coroutines that animate the change to cleared, or to unlocked
 * and new, by setting bannerToggle directly. Clicks pass the area id either to RootObj or to
 * callbackDetail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsWorldAreaListItem : MonoBehaviour {

	//---------------------------------------------------------------------------------------

	[HideInInspector]
	public UIPartsWorldArea RootObj;

	[SerializeField]
	private UICompositeToggle toggleIsNoSubdueComplete;
	[SerializeField]
	private UILabel labelKillNum;

	[SerializeField]
	private UITexture bannerTexture;
	[SerializeField]
	private UITexture lockBannerTexture;
	[SerializeField]
	private UITexture clearBannerTexture;
	[SerializeField]
	private UITexture clearedBannerTexture;
	[SerializeField]
	private UITexture bannerRewardTexture;
	[SerializeField]
	private UITexture lockBannerRewardTexture;
	[SerializeField]
	private UITexture clearBannerRewardTexture;
	[SerializeField]
	private UITexture clearedBannerRewardTexture;
	
	[SerializeField]
	private UICompositeToggle questToggle;

	[SerializeField]
	private UICompositeToggle bannerToggle;

	[SerializeField]
	private List<GameObject> questNumberList;
	[SerializeField]
	private List<UILabel> labelAreaNameList;

	[SerializeField]
	private ParticleActivation particleNew;

	[SerializeField]
	private UISprite spriteNew;

	[SerializeField]
	private AnimationTransformController controllerNew;

	[SerializeField]
	private AnimationTransformController clearController;

	[SerializeField]
	public AnimationTransform listSound;

	[SerializeField]
	private UISprite spriteClear;

	[SerializeField]
	private AnimationTransformController controllerAreaClear;

	[SerializeField]
	private AnimationTransformController controllerUnlock;

	[SerializeField]
	private AnimationTransformController clearAnimController;

	private uAreaListData _uAreaData;

	public uAreaListData uAreaData {
		get {
			return _uAreaData;
		}
		set {
			_uAreaData = value;
		}
	}

	/// <summary>
	/// These values are used as bannerToggle indexes, so their numbers must match the order of that
	/// toggle's faces.
	/// </summary>
	private enum STATUS {
		NotClear = 0,
		Lock = 1,
		Clear = 2,
		Cleared = 3,
	}

	public int GetAreaId () {
		return _uAreaData.worldAreaId;
	}

	public bool isSound = false;

	//---------------------------------------------------------------------------------------

	public void UpdateStatus (bool _isClear, bool _isLock) {
		// 新着
		particleNew.gameObject.SetActive(false);
		// 新着
		spriteNew.gameObject.SetActive(false);

		// Clear takes priority over lock, so an area with both flags set shows the Cleared face;
		// spriteClear is shown only for that face.
		if (_isClear) {
			// クリア表示
			bannerToggle.indexValue = (int)STATUS.Cleared;
		} else if (_isLock) {
			// ロック表示
			bannerToggle.indexValue = (int)STATUS.Lock;
		} else {
			// 通常表示
			bannerToggle.indexValue = (int)STATUS.NotClear;
		}

		spriteClear.gameObject.SetActive(bannerToggle.indexValue == (int)STATUS.Cleared);
	}

	public void SetNew () {
		spriteNew.gameObject.SetActive(true);
	}

	public void SetData () {

		// ロック
		bool _isClear = uAreaData.achievementFlg;
		bool _isLock = uAreaData.lockingFlg;

		UpdateStatus(_isClear, _isLock);

		LogHelper.Log(">@>@>@>@> masterDataManager.questWork.SelectAreaId : " + masterDataManager.questWork.SelectAreaId);
		// The clear animation runs only when this area is cleared and is also the area recorded as
		// selected in questWork.
		if (_isClear&& uAreaData.worldAreaId == masterDataManager.questWork.SelectAreaId) {
			clearController.AnimationSequence();
		}
		
		//キリ番のアイコン
		for (int i = 0; i < questNumberList.Count; i++) {
			questNumberList[i].SetActive(i < uAreaData.displayData3);
		}

		// クエスト情報（クリア表示用）
		m_questStageNum = new List<int>();

		m_isStageClear = new List<bool>();

		// Per-stage counters: m_questStageNum counts the quests in each stage and stageIsComplete
		// counts the achieved ones, both indexed by displayData9 minus one.
		List<int> stageIsComplete = new List<int>(uAreaData.displayData3);
		// ステージ数分で初期化
		for (int i = 0; i < uAreaData.displayData3; i++) {
			m_questStageNum.Add(0);
			m_isStageClear.Add(false);
			stageIsComplete.Add(0);
		}
		foreach (uQuestListData _questData in uAreaData.questList) {
			// displayData9 is a 1-based stage number, so 3 maps to index 2. A value of 0, or one
			// above displayData3, is logged and skipped so it cannot index past the lists.
			int _questStageNumer = _questData.displayData9 - 1;

			if (_questStageNumer < 0 || m_questStageNum.Count <= _questStageNumer) {
				var questId = _questData.worldQuestId;
				var questStageNum = _questData.displayData9;
				var stageNum = m_questStageNum.Count;
				Debug.LogWarning("illigal!!! questId = " + questId + ", displayData9 = " + questStageNum + ", stageNum = " + stageNum, false);
				continue;
			}
			// 数加算
			++m_questStageNum[_questStageNumer];

			// クリア状態
			if (_questData.achievementFlg) {
				++stageIsComplete[_questStageNumer];
			}
		}

		// A stage counts as complete when all of its quests are achieved, and a stage with no
		// quests also counts because 0 equals 0. Example: displayData3 = 3, with stages holding 2
		// of 2, 1 of 3 and 0 of 0 achieved, gives achievementCount 2.
		int achievementCount = 0;
		for (int i = 0; i < uAreaData.displayData3; i++) {
			if (m_questStageNum[i] == stageIsComplete[i]) {
				questNumberList[achievementCount].SetActive(true);
				++achievementCount;
			}
		}

		//クエスト
		questToggle.countValue = _uAreaData.achievementFlg ? uAreaData.displayData3 : achievementCount;

		if(labelAreaNameList!=null){
			foreach (UILabel label in labelAreaNameList) {
				label.text = uAreaData.name;
			}

		}

		// The loads finish asynchronously. In each pair, the true flag fills the clear and cleared
		// faces and the false flag fills the normal and lock faces.
		var assetManager = RsSingleton<RsAssetManager>.Instance;

		// area banner clear
		assetManager.LoadAreaBannerAsync(uAreaData.worldAreaId, true, (x) => {
			clearBannerTexture.material = x;
			clearedBannerTexture.material = x;
		});

		// area banner lock
		assetManager.LoadAreaBannerAsync(uAreaData.worldAreaId, false, (x) => {
			bannerTexture.material = x;
			lockBannerTexture.material = x;
		});

		// reward banner clear
		assetManager.LoadAreaRewardAsync(uAreaData.worldAreaId, true, (x) => {
			clearBannerRewardTexture.material = x;
			clearedBannerRewardTexture.material = x;
		});

		// reward banner lock
		assetManager.LoadAreaRewardAsync(uAreaData.worldAreaId, false, (x) => {
			bannerRewardTexture.material = x;
			lockBannerRewardTexture.material = x;
		});

        // サブバトル撃破数
        var progress = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData.Find(x => x.raidbossId == uAreaData.RaidbossId);
        if(progress != null) {
			var data = masterDataManager.Instance.GetRaidbossData(uAreaData.RaidbossId);
            if(labelKillNum) labelKillNum.text = progress.winCount + "/" + data.RaidbossMaxLevel;
            if (toggleIsNoSubdueComplete)
            {
                // A max level of 0 hides the indicator. Otherwise the indicator's value stays true
                // while winCount is below the max: 3 wins of 5 gives true, and 5 of 5 gives false.
                if(data.RaidbossMaxLevel == 0)
                    toggleIsNoSubdueComplete.gameObject.SetActive(false);
				else
                {
                    toggleIsNoSubdueComplete.gameObject.SetActive(true);
					toggleIsNoSubdueComplete.booleanValue = progress.winCount < data.RaidbossMaxLevel;
                }
            }
        } else if (toggleIsNoSubdueComplete) {
            toggleIsNoSubdueComplete.gameObject.SetActive(false);
        }
	}

	//---------------------------------------------------------------------------------------

	//quest state for clear effect
	private List<int> m_questStageNum;
	private List<bool> m_isStageClear;

	public System.Action<int> callbackDetail;

	public UIButtonTween BtAreaBanner;

	private void OnClick_Area () {
		// RootObj must be set before a click reaches this handler.
		RootObj.OnClick_Area(uAreaData.worldAreaId);
	}

	private void OnClick_Detail () {
		// The detail callback is optional, and nothing happens when none is registered.
		if (callbackDetail != null) {
			callbackDetail(uAreaData.worldAreaId);
		}
	}

	//---------------------------------------------------------------------------------------

	public IEnumerator PlayAreaClear () {
		// Sets the counter to StageNum and starts the clear animation. A quarter second later it
		// switches to the Cleared face, and after another quarter second it shows the clear mark
		// and the area clear effect for CallBackTime seconds.
		questToggle.countValue = uAreaData.StageNum;

		// クリアアニメ
		clearAnimController.AnimationSequence();
		yield return new WaitForSeconds(0.25f);

		// 全体面に
		bannerToggle.indexValue = (int)STATUS.Cleared;

		yield return new WaitForSeconds(0.25f);



		spriteClear.gameObject.SetActive(true);
		controllerAreaClear.gameObject.SetActive(true);
		yield return new WaitForSeconds(controllerAreaClear.CallBackTime);
		controllerAreaClear.gameObject.SetActive(false);
	}

	public IEnumerator PlayUnlock () {
		// Plays the unlock effect for its CallBackTime, then shows the new mark and new particles
		// and returns the banner to the normal face. UpdateStatus hides the new mark and particles
		// again on the next refresh.
		controllerUnlock.gameObject.SetActive(true);
		yield return new WaitForSeconds(controllerUnlock.CallBackTime);

		// 新着
		SetNew();

		// 新着エフェクト再生
		particleNew.enableEmissionOnStart = true;
		particleNew.gameObject.SetActive(true);
		controllerNew.gameObject.SetActive(true);

		// 通常表示
		bannerToggle.indexValue = (int)STATUS.NotClear;
		yield break;
	}
}
