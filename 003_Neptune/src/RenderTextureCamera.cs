using UnityEngine;

/// <summary>
/// 本体を描画するカメラに貼り付けておくクラス
/// </summary>
[ExecuteInEditMode]
public class RenderTextureCamera : MonoBehaviour {
	void Start () {
	}
	

	void Update () {
	
	}

	/// <summary>
	/// カメラの背景クリアの仕方が変
	/// Unityの仕様(不具合?)回避のために仕方なく描画ごとクリア
	/// </summary>
	void OnPreRender()
	{
		// Alpha is zero, so areas nothing draws over stay transparent in the target.
		GL.Clear(true, true, Color.clear, 0f);
	}
}
