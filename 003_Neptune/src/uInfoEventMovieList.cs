/*
 * Keeps the limited-time movie ad list in the master data, sorted by priority. It subscribes its
 * screen check to RsGUIManager.OnValidRequest. A requested screen name is matched to an eCheckId
 * alias, and any unwatched entry can then refuse that screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 期間限定動画広告
/// </summary>
public class uInfoEventMovieList : APIResponseBase
{
	public List<uInfoEventMovieData> movieList;		// 動画リスト

	/// <summary>
	/// レスポンス後処理
	/// </summary>
	/// <param name="activityId"></param>
	public override void PostProc(string activityId)
	{
		// 一度でもデータ受け取ってシーンを更新させたらイベントから削除する
        if (masterDataManager.Instance.UserInfoEventMovieList != null && masterDataManager.Instance.UserInfoEventMovieList.movieList.Count > 0)
		{
			// The previous list's handler is removed before the list is replaced, but only when
			// that list had entries.
			RsGUIManager.OnValidRequest -= masterDataManager.Instance.UserInfoEventMovieList.OnValidRequestEventMovieReqScreen;
		}

		//マスターの情報にためておく
		masterDataManager.Instance.UserInfoEventMovieList = this;

		RsGUIManager.OnValidRequest += masterDataManager.Instance.UserInfoEventMovieList.OnValidRequestEventMovieReqScreen;
	}

	/// <summary>
	/// インスタンス生成後の処理（優先度順に並べ替え）
	/// </summary>
	protected override void UpdateInstance()
	{
		// After the base step, the list is ordered by ascending priority. OrderBy is stable, so
		// equal priorities keep their received order.
		base.UpdateInstance();

		// 優先度順でソート
		movieList = movieList.Select(x => new cvh<uInfoEventMovieData>(x))
            .OrderBy(x => x.x.priority)		// 優先度でソート
            .Select(x => x.x)
            .ToList();

	}

	/// <summary>
	/// ポップアップ確認要求
	/// </summary>
	public bool OnValidRequestEventMovieReqScreen(string screenName)
	{
		uInfoEventMovieData.eCheckId reqid = uInfoEventMovieData.eCheckId.None;
		foreach(uInfoEventMovieData.eCheckId id in System.Enum.GetValues(typeof(uInfoEventMovieData.eCheckId)))
		{
			if(screenName == id.GetAlias())
			{
				reqid = id;
				break;
			}
		}
		// Screens with no matching alias are always allowed.
		if(reqid == uInfoEventMovieData.eCheckId.None)
		{
			return true;
		}

		foreach(uInfoEventMovieData data in movieList)
		{
			// Entries with status true are skipped. The first remaining entry that rejects the
			// screen makes the result false.
			if(data.status)
			{
				continue;
			}

			if(!data.OnValidRequestEventMovieReqScreen(reqid))
			{
				return false;
			}
		}
		return true;
	}
}
