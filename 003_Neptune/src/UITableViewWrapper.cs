/*
 * Feeds a table view from a UITableViewListener by supplying cell counts, cells and row heights,
 * and returns removed cells to the listener. When background access is enabled, a cell request
 * near either edge of the loaded rows asks the accessBg delegate for another page. FinishAccessBg
 * must then be called before a further page can be asked for. RebuildListData merges each page
 * into the caller's list. Rebuild resets the offsets and hides the widget until the rows settle. A
 * queue of pooled objects is destroyed along with this component.
 */
using System.Collections.Generic;

using System.Collections;

using UnityEngine;

/// <summary>
/// Generate GameObject repeatedly. (like a ListView)
/// </summary>
public class UITableViewWrapper : UITableViewController
{
	/// <summary>
	/// Switched off at the start of Rebuild, and back on in RebuildFixed and after
	/// BuildAndReposition finishes; cellRemove switches a shown one off and on.
	/// </summary>
	[SerializeField()]
	private UIWidget ReactionWidget;

	public UITableViewListener Listener;

	public int TopNumberOfCell;

	/// <summary>
	/// Raised on each height request and lowered on each cell request, never below zero;
	/// BuildAndReposition waits until it is back to zero before resetting the scroll position.
	/// </summary>
	private int _kkk;
	
	/// <summary>
	/// バックグラウンドアクセス用デリゲート
	/// </summary>
	/// <param name="offset"></param>
	/// <param name="limit"></param>
	public delegate void AccessBackGround(int offset, int limit);

	/// <summary>
	/// 現在のリスト上に存在しているカウントを返すメソッド
	/// </summary>
	/// <returns></returns>
	public delegate int GetNowListCount();

	private AccessBackGround accessBg;

	private GetNowListCount getNowListCount;

	/// <summary>
	/// Cap on the rows RebuildListData keeps; any excess is trimmed from the end opposite the new
	/// page.
	/// </summary>
	private static readonly int MAX_LIST_DATA_NUM = 100000;
	/// <summary>
	/// バックグラウンドの表示中の今のトップのINDEX
	/// </summary>
	public int nowOffsetBg;

	/// <summary>
	/// Offset before the last StartAccessBg; compared with nowOffsetBg, it tells RebuildListData
	/// whether the page goes after or before the rows already held.
	/// </summary>
	private int prevOffsetBg;
	/// <summary>
	/// バックグラウンドアクセスの際の1回の取得数
	/// </summary>
	private int addListNumOne;
	/// <summary>
	/// もういっこバックグラウンドアクセスをするタイミングを調整するための数値
	/// </summary>
	private int offsetAddListAccess;
	/// <summary>
	/// 取得可能な最大の件数
	/// </summary>
	private int listMaxNum;

	/// <summary>
	/// 初回取得時リストの最大数保存用
	/// </summary>
	private int _listMaxNum = 0;

	/// <summary>
	/// デバッグ用の表示文字列
	/// </summary>
	private string strForDebug;

	private int currentOffset;

	private bool isEnableBackGroundAccess;

	/// <summary>
	/// Row count when the last page was requested; FinishAccessBg compares it with the new count to
	/// detect a short page.
	/// </summary>
	private int _nowCount;

	private void DebugLog(string str) {
	}

	protected override void Start() {
		base.Start();
	}

	protected override int numberOfCell() {
		if (Listener != null) {
			return Listener.NumberOfCell();
		} else {
			return 0;
		}
	}

	protected override int topNumberOfCell() {
		return TopNumberOfCell;
	}

	protected override int heightForRowAtIndexPath(int index) {
		// Only a UITableViewListener2 supplies heights; otherwise every row gets 0.
		if (Listener != null && Listener is UITableViewListener2) {
			_kkk ++;
			return ((UITableViewListener2)Listener).HeightForRowAtIndexPath(index);
		}

		return 0;
	}

