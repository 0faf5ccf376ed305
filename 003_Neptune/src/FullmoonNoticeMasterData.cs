/*
 * Unity asset holding the serialized list of FullmoonNoticeData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonNoticeMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonNoticeData> list = new List<FullmoonNoticeData>();
}
