/*
 * Controls the header above the world quest list, which holds two widget groups: the area list
 * (areaObjList) and the stage list (stageObjList). The two groups switch by alpha, either at once
 * through the NoTime methods or as a crossfade in the ToArea and ToStage coroutines. Before fading
 * the stage group in, ToStage fills its header background, mission button, raid boss counters and
 * material icon for the chosen area, using images that rootObj looks up by area ID. The Set
 * methods can also be called on their own to refresh one of those parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ワールド画面キャンバス(UIScreenWorldQuestList上部管理)
/// </summary>
public class UICanvasWorldQuestListTop : UICanvasBase
{
	#region SerializeField
	[SerializeField]
	UIScreenWorldQuestList rootObj;

	[SerializeField]
	List<UIWidget> areaObjList;
	[SerializeField]
	List<UIWidget> stageObjList;

	[SerializeField]
	UITexture areaHeaderBg;
	[SerializeField]
	UITexture stageHeaderBg;

	[SerializeField]
	UITexture areaMissionBtn;

	[SerializeField]
	UITexture materialIcon;

	[SerializeField]
	UILabel subdueLabel;
	[SerializeField]
	UILabel maxNumLabel;
	#endregion

	#region MemberVariable
	/// <summary>
	/// Used both as the length of each fade and as the wait after starting the fades, so a caller
	/// that yields on ToArea or ToStage resumes once the crossfade has finished.
	/// </summary>
	float FADE_TIME = 0.3f;
	float MOVE_POS = 50.0f;
	#endregion

	#region Function
	/// <summary>
	/// 即表示(地方一覧)
	/// </summary>
	public void DispAreaListNoTime()
	{
		SetAlpha(stageObjList, 0.0f);
		SetAlpha(areaObjList, 1.0f);
	}

	/// <summary>
	/// 即表示(エリア一覧)
	/// </summary>
	public void DispStageListNoTime()
	{
		SetAlpha(stageObjList, 1.0f);
		SetAlpha(areaObjList, 0.0f);
	}

	/// <summary>
	/// 地方一覧の表示
	/// </summary>
	/// <param name="delay"></param>
	/// <returns></returns>
	public IEnumerator ToArea(float delay)
	{
		LogHelper.Log("<color=#40E0D0> @@@@@ ToArea</color>");

		yield return new WaitForSeconds(delay);

		// The two fades run side by side as separate coroutines and are not awaited here. The
		// WaitForSeconds(FADE_TIME) below is what keeps this coroutine open until they finish.
		RsUtil.StartCoroutineSafe(this, Fade(areaObjList, 0.0f, 1.0f, FADE_TIME, 0.0f, iTween.EaseType.spring, 0.0f));
		RsUtil.StartCoroutineSafe(this, Fade(stageObjList, 1.0f, 0.0f, FADE_TIME, 0.0f, iTween.EaseType.spring, 0.0f));

		yield return new WaitForSeconds(FADE_TIME);
	}

	/// <summary>
	/// ステージ一覧の表示
	/// </summary>
	/// <param name="areaId"></param>
	/// <returns></returns>
	public IEnumerator ToStage(int areaId, float delay)
	{
		LogHelper.Log("<color=#40E0D0> @@@@@ ToStage</color>");

		yield return new WaitForSeconds(delay);

		// Header texture, mission button and material icon are all set before the fade starts, so
		// the stage group already shows the new area's content as it becomes visible.
		stageHeaderBg.mainTexture = rootObj.GetAreaDetailImage(areaId);

		SetAreaMissionBtn(areaId);

		materialIcon.mainTexture = rootObj.GetAreaAbilityImage(areaId);

		RsUtil.StartCoroutineSafe(this, Fade(areaObjList, 1.0f, 0.0f, FADE_TIME, 0.0f, iTween.EaseType.spring, 0.0f));
		RsUtil.StartCoroutineSafe(this, Fade(stageObjList, 0.0f, 1.0f, FADE_TIME, 0.0f, iTween.EaseType.spring, 0.0f));

		yield return new WaitForSeconds(FADE_TIME);
	}

	/// <summary>
	/// ステージ一覧エリアヘッダーBGの設定
	/// </summary>
	/// <param name="areaId"></param>
	public void SetAreaDetailBG(int areaId)
	{
		// Area ID 0 is treated as area 1, so a caller with no area chosen still gets a valid
		// image.
		if (areaId == 0)
		{
			areaId = 1;
		}
		stageHeaderBg.mainTexture = rootObj.GetAreaDetailImage(areaId);
	}

	/// <summary>
	/// エリアミッションボタンの設定
	/// </summary>
	/// <param name="areaId"></param>
	public void SetAreaMissionBtn(int areaId)
	{
		if (areaId == 0)
		{
			areaId = 1;
		}

		areaMissionBtn.mainTexture = rootObj.GetAreaMissionImage(areaId);

		uAreaListData area = UISupporter.GetAreaListDataForAreaId(areaId);
		// Progress is matched by the raid boss ID of this area. If no entry is found, both labels
		// keep whatever text they had before. Example: winCount 3 with RaidbossMaxLevel 10 shows
		// "3" and "/10".
		uRaidbossProgressData roPro = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData.Find(x => x.raidbossId == area.RaidbossId);
		if (roPro != null)
		{
			subdueLabel.text = roPro.winCount.ToString();
			RaidbossData roData = masterDataManager.Instance.GetRaidbossData(area.RaidbossId);
			maxNumLabel.text = "/" + roData.RaidbossMaxLevel;

		}

	}

	/// <summary>
	/// エリア特殊効果素材アイコン
	/// </summary>
	/// <param name="areaId"></param>
	public void SetAreaAbility(int areaId)
	{
		if (areaId == 0)
		{
			areaId = 1;
		}

		materialIcon.mainTexture = rootObj.GetAreaAbilityImage(areaId);
	}

	#endregion
}
