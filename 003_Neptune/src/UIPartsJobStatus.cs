/*
 * Fills a job status panel's name, level and four stat percentage labels from a string dictionary
 * keyed by field name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsJobStatus : MonoBehaviour {
	
	[SerializeField]
	private UILabel jobName;           //ジョブ名
	[SerializeField]
	private UILabel jobLevel;		   //ジョブレベル
	[SerializeField]
	private UILabel jobStatusPer1;     //ジョブステータスパーセント 攻撃力
	[SerializeField]
	private UILabel jobStatusPer2;	   //ジョブステータスパーセント 防御力
	[SerializeField]
	private UILabel jobStatusPer3;	   //ジョブステータスパーセント 体力
	[SerializeField]
	private UILabel jobStatusPer4;	   //ジョブステータスパーセント 知力
	
	/// <summary>
	/// Every key must be present or the indexer throws KeyNotFoundException. Returns itself so the
	/// call can be chained.
	/// </summary>
	public UIPartsJobStatus CreateUIJobStatus(Dictionary<string,string> _v)
	{
		jobName.text = _v["jobName"];
		jobLevel.text = _v["jobLevel"];
		jobStatusPer1.text = _v["jobStatusPer1"];
		jobStatusPer2.text = _v["jobStatusPer2"];
		jobStatusPer3.text = _v["jobStatusPer3"];
		jobStatusPer4.text = _v["jobStatusPer4"];
		
		return this;
	}
}
