/*
 * Shuffles the balls' local positions once at start. Each ball takes a random entry from the pool
 * of original positions, and that entry is then removed, so no position is used twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TimelineBallShuffle : MonoBehaviour {

	[SerializeField] private Transform[] Balls;

	//	開始通知
	private void Start() {
		List<Vector3> v = new List<Vector3>();
		foreach(Transform tr in Balls) {
			v.Add(tr.localPosition);
		}
		foreach(Transform tr in Balls) {
			int r = UnityEngine.Random.Range(0, v.Count);			//0～v.Count未満の範囲で整数を乱数抽出
			tr.localPosition = v[r];					//vのr番目の要素をtrの位置に入れる
			v.RemoveAt(r);							//vのr番目の要素を削除
		}
	}
}
