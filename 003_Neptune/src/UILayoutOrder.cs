/*
 * Runs the serialized EventDelegate of each UILayoutOrder under a target in ascending LayoutOrder.
 * AdjustLayout runs them all at once. The coroutine version waits for the end of the frame after
 * any delegate whose method is ResetAndUpdateAnchors, so later steps see the updated anchors. The
 * coroutine runs on masterDataManager's instance rather than on the target.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UILayoutOrder : MonoBehaviour
{
	[SerializeField] private EventDelegate LayoutMethod = default;
	[SerializeField] private int LayoutOrder = default;

	private static Comparison<UILayoutOrder> edl;

	public static void AdjustLayout(GameObject target)
	{
		// Finds only active components, including one on the target itself.
		var orderList = target.GetComponentsInChildren<UILayoutOrder>();
		if (orderList == null || orderList.Length == 0)
			return;

		// Array.Sort is not stable, so components with equal LayoutOrder values run in no
		// guaranteed order.
		Array.Sort(orderList, (x, y) => x.LayoutOrder - y.LayoutOrder);

		foreach (var item in orderList)
		{
			if (item == null)
				continue;
			if (item.LayoutMethod == null)
				continue;
            item.LayoutMethod.Execute();
		}
	}

	public static Coroutine StartAdjustLayoutCoroutine(GameObject target)
	{
		return masterDataManager.Instance.StartCoroutine (AdjustLayoutCoroutine (target));
	}

	private static IEnumerator AdjustLayoutCoroutine(GameObject target)
	{
		var _orders = target.GetComponentsInChildren<UILayoutOrder>();
		if (_orders == null || _orders.Length == 0)
			yield break;

		Array.Sort(_orders, (x, y) => x.LayoutOrder - y.LayoutOrder);

		bool _waitFrame = false;
		foreach(var _order in _orders)
		{
			if (_waitFrame)
			{
				// The wait happens before the next entry runs, so no wait follows the last entry.
				yield return new WaitForEndOfFrame();
				_waitFrame = false;
			}
			if (_order == null)
				continue;
			if (_order.LayoutMethod == null)
				continue;
			_order.LayoutMethod.Execute();
			if (_order.LayoutMethod.methodName == "ResetAndUpdateAnchors")
				_waitFrame = true;
		}
	}
}
