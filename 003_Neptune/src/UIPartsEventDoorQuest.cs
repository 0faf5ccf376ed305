/*
 * Event quest part that shows either a door point total or a temporary point tally in the same
 * spot, and keeps the tally in m_PointTmp.
 */
using UnityEngine;

public class UIPartsEventDoorQuest : UIPartsEventQuestBase
{
	//--
	//-- 変数
	//--

	// ポイント量一時保存
	public int m_PointTmp = 0;
	//--
	//-- UI
	//--
	[SerializeField]
	private GameObject doorTotalPointObj;			// 合計値
	[SerializeField]
	private GameObject doorTmpPointObj;				// 一時保存量
	[SerializeField]
	private UILabel Label_DoorPoint;				// 合計値ラベル
	[SerializeField]
	private UILabel Label_DoorPointTmp;				// 一時保存量ラベル

	[SerializeField]
	private AnimationTransformController anim;		// 上がってる時のアニメーション

	public void ShowObject(bool isDoor)
	{
		if(isDoor)
		{
			// 一時保存量表示
			Vector3 pos = this.doorTotalPointObj.transform.localPosition;
			this.doorTotalPointObj.gameObject.SetActive(false);
			this.doorTmpPointObj.gameObject.SetActive(true);
			this.doorTmpPointObj.transform.localPosition = pos;
		}
		else
		{
			// 合計表示
			this.doorTotalPointObj.gameObject.SetActive(true);
			this.doorTmpPointObj.gameObject.SetActive(false);

		}
	}
	// 一時保存量セット
	public void SetPointTmp(int point)
	{
		this.m_PointTmp = point;
		this.Label_DoorPointTmp.text = string.Format("{0:#,0}", this.m_PointTmp);
	}
	// 一時保存量アップ
	public void AddPointTmp(int point)
	{
		// The animation starts before the value changes; the label shows the new sum with
		// thousands separators.
		this.anim.AnimationSequence();
		this.m_PointTmp += point;
		this.Label_DoorPointTmp.text = string.Format("{0:#,0}", this.m_PointTmp);
	}
	// 合計値セット
	public void SetPoint(int point)
	{
		int tmp = point;
		// The shown total is capped at 10000, so 12345 is displayed as "10,000".
		if (tmp >= 10000) {
			tmp = 10000;
		}
		this.Label_DoorPoint.text = string.Format("{0:#,0}", tmp);
	}
}
