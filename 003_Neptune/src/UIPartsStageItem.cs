/*
 * Shows one stage's missions as a row of toggles, with missions sorted by missionId and each
 * toggle's indexValue set from the mission's status. The stage number label is set as well. Data
 * is applied only once uStageData is non-null and StageNum is positive, by whichever setter runs
 * last. IsQuestClear must therefore be set before that point to affect the light. Unused toggles
 * are hidden and the grid is relaid.
 */
using Chopin;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ管理パーツクラス
/// </summary>
public class UIPartsStageItem : MonoBehaviour
{
	[SerializeField] private UILabel labelStageNum;
	[SerializeField] private List<UIToggleGroup> toggleQuestList;
	[SerializeField] private UIGrid gridQuestList;

	[SerializeField] private GameObject objCircleLight;

	/// <summary>
	/// ステージクリアしたを表すかのフラグのゲッター
	/// </summary>
	public bool IsQuestClear { get { return isQuestClear; } set { isQuestClear = value; } }

	private bool isQuestClear = false;

	///ステージ情報
	private uQuestStageListData _uStageData;
	///ステージ番号
	private int _StageNum = 0;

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
			// Setting data while StageNum is still 0 only stores it; SetData then runs from the
			// StageNum setter.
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
		// クエスト情報のリストを若い順に並び替え
		List<uQuestMissionListData> missionList = new List<uQuestMissionListData>(uStageData.missionList)
										.Select(x => new { x = x })
										.OrderBy(x => x.x.missionId)
										.Select(x => x.x).ToList();

		if (labelStageNum != null)
			labelStageNum.text = StageNum.ToString();

		if (toggleQuestList != null)
		{
			// インデックス番号
			int i = 0;
			// クエスト情報の数だけループ
			foreach (uQuestMissionListData questData in missionList)
			{
				// Missions beyond the number of toggles are left out.
				if (toggleQuestList.Count <= i)
					break;

				toggleQuestList[i].gameObject.SetActive(true);
				// クエスト状態に合わせたtoggleにする。
				if (questData.missionStatus == uQuestMissionListData.eMissionStatus.Lock)
				{
					// Status maps to toggle index: Lock gives 0, Unlock or UnlockNew gives 1, any
					// other status gives 2.
					toggleQuestList[i].indexValue = 0;
				}
				else if (questData.missionStatus == uQuestMissionListData.eMissionStatus.Unlock ||
						 questData.missionStatus == uQuestMissionListData.eMissionStatus.UnlockNew)
				{
					toggleQuestList[i].indexValue = 1;
					// クリアして次のステージに進んだときの演出＋クエスト目標最後の大魚のライトを表示
					if (objCircleLight != null && isQuestClear && i > 0)
					{
						// The light moves left by 3 plus 48 per mission from this one to the end;
						// with 4 missions and i = 2 that is 3 + 48 * 2 = 99.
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
			// Showing or hiding toggles changes the grid's active children, so the grid is flagged
			// to lay them out again.
			gridQuestList.repositionNow = true;
		}

	}

}
