using UnityEngine;
using System;
using GameScene;

public class EditorPerformanceLevel : MonoBehaviour {

	/// <summary>
	/// Inspector value, limited to the range 1 through 4.
	/// </summary>
	[Range(1,4)] [SerializeField] int PerformanceLevel = 4;

	void Start() {

	}

	void OnValidate() {

	}
}
