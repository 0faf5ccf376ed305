using UnityEngine;

/// <summary>
/// ガチャ演出シーンの制御. The scene's own objects play the animation; there are none here.
/// </summary>
public class SceneGacha2 : MonoBehaviour
{
	public void SetView()
	{
	}

	public void StartAnimation()
	{
	}
}