	/// <summary>
	/// バックグラウンドアクセスの制御設定用
	/// </summary>
	/// <param name="_accessBackGround"></param>
	/// <param name="_getNowListCount"></param>
	/// <param name="_addListNumOne"></param>
	/// <param name="_offsetAddList"></param>
	public void EnableBackGroundAccess(AccessBackGround _accessBackGround, GetNowListCount _getNowListCount, int _addListNumOne, int _offsetAddList, int _listMaxNum) {
		accessBg = _accessBackGround;
		getNowListCount = _getNowListCount;
		addListNumOne = _addListNumOne;
		offsetAddListAccess = _offsetAddList;
		this.listMaxNum = _listMaxNum;
		// The first maximum is kept apart because FinishAccessBg may lower listMaxNum, and Rebuild
		// restores it from here.
		this._listMaxNum = _listMaxNum;
		isEnableBackGroundAccess = true;
	}

	public void SetEnableBackGroundAccess(bool isEnableBackGroundAccess) {
		this.isEnableBackGroundAccess = isEnableBackGroundAccess;
	}

	/// <param name="_listMaxNum"></param>
	public void SetListMaxNum(int _listMaxNum) {
		listMaxNum = _listMaxNum;
		this._listMaxNum = _listMaxNum;
	}

	protected override UITableViewController.CellData cellForRowAtIndexPath(int index) {
		if (Listener != null) {
			if (_kkk > 0) {
				_kkk --;
			}
			GameObject cell = Listener.CellForRowAtIndexPath(index);

			SetupDebugLabel();

			if (cell == null) {
				return null;
			}

			//isEnableBackGroundAccess = true とすると、以下のコードでバックグランドアクセスを開始させることができる。

			if (isEnableBackGroundAccess) {
				DebugLog("getNowListCount = " + getNowListCount);

				int nowCount = getNowListCount != null ? getNowListCount.Invoke() : 0;

				DebugLog("cellRemove1 : " + accessBg +
				         ", isAccessBg = " + isAccessBg +
				         ", nowCount = " + nowCount);


				// No new page is asked for while one is pending, since isAccessBg stays set until
				// FinishAccessBg.
				if (accessBg != null && !isAccessBg && nowCount > 0) {
					bool isAccessed = false;
					// A page is asked for once index passes nowCount minus (addListNumOne minus
					// offsetAddListAccess); nowCount 60, addListNumOne 20 and offsetAddListAccess
					// 5 give 45, so index 46 asks for rows from 60 onward if 60 is below
					// listMaxNum.
					int bottomOffset = nowCount - (addListNumOne - offsetAddListAccess);
					DebugLog("nowCount = " + nowCount + 
					         ", addListNumOne = " + addListNumOne + 
					         ", offsetAddListAccess = " + offsetAddListAccess);
					int dataOffset = nowCount;
					DebugLog("cellRemove2 : bottomOffset = " + bottomOffset +
						", index = " + index +
						", dataOffset = " + dataOffset + 
						", listMaxNum = " + listMaxNum);
					if (bottomOffset < index && dataOffset < listMaxNum) {
						DebugLog("Access3 : bottomOffset = " + bottomOffset +
							", index = " + index +
							", dataOffset = " + dataOffset + 
							", listMaxNum = " + listMaxNum);
						_nowCount = nowCount;
						StartAccessBg(dataOffset);
						isAccessed = true;
					}

					if (!isAccessed) {
						// Near the top: with nowOffsetBg 100, nowCount 60 and offsetAddListAccess
						// 5, an index below 95 asks for the page starting at 35, because 100 minus
						// 60 minus 5 is not negative.
						int topOffset = nowOffsetBg - offsetAddListAccess;
						int dataOffset2 = nowOffsetBg - nowCount - offsetAddListAccess;
						DebugLog("cellRemove3 : index = " + index +
							", topOffset = " + topOffset +
							", dataOffset = " + dataOffset2);
						if (index < topOffset && 0 <= dataOffset2) {
							_nowCount = nowCount;
							StartAccessBg(dataOffset2);
						}
					}
				}

			}

			SetupDebugLabel();
			return new UITableViewController.CellData(cell, Vector3.one);
		} else {
			return null;
		}
	}

