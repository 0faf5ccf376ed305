/*
 * Feeds request parameters into an APIRequest and turns the server's reply back into typed
 * response objects, calling PreProc, PostProc and a generic SetResponse by reflection.
 * UpdateResultAsync drives a ReflectResult job whose parallel request and response lists share one
 * index: each job run parses one entry, then Set finishes it on the coroutine side.
 * APIAccessRequestData reads the static post-request registry when building its post list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using JsonFx.Json;
using UnityEngine;



public class APIAccessServer
{
	// このpostの活動IDリストをメインの活動IDに暗黙的に付け足す
	private static Dictionary<string, APIRequestBase[]> m_PostRequestDict = new Dictionary<string, APIRequestBase[]>();

	// リクエストに渡すパラメータをセットする
	public static void SetAccessRequest(APIRequest request, APIAccessRequestData requestData)
	{
		if (requestData.main.request != null)
		{
			MethodInfo methodInfo = requestData.main.request.GetType ().GetMethod ("PreProc");
			methodInfo.Invoke(requestData.main.request, new object[]{});

			// PreProc runs before SetRequest, so the values it fills in are sent; post requests
			// below do the same.
			requestData.main.request.SetRequest(request.RequestParam);
		}

		// Activity IDs are set for the main request first and then for each post request in list
		// order.
		request.SetActivityId(requestData.ActivityId);

		// Post系リクエスト
		if (requestData.postList != null)
		{
			foreach (var unit in requestData.postList)
			{
				if (unit.request != null)
				{
					MethodInfo methodInfo = unit.request.GetType ().GetMethod ("PreProc");
					methodInfo.Invoke(unit.request, new object[]{});
					unit.request.SetRequest(request.RequestParam);
					request.SetActivityId(unit.request.activityId);
				}
			}
		}
	}

	// APIrequestのキャッシュを参照して実行結果受取用にセットする関数
	public static IEnumerator UpdateResultAsync(APIAccessRequestData requestData, APIRequestResult result, int index)
	{
		Debug.Log ("@@@@@@@ OK5 index " + index);

		// dataを解析してレスポンスを設定し直す
		ReflectResult job = new ReflectResult (
			requestData,
			result,
			index);
		// Each pass hands the job to ThreadManager, waits a frame at a time until IsEnd, then
		// calls Set to run PostProc for that entry and advance; a main request plus two posts
		// takes three passes.
		while (!job.IsFinish)
		{
			RsSingleton<ThreadManager>.Instance.RequestWork (job, 0, false);
			while (!job.IsEnd)
			{
				yield return null;
			}
			job.Set ();
		}

		// Yields the response at index 0, which is the main request's because the constructor adds
		// it first.
		yield return job.Load ();
		yield break;
	}

	public static void UpdateResultForAPIAgent (APIResponseBase response)
	{
		// レスポンスからそれぞれのレスポンスを取得
		var type = response.GetType ();
		var agent = APIAgent.Instance;
		MethodInfo methodInfo = agent.GetType ().GetMethod ("SetResponse");
		// Closes SetResponse over the response's runtime type, so the agent receives its concrete
		// subclass rather than APIResponseBase.
		MethodInfo method = methodInfo.MakeGenericMethod (type);
		method.Invoke (agent, new object[]{ response });
	}

	public static APIRequestBase[] GetPostActivityArray(string activityId)
	{
		if (!m_PostRequestDict.ContainsKey (activityId))
		{
			return null;
		}

		return m_PostRequestDict[activityId];
	}

	private class ReflectResult : ThreadManager.Job
	{
		// リザルト
		APIRequestResult m_result;
		// レスポンスへのリクエストのマージ
		List<APIRequestBase> m_requests = new List<APIRequestBase>();
		List<APIResponseBase> m_responses = new List<APIResponseBase>();
		// 現在の番号
		int m_index = 0;
		// 計算するべき要素数
		int m_count;
		// 現在の実行文番号
		int workIndex;

		// 終了したか
		public bool IsFinish = false;

		public ReflectResult(APIAccessRequestData requestData, APIRequestResult result, int index)
		{
			// ジョブ名
			Name = "ReflectResult";
			// 終了判定
			IsFinish = false;
			// 開始位置
			m_index = 0;
			// レスポンス
			workIndex = index;
			m_result = result;

			// mainのパース
			SetResultForRequestId (requestData.Request);
			// postのパース
			if (requestData.postList != null)
			{
				foreach (var listData in requestData.postList)
				{
					if (listData.request != null)
					{
						SetResultForRequestId (listData.request);
					}
				}
			}

			// 外部から次要素に移行するカウンタ
			m_count = m_requests.Count;
		}

		public void Set ()
		{
			Debug.Log ("@@@@@@@ OK7 index " + workIndex);

			UpdateResultForRequestIdCommon(m_responses[m_index], m_requests[m_index]);
			// 次の要素へ
			m_index++;

			// 計算している全ての要素数がカウントに追いついたか
			if (m_count <= m_index)
			{
				IsFinish = true;
			}
		}

		// 最初のレスポンスを返す
		public APIResponseBase Load ()
		{
			return m_responses [0];
		}

		private void SetResultForRequestId(APIRequestBase request)
		{
			// Falls back to APIResponseBase when no responseType is set; the instance starts from
			// a null dictionary and is filled later by Work.
			var type = request.responseType != null ? request.responseType : typeof(APIResponseBase);
			APIResponseBase response = APIResponseBase.CreateInstance(type, (Dictionary<string, object>)null);
			m_requests.Add(request);
			m_responses.Add(response);
		}

		private void UpdateResultForRequestIdCommon(APIResponseBase response, APIRequestBase request)
		{
			response.request = request;
			MethodInfo methodInfo = response.GetType().GetMethod("PostProc");
			methodInfo.Invoke(response, new object[] {request.activityId});
		}

		// 実際の変換部分
		public override void Work ()
		{
			Debug.Log ("@@@@@@@ OK6 index " + workIndex);

			// Looked up by activity ID, so two requests sharing an ID are filled from the same
			// tree.
			Dictionary<string, object> responseTree = m_result.GetActivityResponse(m_requests[m_index].activityId);
			// 設定を変更
			m_responses[m_index].GetResponse(responseTree);
		}
	}
}
