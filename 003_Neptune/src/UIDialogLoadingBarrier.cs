/*
 * Loads a loading image into m_Texture and later clears it and hides the dialog after a delay. The
 * static ShowDialog and HideDialog do nothing as written, GetDialog returns null, and
 * IsLimitShowTime always returns true.
 */
using System.Collections;
using UnityEngine;

public class UIDialogLoadingBarrier : UIDialog
{
    private static float s_ShowWaitTime = 0;

    private static UIDialogLoadingBarrier GetDialog(bool _anim = false)
    {
        return null;
    }

    public static void ShowDialog(int type = 0, bool _anim = false)
    {
    }

    public static void HideDialog(float hideTime = 0f, bool _anim = false)
    {
    }

    /// <summary>
    /// ローディング画像をここでオンにして大丈夫かの疑似判定
    /// </summary>
    /// <param name="limitTime"></param>
    /// <returns></returns>
    public static bool IsLimitShowTime(float limitTime = 0.2f)
    {
        return true;
    }

    public UITexture m_Texture;

    /// <summary>
    /// カレントのテクスチャロード
    /// </summary>
    /// <param name="type"></param>
    public void  LoadAndShowTexture(int type)
    {
        // The asset name is built from the first loading image entry's prefixName plus "0",
        // because type and randomNum are both forced to 0.
        string assetName = string.Empty;
        if (masterDataManager.Instance.MasterLoadingImageList.Count > 0)
        {
            int randomNum = 0;
            type = 0;
            assetName = masterDataManager.Instance.MasterLoadingImageList[type].prefixName + randomNum.ToString();
        }
        RsSingleton<RsAssetManager>.Instance.LoadImageAsync(assetName, delegate(Texture2D x)
        {
            m_Texture.mainTexture = x;
        });

        // Stops a pending HideCorutine by name, so a new image is not cleared by an earlier hide
        // request.
        StopCoroutine("HideCorutine");
    }

    /// <summary>
    /// カレントのテクスチャを削除して、非表示にする
    /// </summary>
    /// <param name="hideTime"></param>
    public void ReleaseAndHideTexture(float hideTime)
    {
        // Starts the hide coroutine by its name, the same name that LoadAndShowTexture stops.
        RsUtil.StartCoroutineSafe(this, "HideCorutine", hideTime);
    }

    /// <summary>
    /// 指定時間で消す為の偽コルーチン
    /// </summary>
    /// <param name="hideTime"></param>
    /// <returns></returns>
    public IEnumerator HideCorutine(float hideTime)
    {
        // After hideTime seconds the texture is cleared first, and then hiding is handed to
        // ReqHide.
        yield return new WaitForSeconds(hideTime);

        m_Texture.mainTexture = null;
        // 本管理にぶん投げる
        this.ReqHide(false);
    }

}
