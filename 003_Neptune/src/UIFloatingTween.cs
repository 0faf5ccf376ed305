/*
 * Bobs the object vertically by adding a sine-scaled step of amplitude to it through iTween every
 * second frame.
 */
using UnityEngine;

/// <summary>
/// UIのフローティングアニメ用.
/// </summary>
public class UIFloatingTween : MonoBehaviour 
{
	private int		frameCnt;				// 判定用.
	public float	amplitude = 0.001f;		// 振り幅.
	public int		loopFrameCnt = 200;		// ループ時間に合わせて調整.

	private void Update()
	{
		frameCnt++;
		if( 10000 <= frameCnt )
		{
			frameCnt = 0;
		}

		if( frameCnt% 2 == 0 )
		{
			// With loopFrameCnt 200 and frameCnt 50, this is sin(2π·50/199) ≈ 1, so the step is
			// about amplitude.
			float ratio = Mathf.Sin( 2.0f * Mathf.PI * (frameCnt%loopFrameCnt) / (loopFrameCnt - 1) );
			iTween.MoveAdd(this.gameObject, new Vector3( 0.0f, amplitude * ratio, 0.0f), 0.0f);
		}
	}



}
