/*
 * Shows which NPC chapter a story stage's card reward belongs to. Boot finds the stage's clear
 * reward. Only when that reward is a card matching an NPC's legend card, and the stage exists,
 * does it show the NPC name plus the stage name and load the reward image. In every other case it
 * hides the whole object. The NPC id remembered there is passed on when the card is tapped.
 */
using UnityEngine;


public class UIPartsStoryRewardInfo : MonoBehaviour {
	private int npcId;

    #region SerializeField
    [SerializeField]
    private UILabel npcChapterLabel;
    [SerializeField]
    private UITexture rewardTexture;
    #endregion

    public void Boot(int stageId)
    {
        // ストーリーストーリーで獲得したカードのストーリーをリワードで表示するクエスト
        // 獲得カードは１枚という前提
        // 狂介シナリオまではリワードはカードのみだった
        // 狂介シナリオでリワードを変更したのでカードストーリー部分非表示

        int categoryId = 0;
        int assetValue = 0;
        StoryQuestStageClearRewardData dbRewardData = masterDataManager.Instance.MasterStoryQuestStageClearRewardList.Find(x=>x.StoryQuestStageId==stageId);
        // With no reward record, both the category and the value stay 0.
        if(dbRewardData!=null)
        {
            categoryId = dbRewardData.AssetCategoryId;
            assetValue = dbRewardData.AssetValue;
        }

        string chapterText = null;

        if(categoryId==(int)masterDataManager.eAssetCategory.CARD)
        {
            // 楽団会に獲得カードがあるか問い合わせ
            StoryLocalNpcListData storyLocalNpcListData = masterDataManager.Instance.MasterStoryLocalNpcListList.Find(x=>x.LegendCardId == assetValue);

            if(storyLocalNpcListData!=null)
            {
                StoryQuestStageData stage = masterDataManager.Instance.MasterStoryQuestStageList.Find(x=>x.StoryQuestStageId==stageId);
                if(stage!=null)
                {
                    chapterText = storyLocalNpcListData.Name + " " + stage.Name;

                    npcId = storyLocalNpcListData.StoryLocalNpcListId;
                }
            }
        }

        // chapterText stays null on every failed lookup, so this one check covers all of them.
        if(chapterText == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        npcChapterLabel.text = chapterText;

        AssetSupport.LoadAsync(rewardTexture, (masterDataManager.eAssetCategory)categoryId,assetValue, texture => rewardTexture.mainTexture = texture, null);
    }

    public void OnClick_LegendCard() 
    {
        // npcId is set only on the path that shows the panel, so a hidden panel keeps 0.
        UIStory.OnClick_LegendCard(npcId);
    }
}
