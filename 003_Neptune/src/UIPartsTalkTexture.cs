/*
 * Shows a talk-scene image on a UITexture. SetTexture loads a Texture2D or Material asynchronously
 * by path, or a card image by master-data id, and assigns it; SerLocalState then sizes, positions,
 * scales and sets depth. Rotate and scale eases requested before the load finishes are stored in
 * fields and replayed by SerLocalState once the asset is in. After loading, they apply at once.
 * m_IsLoad is the gate shared by these two paths, and m_Path keeps a request for the path already
 * shown from reloading.
 */
using UnityEngine;

/// <summary>
/// テクスチャ版
/// </summary>
public class UIPartsTalkTexture : UIPartsTalkBase
{
    /** テクスチャ */
    [SerializeField]
    protected UITexture m_Texture;
    /** パス */
    private string m_Path;
    /** ロード完了フラグ */
    private bool m_IsLoad;

    /// <summary>
    /// Set by SetEaseRotate and cleared when a new path is requested; while it is true, every
    /// SerLocalState call reapplies the stored rotation ease.
    /// </summary>
    private bool m_RotateFlag;
    /** z軸の角度 */
    private float m_RotateZ;
    /** 演出の指定  */
    private TalkCommand.TWEEN m_RotateTweenType;
    /** 演出時間  */
    private float m_RotateTime;
    /** 拡大縮小フラグ  */
    private bool m_ScaleFlag;
    /** 拡大率(X)  */
    private float m_ScaleX;
    /** 拡大率(Y)  */
    private float m_ScaleY;
    /** 演出の指定  */
    private TalkCommand.TWEEN m_ScaleTweenType;
    /** 演出時間  */
    private float m_ScaleTime;

    /// <summary>
    /// Uses the serialized UITexture if one is assigned, else one already on the object, else adds
    /// one. m_Path starts empty, so the first SetTexture with any other path triggers a load.
    /// </summary>
    protected virtual void Awake()
    {
        m_Texture = m_Texture ?? gameObject.GetComponent<UITexture>() ?? gameObject.AddComponent<UITexture>();
        m_Path = string.Empty;
    }

    void OnDestroy()
    {
        // Load callbacks that arrive after destruction test m_Texture for null and skip
        // assignment.
        m_Texture = null;
    }

    private void ProcBgBlack( string Path )
    {
        // 背景の色を変更(勝手に背景の色を変更してしまうのでダークネスの看板は全部Texture版に移しました
        if (Path == "UIParts/BackGround/Background_Black" && null != m_Texture)
        {
            // Keeps the existing RGB and only sets alpha to 0.9, for one fixed background path. It
            // is called before the load and again after the asset is assigned, so the alpha is set
            // on the widget in both states.
            m_Texture.color = new Color(m_Texture.color.r, m_Texture.color.g, m_Texture.color.b, 0.9f);
        }
    }

    /// <summary>
    /// テクスチャのセット
    /// </summary>
    /// <param name="Path"></param>
    /// <param name="PosPerX"></param>
    /// <param name="PosPerY"></param>
    /// <param name="ScaleX"></param>
    /// <param name="ScaleY"></param>
    /// <param name="Depth"></param>
    public virtual void SetTexture(string Path, float PosPerX, float PosPerY, float ScaleX, float ScaleY, int Depth, int IsFull = 0, System.Action EndCallback = null)
    {
        // A call with the path already shown does nothing: no reload, no layout, and EndCallback
        // is not invoked.
        if (m_Path != Path)
        {
            // ロードフラグを初期化
            m_Path = Path;
            m_IsLoad = false;
            // Pending rotate and scale eases belong to the previous image, so they are dropped and
            // not replayed on the new one.
            m_RotateFlag = false;
            m_ScaleFlag = false;

            ProcBgBlack(m_Path);

            // The callback receives null when loading fails. The loaded object is used as
            // mainTexture if it is a Texture2D, or as the material if it is a Material; any other
            // type is not assigned.
            RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<UnityEngine.Object>(m_Path, (x) =>
            {
                ProcBgBlack(m_Path);

                if (x == null)
                {
                    @LogHelper.Log(">>>>> テクスチャ or マテリアルが読み込めませんでした : " + m_Path);
                }
                else
                {
                    if (null != m_Texture)
                    {
                        if (x is UnityEngine.Texture2D)
                        {
                            m_Texture.mainTexture = x as UnityEngine.Texture2D;

                            ProcBgBlack(m_Path);

                            if (m_Texture.mainTexture != null)
                            {
                                //作成したテクスチャで位置など設定
                                SerLocalState(PosPerX, PosPerY, ScaleX, ScaleY, Depth, IsFull);
                            }
                        }
                        else if (x is UnityEngine.Material)
                        {
                            m_Texture.material = x as UnityEngine.Material;

                            if (m_Texture.material != null)
                            {
                                //作成したテクスチャで位置など設定
                                SerLocalState(PosPerX, PosPerY, ScaleX, ScaleY, Depth, IsFull);
                            }
                        }
                    }
                    else
                    {
                        // ここまで来たら消されてるので何もしなーい
                        @LogHelper.Log(">>>>> 既にUITextureが破棄されている");
                    }

                    // Set even when the object was neither a Texture2D nor a Material, or the
                    // widget was gone. Only a null result leaves it false, so later eases keep
                    // being deferred.
                    m_IsLoad = true;
                }

                // Runs for every completed load, including failed ones.
                if (null != EndCallback) EndCallback();
            });
        }
    }

