/*
 * Shows the guild battle ranking. Init requests page 1, and the success handler adds one list item
 * per ranking entry and sets isApiEnd. After that, OnGUI draws a yellow line graph over
 * spriteGraphBg through the first three entries' ranks.
 */
using RoomData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using husk.Assets_02.Scripts.ui;

/// <summary>
/// ギルドバトルランキング確認ダイアログ
/// </summary>
public class UIDialogGuildRanking : UIDialog
{
    #region Member

    [SerializeField]
    private UIGrid grid = null;
	[SerializeField]
	private UISprite spriteGraphBg = null;

	private bool						m_isThisWeek		= false;
	/// <summary>
	/// Keeps OnGUI from drawing until the ranking items have been built.
	/// </summary>
	private bool						isApiEnd			= false;

    #endregion
    #region Unity


	/* 初期化 */
    protected override IEnumerator Init()
    {
		APIRequestGuildBattleRankingList request = new APIRequestGuildBattleRankingList();
		request.page = 1;
        
        yield return APIAgent.Instance.Access<uGuildbattleRankingList>(request,
                                                 (res) =>
        {
            //ベトルランキングのリストを更新したので、データを作り直す
			cbSuccessForBattleRanking();
        },
                                                 (e) =>

        {
        },
                                                 null
        );

		yield return null;
    }

	/* セレクト切り替え */
	private void OnChange_Switch()
	{
		RsUtil.StartCoroutineSafe(this, SwitchRankingList());
	}

    #endregion
    #region Combat

	/// <summary>
	/// Lays out the grid now and again at the end of the frame, so a second pass runs after the
	/// rest of that frame's updates.
	/// </summary>
	private IEnumerator SwitchRankingList()
	{
		grid.Reposition();
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}

	/* APIコールバック */
	private void cbSuccessForBattleRanking()
	{
		// Creates one item under the grid for each ranking entry, then lays out the grid once.
		for( int i = 0; i < masterDataManager.Instance.UserGuildbattleRankingList.rankingList.Count ; i++ )
		{
			UIPartsGuildbattleRankingListItem item = RsGUIManager.CreateUI<UIPartsGuildbattleRankingListItem>("UIPartsGuildbattleRankingListItem", grid.gameObject);
		}

		grid.Reposition();
		isApiEnd = true;
	}

	private void OnGUI()
	{
		if(!isApiEnd)
		{
			return;
		}

		float lineWidth = 16.0f;
		Color lineColor = Color.yellow;

		List<uGuildbattleRanking> rankingList = masterDataManager.Instance.UserGuildbattleRankingList.rankingList;

		// These serve as the top edge (half the height) and the left edge (minus half the width)
		// of the graph in the sprite's local space.
		float spriteGraphBgYoko = spriteGraphBg.height / 2.0f;
		float spriteGraphBgTate = - (spriteGraphBg.width / 2.0f);

		// The top rank is fixed at 1 and the bottom is the largest rank found, never below 1;
		// ranks 3, 7 and 5 give a bottom of 7.
		int rankingTop = 1;
		int rankingBottom = 1;
		for(int i = 0;i < rankingList.Count; i ++)
		{
			if(rankingBottom < rankingList[i].rank)
			{
				rankingBottom = rankingList[i].rank;
			}
		}

		LogHelper.Log("rankingTop = " + rankingTop + " : rankingBottom = " + rankingBottom + " : leftPx = " + spriteGraphBgTate + " : topPy = " + spriteGraphBgYoko);

		List<Vector2> convertScreenIos = new List<Vector2>();
		// At most three points are plotted, taken from the start of the list.
		int pointCount = rankingList.Count > 3 ? 3 : rankingList.Count;
		for(int i = 0; i < pointCount; i ++)
		{
			// A temporary object in the sprite's local space is used only to turn the point into
			// screen coordinates and is then destroyed; this repeats on every OnGUI call.
			GameObject obj = new GameObject();
			obj.transform.parent = spriteGraphBg.transform;
			obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

			// X spreads the points evenly across the width, and Y drops by height/(bottom-1) per
			// rank below the top; with a height of 400 and a bottom rank of 5, rank 2 sits 100 below
			// the top edge. Max(...,1) avoids dividing by zero with one point or one rank.
			obj.transform.localPosition = new Vector3(spriteGraphBgTate + ((spriteGraphBg.width / Mathf.Max(pointCount - 1, 1)) * i), spriteGraphBgYoko - (spriteGraphBg.height / Mathf.Max(rankingBottom - 1, 1) * (rankingList[i].rank - rankingTop)), 0.0f);
			convertScreenIos.Add(RsUtil.toVector2(RsGUIManager.WorldToScreen(obj)));		
			
			LogHelper.Log  ("i = " + i + " : objectX = " + obj.transform.localPosition.x + " : objectY = " + obj.transform.localPosition.y +
			                " : x = " + convertScreenIos[i].x + " : y = " + convertScreenIos[i].y + " : rank = " + rankingList[i].rank);			
			Destroy(obj);
		}	

		// Joins consecutive points with lines; with fewer than two points nothing is drawn.
		for(int i = 0; i < convertScreenIos.Count -1; i ++)
		{
			UIDrawLine.DrawLine(convertScreenIos[i],convertScreenIos[i+1],lineColor,lineWidth);
		}		
	}
	#endregion
}
