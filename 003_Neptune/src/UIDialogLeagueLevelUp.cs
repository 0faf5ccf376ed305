/*
 * A dialog whose Init coroutine calls SetListData and then finishes in the same frame. The
 * serialized summary, grid and title references and the LeagueRisingData list are only held here.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// ダイアログ：大闘技場：ランクアップ
/// </summary>
public class UIDialogLeagueLevelUp : UIDialog 
{
	[SerializeField]
	private UIViewMyJobSummary m_MyJobSummary;
	[SerializeField]
	protected UIGrid m_risingGrid;
    //タイトル
    [SerializeField]
    protected GameObject m_titleObj;

	private List<GameObject> m_LeagueRisingData;
	public List<GameObject> LeagueRisingData
	{
		get{return m_LeagueRisingData;}
		set{ m_LeagueRisingData = value;}
	}


    public void SetListData()
    {

    }

	protected override IEnumerator Init ()
	{
        SetListData();
		yield break;
	}
	
}
