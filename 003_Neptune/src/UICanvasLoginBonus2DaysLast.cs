/*
 * Hides touchObject when the canvas opens. FadeIn only runs the base fade-in to completion, and
 * nothing here shows the object again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ログインボーナス２日間スペシャル ３日目
/// </summary>
public class UICanvasLoginBonus2DaysLast : UICanvasWidgetBase
{
    [SerializeField]
    private GameObject touchObject;

    // --------------------------------------------
    // public method
    // --------------------------------------------

    /// <summary>キャンバスオープン（モード切り替え チェックがあれば表示）</summary>
    public override void CanvasIn()
	{
		base.CanvasIn();

		//アニメ操作初期化
        touchObject.gameObject.SetActive(false);
    }

	/// <summary>ふわっと表示（モード切り替え チェックがあれば表示）</summary>
	public override IEnumerator FadeIn(bool toRight = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));
    }
}
