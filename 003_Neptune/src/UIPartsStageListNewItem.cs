/*
 * Fills one stage list entry with a toggle per mission, sorted by missionId, each with indexValue
 * set from its status. Each unlocked mission also sets the quest number label and its name from
 * master data, plus the line width, the progress gauge and, after a clear, the light. Every
 * unlocked mission writes to the same labels, line and gauge, so the last one in missionId order
 * that has master data is what they show. SetData runs from whichever of uStageData and StageNum
 * is set last.
 */
using Chopin;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ管理パーツクラス
/// </summary>
public class UIPartsStageListNewItem : MonoBehaviour
{
	[SerializeField]
	private UILabel labelQuestNum;

	[SerializeField]
	private UILabel labelQuestName;

	[SerializeField]
	private List<UIToggleGroup> toggleQuestList;

	[SerializeField]
	private UIGrid gridQuestList;

	[SerializeField]
	private UISprite spriteQuestListLine;

	[SerializeField]
	private UIPartsGauge gaugeQuest;

	[SerializeField]
	private GameObject objCircleLight;


	/// <summary>
	/// ステージクリアしたを表すかのフラグのゲッター
	/// </summary>
	public bool IsQuestClear { get { return isQuestClear; } set { isQuestClear = value; } }

	private bool isQuestClear = false;

	///ステージ情報
	private uQuestStageListData _uStageData;
	///ステージ番号
	private int _StageNum = 0;
	///ステージボタン
	public UIButtonTween BtStageBG;

	/// <summary>
	/// ステージ情報のゲッター
	/// </summary>
	public uQuestStageListData uStageData
	{
		get
		{
			return _uStageData;
		}
		set
		{
			_uStageData = value;
			if (StageNum > 0)
				SetData();
		}
	}

	/// <summary>
	/// ステージ番号のゲッター
	/// </summary>
	public int StageNum
	{
		get
		{
			return _StageNum;
		}
		set
		{
			_StageNum = value;
			if (uStageData != null)
				SetData();
		}
	}

	/// <summary>
	/// データをセットする処理
	/// </summary>
	private void SetData()
	{
		// Without a toggle list the missions are never read; only the grid reposition below still
		// runs.
		if (toggleQuestList != null)
		{
			// クエスト情報のリストを若い順に並び替え
			List<uQuestMissionListData> missionList = new List<uQuestMissionListData>(uStageData.missionList)
															.Select(x => new { x = x })
															.OrderBy(x => x.x.missionId)
															.Select(x => x.x).ToList();
			// インデックス番号
			int i = 0;
			// クエスト情報の数だけループ
			foreach (uQuestMissionListData questData in missionList)
			{
				if (toggleQuestList.Count <= i)
					break;

				toggleQuestList[i].gameObject.SetActive(true);
				// クエスト状態に合わせたtoggleにする。
				if (questData.missionStatus == uQuestMissionListData.eMissionStatus.Lock)
				{
					toggleQuestList[i].indexValue = 0;
				}
				else if (questData.missionStatus == uQuestMissionListData.eMissionStatus.Unlock ||
						 questData.missionStatus == uQuestMissionListData.eMissionStatus.UnlockNew)
				{
					toggleQuestList[i].indexValue = 1;

					// When master data has no entry for this missionId, the labels, line, gauge
					// and light are left untouched for this mission.
					QuestMissionData data = masterDataManager.Instance.GetQuestMissionData(questData.missionId);
					if (data == null)
						continue;

					// データセット
					if (labelQuestNum != null)
						labelQuestNum.text = StageNum + "-" + (i + 1);

					if (labelQuestName != null)
						labelQuestName.text = data.Name;
					
					// 進捗ゲージ値とゲージ色設定する
					if (spriteQuestListLine)
					{
						// 演出ラインを非表示
						if (missionList.Count - 1 == i)
						{
							spriteQuestListLine.gameObject.SetActive(false);
						}
						else
						{
							// ゲージ長さを再設定
							spriteQuestListLine.width = 3 +
														(48 * (missionList.Count - i - 1));
						}
					}
					if (gaugeQuest != null)
					{
						// progress is read against a fixed maximum of 100.
						gaugeQuest.GaugeNum = questData.progress;
						gaugeQuest.GaugeMax = 100;
					}

					// クリアして次のステージに進んだときの演出＋クエスト目標最後の大魚のライトを表示
					if (objCircleLight != null && isQuestClear && i > 0)
					{
						// Uses count - i, one step more than the line width; with 4 missions and i
						// = 1 the shift is 3 + 48 * 3 = 147.
						float posX = objCircleLight.transform.localPosition.x - (3f +
														  (48f * (missionList.Count - i)));
						objCircleLight.transform.localPosition = new Vector3(posX, objCircleLight.transform.localPosition.y, objCircleLight.transform.localPosition.z);
						objCircleLight.SetActive(true);
					}
				}
				else
				{
					// プレイヤーが入らないようにする
					toggleQuestList[i].indexValue = 2;
				}

				//設定が終ったので次のindex に
				++i;
			}

			//それ以上の余りのインデックスは使わない
			for (int ii = i; ii < toggleQuestList.Count; ++ii)
			{
				toggleQuestList[ii].gameObject.SetActive(false);
			}
		}

		if (gridQuestList != null)
		{
			gridQuestList.repositionNow = true;
		}

	}

}
