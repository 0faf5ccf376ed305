using UnityEngine;

/// <summary>
/// カメラのぼかしエフェクト. The blur is drawn by the renderer from these settings while enabled.
/// </summary>
public class RsBlur : MonoBehaviour
{
	public int downsample;				// 1 = half, 2 = quarter
	public float blurSize;				// in screen space, 0.5 = half the screen width
	public int blurIterations = 2;
	public float blurIterationOffset;	// 反復毎に横幅と立幅を減算します
}
