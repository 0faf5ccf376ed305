/*
 * Loads the scene named main as soon as this component's Start coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class StartupScene : MonoBehaviour
{
	IEnumerator Start()
	{
		int count = 0;
		while (count < 0) {
			count++;
			yield return null;
		}

		Application.LoadLevel("main"); // main.scene
	}
}