	/// <summary>
	/// 指定したインデックス以下までのリストを再構成する
	/// </summary>
	public Coroutine RebuildFromCurrentIndex () {
		// Builds from the current index without touching the offsets or ReactionWidget, unlike
		// Rebuild.
		return RsUtil.StartCoroutineSafe(this, Build (CurrentIndex));
	}

	/// <summary>
	/// 固定インデックスからのバックグラウンドアクセスをする再構成メソッド
	/// </summary>
	public void RebuildFixedFromCurrentIndex () {

		RebuildFixed (this.CurrentIndex, currentOffset);

	}

	/// <summary>
	/// バックグラウンドアクセスをする再構成メソッド
	/// </summary>
	public Coroutine Rebuild (int index = 0, bool isReposition = true) {
		if (ReactionWidget) {
			ReactionWidget.gameObject.SetActive (false);
		}

		// Resetting nowOffsetBg and restoring listMaxNum lets background access start over from
		// index, even after FinishAccessBg has lowered the maximum.
		nowOffsetBg = index;
		listMaxNum = _listMaxNum;
		return RsUtil.StartCoroutineSafe(this, BuildAndReposition (index, isReposition));
	}

	IEnumerator BuildAndReposition (int index, bool isReposition) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = 0f;
		yield return RsUtil.StartCoroutineSafe(this, Build (index));

		while (_kkk > 0) {
			yield return null;
		}

		if (isReposition) {
			scrollView.ResetPosition ();
		}
		if (widget != null)
			widget.alpha = 1f;