    /// <summary>
    /// 指定のアセットのセット
    /// </summary>
    /// <param name="AssetCategory"></param>
    /// <param name="AssetValue"></param>
    /// <param name="PosPerX"></param>
    /// <param name="PosPerY"></param>
    /// <param name="ScaleX"></param>
    /// <param name="ScaleY"></param>
    /// <param name="Depth"></param>
    public virtual void SetTexture(int AssetCategory, int AssetValue, float PosPerX, float PosPerY, float ScaleX, float ScaleY, int Depth, int IsFull = 0)
    {
        @LogHelper.Log(">>>>> LoadAsset : " + (masterDataManager.eAssetCategory)AssetCategory + " / " + AssetValue);

        // Only CARD is handled; other categories only log. This overload leaves m_Path and the
        // pending ease flags unchanged.
        switch ((masterDataManager.eAssetCategory)AssetCategory)
        {
            case masterDataManager.eAssetCategory.CARD:
            // Opening読んでもカードのファイル持ってないのでとりあえずここでアセット読み込み直してる
            {
                CardData _cardData = masterDataManager.Instance.GetCardData(AssetValue);
                // The card's id is looked up from AssetValue. The returned material is assigned
                // and laid out, and m_IsLoad is set true even when the widget was already gone.
                RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(_cardData.CardId, m_Texture, (obj) =>
                {
                    if (m_Texture != null && m_Texture.transform != null)
                    {
                        m_Texture.material = obj;
                        if (m_Texture.material != null)
                        {
                            //作成したテクスチャで位置など設定
                            SerLocalState(PosPerX, PosPerY, ScaleX, ScaleY, Depth, IsFull);
                        }
                    }
                    m_IsLoad = true;
                }, true);
            }
                break;

        }
    }

    /// <summary>
    /// 位置やデプスをセットする
    /// </summary>
    /// <param name="PosPerX"></param>
    /// <param name="PosPerY"></param>
    /// <param name="ScaleX"></param>
    /// <param name="ScaleY"></param>
    /// <param name="Depth"></param>
    private void SerLocalState(float PosPerX, float PosPerY, float ScaleX, float ScaleY, int Depth, int IsFull = 0)
    {
        if (null == m_Texture) return;
        if (null == m_Texture.transform) return;

        // Screen size is used only when IsFull is non-zero. Scales below are given in percent:
        // ScaleX 150 and ScaleY 50 give localScale (1.5, 0.5, 1.0), with z being their average.
        int localBG_Height = TalkManager.GetScreenHeight();
        int localBG_Width = TalkManager.GetScreenWidth();

        // IsFull 0 sizes the widget to the asset's own pixel size; any other value stretches it to
        // the screen size from TalkManager.
        if (IsFull == 0)
        {
            //  大きさをピクセルパーフェクトにする
            if (m_Texture.mainTexture != null || m_Texture.material != null)
            {
                m_Texture.MakePixelPerfect();
            }
        }
        else       //  画面サイズに合わせて拡大する
        {
            m_Texture.width = localBG_Width;
            m_Texture.height = localBG_Height;
        }

        //  位置を決める
        m_Texture.transform.localPosition = new Vector3(PosPerX, PosPerY, 0);

        //  拡大率を決める
        m_Texture.transform.localScale = new Vector3(ScaleX / 100f, ScaleY / 100f, (ScaleX + ScaleY) / 2f / 100f);

        //  ロードの前に回転か拡大のコマンドが呼ばれていた場合、ここで呼び出して角度の設定を行う
        if (m_RotateFlag)
        {
            // Replays the ease requested before the load by calling the base directly, so the
            // stored flags stay set for later layouts.
            base.SetEaseRotate(m_RotateZ, m_RotateTweenType, m_RotateTime);
        }

        if (m_ScaleFlag)
        {
            base.SetEaseScale(m_ScaleX, m_ScaleY, m_ScaleTweenType, m_ScaleTime);
        }

        //  デプスを決める
        m_Texture.depth = Depth;

    }

    /// <summary>
    /// Always records the request so SerLocalState can reapply it after a later load; it is applied
    /// now only once a load has finished.
    /// </summary>
    public override void SetEaseRotate(float RotateZ, TalkCommand.TWEEN TweenType, float Time)
    {
        //  ロードの前が来ていた場合はパラメーターを更新しておく
        m_RotateFlag = true;
        m_RotateZ = RotateZ;
        m_RotateTweenType = TweenType;
        m_RotateTime = Time;

        if (m_IsLoad)
        {
            base.SetEaseRotate(m_RotateZ, m_RotateTweenType, m_RotateTime);
        }
    }

    /// <summary>
    /// Same deferral as SetEaseRotate, for X and Y scale.
    /// </summary>
    public override void SetEaseScale(float ScaleX, float ScaleY, TalkCommand.TWEEN TweenType, float Time)
    {
        //  ロードの前が来ていた場合はパラメーターを更新しておく
        m_ScaleFlag = true;
        m_ScaleX = ScaleX;
        m_ScaleY = ScaleY;
        m_ScaleTweenType = TweenType;
        m_ScaleTime = Time;

        if (m_IsLoad)
        {
            base.SetEaseScale(m_ScaleX, m_ScaleY, m_ScaleTweenType, m_ScaleTime);
        }
    }
}
