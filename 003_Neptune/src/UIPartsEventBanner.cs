/*
 * Event banner part whose SetParam picks a texture and description by BannerType, prints a fixed
 * period, and starts a random countdown. Update then decreases the countdown each whole second of
 * game time until it ends. ClickChange folds the description away and back, resizing the
 * background, and a button click forwards to a callback.
 */
using System;
using UnityEngine;


/// <summary>
/// イベントバナーパーツマネージャクラス
/// </summary>
public class UIPartsEventBanner : MonoBehaviour
{
    [SerializeField]
    private UITexture textureEventBanner;
    [SerializeField]
    private UISprite spriteBG;
    [SerializeField]
    private GameObject objectDescriptionGroup;

    [SerializeField]
    private UILabel labelDescription;
    [SerializeField]
    private UILabel labelPeriod;
    [SerializeField]
    private UILabel labelEndTime;
    
    /// <summary>
    /// 現在持ってる種類
    /// </summary>
    public eType BannerType = eType.None;

    /// <summary>
    /// Seconds left; once it drops below 0, Update stops changing it.
    /// </summary>
    private int endTime;                    // 終了時間
    /// <summary>
    /// Last whole Time.time second that Update processed.
    /// </summary>
    private int startTime;                  // 開始時間

    /// <summary>
    /// ボタンを押したときれのデリゲート
    /// </summary>
    public delegate void BannerClick();
    public BannerClick BannerClickCallBack;

    /// <summary>
    /// 各値セット
    /// </summary>
    public void SetParam()
    {
        startTime = (int)Time.time;
        endTime = UnityEngine.Random.Range(5, 60);

        if (labelPeriod) {
            labelPeriod.text   = "2/12 17:00 〜 3/11 23:59";
        }

        if (labelEndTime) {
            // Formatted as HH:MM:SS; for example, 45 gives 00:00:45.
            labelEndTime.text   =   string.Format("{0:D2}" ,( endTime / (60 * 60))) + ":" +
                string.Format("{0:D2}", (endTime / 60 % 60)) + ":" +
                string.Format("{0:D2}", (endTime %60));
        }

        switch (BannerType)
        {
            case eType.None:

                // None and unknown types get a blank 588x141 texture.
                textureEventBanner.mainTexture = new Texture2D(588, 141);
                labelDescription.text = "なし";
                break;

            case eType.Mirage:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_Mirage001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "[ff0000]蜃気楼の塔[-]が出現中！\r\nアイテムをコンプリートして[ffff00]限定アバター[-]をGET！\n\r【出現中の限定アバタークエスト】\r\n[ffff00]ランクE  孤高のナイト[-]\r\n[ffff00]ランクF  魅惑のファイター[-]";
                break;

            case eType.RareRaid:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_RareRaidboss001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "[ff0000]次元獣イフリート[-]がクエストに出現中！\r\n[ffff00]初撃ダメージランキング[-]上位でコスト34の骸をGET！\n\r[ffff00]レイドPtランキング[-]上位でSSRフルムーンがもらえる！\r\n運が良いと[ff9900]ガイ[-]に助けてもらえるかも！？";
                break;

            case eType.FullMoon:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_FullMoonParty001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "[ff0000]次元獣イフリート[-]がクエストに出現中！\r\n[ffff00]初撃ダメージランキング[-]上位でコスト34の骸をGET！\n\r[ffff00]レイドPtランキング[-]上位でSSRフルムーンがもらえる！\r\n運が良いと[ff9900]ガイ[-]に助けてもらえるかも！？";
                break;

            case eType.Apple:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_QuestEventHoliday001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "土日限定!リンゴ農園を進んでリンゴをGETしよう！\nエリアをクリアすればリンゴ農園のレベルあがり、獲得できるリンゴもより良いものに！？";
                break;

            case eType.Mine:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_QuestEventWeekday001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "[ff0000]【現在非開催】[-]平日限定!合金鉱山を進んでマナ合金をGETしよう！エリアをクリアすれば合金鉱山のレベルあがり、獲得できるマナ合金もより良いものに！？";
                break;

            case eType.Story:

                textureEventBanner.mainTexture = Resources.Load("Images/Event/Banner_Story001", typeof(Texture2D)) as Texture2D;
                labelDescription.text = "[ff0000]ストーリーモード[-]\r\nてすとおおおおおおおおおおおおおおおおおお\n\rてすとおおおおおおおおおおおおおおおおおお\n\rてすとおおおおおおおおおおおおおおおおおお";
                break;


            default:

                textureEventBanner.mainTexture = new Texture2D(588, 141);
                labelDescription.text = "なし";
                break;
        }

	}
	
	void Update ()
    {
        // 終了時間
        if (0 <= endTime && startTime < (int)Time.time) {

            // テキストをセット
            endTime += startTime - (int)Time.time;
            startTime = (int)Time.time;

            if (endTime < 0) {
                if (labelEndTime) labelEndTime.text = "終了しました";
            } else {

                endTime = endTime < 0 ? 0 : endTime;
                if (labelEndTime) labelEndTime.text = string.Format("{0:D2}", (endTime / (60 * 60))) + ":" +
                string.Format("{0:D2}", (endTime / 60 % 60)) + ":" +
                string.Format("{0:D2}", (endTime % 60));
            }
        }
	}
    

    /// <summary>
    /// バナータイプ
    /// </summary>
    public enum eType
    {
        None,       // なし
        Mirage,     // 蜃気楼
        RareRaid,   // レアレイド
        FullMoon,   // フルムーンパーティ
        Apple,      // りんご農園
        Mine,       // 合金鉱山
        Story,      // ストーリー

    }

    /// <summary>
    /// 説明欄のオンオフ
    /// </summary>
    public void ClickChange()
    {
        LogHelper.Log("ClickChange type = " + BannerType);

        if (labelDescription.gameObject.activeSelf) {
            labelDescription.gameObject.SetActive(false);

            // アンカー無しにして固定のヘイトに
            spriteBG.bottomAnchor.target = null;
            spriteBG.height = 172;

        } else {
            labelDescription.gameObject.SetActive(true);
            
            // アンカー付けて親のサイズに合わせるように
            spriteBG.bottomAnchor.target = labelDescription.transform;
        }

        labelEndTime.UpdateAnchors();
        spriteBG.UpdateAnchors();
    }


    /// <summary>
    /// ボタンを押した
    /// </summary>
    public void OnClick_BannerButton()
    {
        LogHelper.Log("OnClick_ConfirmButton");
        // BannerClickCallBack must be assigned before a click.
        BannerClickCallBack();
    }
}