        if (ReactionWidget)
        {
            ReactionWidget.gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// オフセットを固定でリスト作って階後バックグラウンドアクセスをさせないメソッド
	/// </summary>
	/// <param name="startindex"></param>
	public void RebuildFixed (int startindex, int offset = 0)
	{
		if (ReactionWidget) {
			ReactionWidget.gameObject.SetActive (true);
		}

		// currentOffset is kept so RebuildFixedFromCurrentIndex can repeat the same offset.
		currentOffset = offset;
		base.Rebuild (startindex, offset);
		SetConstrain();
	}

	/// <summary>
	/// uiのリストでバックグラウンドアクセスのときにメソッドに追加リスト渡すようにするメソッド
	/// </summary>
	/// <param name="listForTableView"></param>
	/// <param name="addList"></param>
	/// <typeparam name="T"></typeparam>
	public List<T> RebuildListData <T>(List<T> listForTableView, List<T> addList) where T : APIResponseBase
	{
		//リストが空ならInit
		if (listForTableView == null) {
			listForTableView = new List<T> ();
		}

		//バックグラウンドだからオフセット変わらないはずはない
		if (prevOffsetBg == nowOffsetBg && listForTableView.Count > 0) {
			Debug.LogWarning ("illigal equal offset : " + prevOffsetBg);
			return listForTableView;
		}


		//リストにデータ追加
		List<T> newList = new List<T> ();
		// Moving forward appends the page after the rows already held; moving back puts the page
		// in front of them.
		if (prevOffsetBg < nowOffsetBg) {
			newList.AddRange (listForTableView);
			newList.AddRange (addList);

		} else {
			newList.AddRange (addList);
			newList.AddRange (listForTableView);
		}
		listForTableView = newList;

		int overNum = listForTableView.Count - MAX_LIST_DATA_NUM;

		//バックグラウンドアクセスで追加されたリストの保存データがMAX_LIST_DATA_NUMを超えていたら削除
		if (overNum <= 0) {
			return listForTableView;
		}

		//保存できる最大量を増やしたり減らしたりメモリに気をつけんといかん へへ	
		if (prevOffsetBg < nowOffsetBg) {
			//一つ進んだのでlist削除（headから）
			DebugLog ("delete range : 0 to " + overNum);
			listForTableView.RemoveRange (0, overNum);
		} else {
			//一つ戻ったのでlist削除（tailから）
			DebugLog ("delete range : " + (listForTableView.Count - overNum) + " : " + overNum);
			listForTableView.RemoveRange (listForTableView.Count - overNum, overNum);
		}

		return listForTableView;
	}

	/// <param name="index"></param>
	/// <param name="obj"></param>
	protected override void cellRemove (int index, GameObject obj)
	{
		if (Listener != null) {
			Listener.CellRemove (index, obj);
			SetupDebugLabel();
		}

		// A shown widget is switched off and on again, so it refreshes with the rows.
		if (ReactionWidget && ReactionWidget.gameObject.activeSelf) {
			ReactionWidget.gameObject.SetActive (false);
			ReactionWidget.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// リスト生成時に使っているカウントを表示するデバッグラベルの有効可能か
	/// </summary>
	/// <returns></returns>
	private bool IsEnableLabelForDebug() {
		return false;

	}

	/// <summary>
	/// カウントを表示するデバッグラベルのセットアップ
	/// </summary>
	private void SetupDebugLabel() {
		if (!IsEnableLabelForDebug() || getNowListCount == null || getNowListCount.Invoke() == 0) {
			return;
		}

		int count = getNowListCount.Invoke();
		int startIndex = nowOffsetBg;
		int max = listMaxNum;
		string debugText = "count : " + count;
		debugText = debugText + "\nrange : " + Min + " - " + Max;
		debugText = debugText + "\nmax : " + max;

		strForDebug = debugText;
	}


	private void StartAccessBg (int offset) {
		DebugLog ("offset : " + offset);
		UpdateOffset (offset);
		isAccessBg = true;
		// Takes the smaller of addListNumOne and listMaxNum minus addListNumOne, so 20 and 30 give
		// 10, while 20 and 100 give 20.
		int addNum = System.Math.Min(addListNumOne, listMaxNum - addListNumOne);
		accessBg.Invoke (offset, addNum);
	}

	public void FinishAccessBg () {
		isAccessBg = false;
		int nowCount = getNowListCount.Invoke();
		// A page that added fewer than addListNumOne rows lowers listMaxNum to the count now held,
		// which stops the bottom check from asking beyond it; for example, 60 rows, a page size of
		// 20 and 72 rows afterward set the maximum to 72.
		if (_nowCount + addListNumOne > nowCount) {
			listMaxNum = nowCount;
			DebugLog("Correct maxnum = " + listMaxNum +
				", _nowCount = " + _nowCount +
				", addListNumOne = " + addListNumOne +
				", nowCount = " + nowCount);
		}
	}

	private void UpdateOffset (int offset) {
		prevOffsetBg = nowOffsetBg;
		nowOffsetBg = offset;
	}

	public List<UIWidget> GetWidgetList () {
		List<UIWidget> listWidget = new List<UIWidget> ();
		List<Transform> listTrans = GetChildList();
		foreach (Transform t in listTrans) {
			UIWidget w = t.GetComponent<UIWidget> ();
			if (w != null) {
				listWidget.Add (w);
			}
		}

		return listWidget;
	}

	public bool IsDisplayedIndex (int _index) {
		// The check is inclusive at both ends, DisplayingMinIndex through DisplayingMaxIndex.
		if (_index < DisplayingMinIndex) {
			return false;
		}

		if (_index > DisplayingMaxIndex) {
			return false;
		}

		return true;
	}

	public bool HasPooledObj () {
		return _pool.Count > 0;
	}

	
	/// <summary>
	/// Returns objects first in, first out; GetPooledObj returns null when the pool is empty and
	/// does not create one.
	/// </summary>
	private Queue<GameObject> _pool = new Queue<GameObject>();
	public void AddObjToPool (GameObject _obj) {
		_pool.Enqueue (_obj);
	}

	public GameObject GetPooledObj () {
		if (_pool.Count == 0) {
			return null;
		}

		return _pool.Dequeue();
	}

	private void OnDestroy () {
		// Pooled objects still queued when this component is destroyed are destroyed with it.
		while (_pool.Count > 0) {
			GameObject pooled = _pool.Dequeue();
			Destroy (pooled);
		}
	}

	private Coroutine coroutineBg;
	private bool isAccessBg;

}
