/*
 * Fills one story announcement banner: an optional new badge, a background texture loaded
 * asynchronously from the NPC asset symbol and stage priority, the phrase, stage and mission
 * labels, and a download percentage shown as text and on a progress bar. The optional widgets are
 * null-checked and skipped when they are not assigned.
 */
using UnityEngine;

/// <summary>
/// ストーリー告知の親画面周り.
/// 他の人のところからも見るものです
/// </summary>
public class UIViewStoryTopStoryLink : MonoBehaviour
{
    [SerializeField]
    private GameObject newObject;

    [SerializeField] 
    private UITexture bgTexture;

    [SerializeField] 
    private UILabel phraseLabel;

    [SerializeField] 
    private UILabel downloadPercentLabel;

    [SerializeField] 
    private UILabel stageLabel;

    [SerializeField] 
    private UILabel missionLabel;

    [SerializeField] 
    private UIProgressBar downloadBar;

    public void Setup(
        bool isNew,
        int areaId, int stageId, string phrase, int downloadPercent,
        string stageName, string missionName)
    {
        // 新規かどうか
        if(newObject != null) 
		{
			newObject.SetActive(isNew);
		}

        // 上の絵
        RsSingleton<RsAssetManager>.Instance.LoadStoryTopIconImageAsync(
				UIStory.GetAssetSymbol(areaId), UIStory.GetStagePriority(stageId), (m) =>
        {
            // The material is assigned whenever the load callback runs, which can be after Setup
            // has returned.
            bgTexture.material = m;
        }
        , true
        );

        // フレーズ
        if(phraseLabel != null) phraseLabel.text = phrase;
        // ステージ名
        if(stageLabel != null) stageLabel.text = stageName;
        // ミッション名
        if(missionLabel != null) missionLabel.text = missionName;
        // ダウンロードプログレスバー

        if(downloadPercentLabel != null) 
			downloadPercentLabel.text = downloadPercent.ToString();
        
		// The percent is scaled to the bar's 0 to 1 range, so 45 becomes 0.45; values outside 0 to
		// 100 are not clamped here.
		if(downloadBar != null) 
			downloadBar.value = (float)downloadPercent / 100f;

    }


}
