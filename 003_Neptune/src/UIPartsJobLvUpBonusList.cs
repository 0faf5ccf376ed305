/*
 * Fills one row of a job's level-up bonus list in one of three modes. InitializeAbility shows an
 * ability row and remembers the ability so that OnClick_Detail can open its detail dialog.
 * InitializeMaster and InitializeExtra show the stat bonuses granted at the master level or the
 * max level. Both bonus modes collect the positive stat values into a small list and lay them out
 * in a one-row or two-row form. They then switch ToggleGroup to its bonus index and hide the
 * ability frame.
 */
using UnityEngine;

public class UIPartsJobLvUpBonusList : MonoBehaviour
{
    [SerializeField] private UIViewMaterialSummary viewMaterialSummary;

    //職業ボーナス用のデータ
    [SerializeField] private GameObject ObjAbilityOnly;         //アビリティ用フレーム

    [SerializeField] private UILabel labelTitle;
    [SerializeField] private UILabel labelLv;
    [SerializeField] private UICompositeToggle ToggleBg;
    [SerializeField] private UILabel labelPAtk;
    [SerializeField] private UILabel labelMAtk;
    [SerializeField] private UILabel labelPDef;
    [SerializeField] private UILabel labelMDef;

    [SerializeField] private UICompositeToggle ToggleGroup;     //アビリティ
    [SerializeField] private UICompositeToggle ToggleBonus;     //ボーナス

    [SerializeField] private UILabel label00;      //単数表示時ラベル
    [SerializeField] private UICompositeToggle toggle00;
    [SerializeField] private UICompositeToggle toggle00panel;

    [SerializeField] private UILabel label10;      //複数表示時上段ラベル
    [SerializeField] private UICompositeToggle toggle10;
    [SerializeField] private UICompositeToggle toggle10panel;

    [SerializeField] private UILabel label11;      //複数表示時下段ラベル
    [SerializeField] private UICompositeToggle toggle11;
    [SerializeField] private UICompositeToggle toggle11panel;

    [SerializeField] private UILabel labelTpBp;

    /// <summary>
    /// m_AbilityId, m_Index and m_AbilityData are set by InitializeAbility and read only by
    /// OnClick_Detail.
    /// </summary>
    private int m_AbilityId;
    private int m_Index;
    private AbilityData m_AbilityData;

    #region 解放されているアビリティ用

    /// <summary>
    /// アビリティボーナスを初期化します
    /// </summary>
    /// <param name="JobId"></param>
    public void InitializeAbility(int JobId, int AbilityId, int Index)
    {
        // The index and id are stored even when the id is not positive, but m_AbilityData then
        // keeps its value from any earlier call.
        m_Index = Index;
        m_AbilityId = AbilityId;
        AbilityData data = null;

        // An id of 0 or below skips every lookup and only shows the ability frame.
        if(m_AbilityId > 0)
        {
            if(viewMaterialSummary != null)
            {
                viewMaterialSummary.MaterialId = m_AbilityId;
            }

            data = masterDataManager.Instance.GetAbilityData(AbilityId);

            m_AbilityData = data;    //取得データを保存

            //ジョブデータ取得
            JobData jobData = masterDataManager.Instance.GetJobData(data.JobId);

            //アビリティのタイプによって切り替え
            switch (data.AbilityType)
            {
                case AbilityData.eType.Action:

                    // Action rows use ToggleGroup index 0 and support rows use index 1; any other
                    // ability type leaves ToggleGroup as it was.
                    ToggleGroup.indexValue = 0;

                    //アクションなら消費ゲージによって切り替え
                    if (data.Gauge > 0)
                    {
                        // A positive Gauge labels the cost as TP; zero or a negative Gauge labels
                        // it as BP.
                        labelTpBp.text = "消費TP";
                    }
                    else
                    {
                        labelTpBp.text = "消費BP";
                    }

                    break;
                case AbilityData.eType.Support:
                    ToggleGroup.indexValue = 1;
                    break;
            }
        }
        ObjAbilityOnly.SetActive(true);
    }

    #endregion

    #region マスターボーナス用

    public void InitializeMaster(int JobId)
    {
        //マスターから必要なデータを取得
        JobData data = masterDataManager.Instance.GetJobData(JobId);

        // A false background marks the master variant; InitializeExtra sets it to true.
        ToggleBg.booleanValue = false;
        labelTitle.text = "マスターボーナス";
        // The master bonus is labelled with MasterLevel, while the extra bonus uses MaxLevel.
        labelLv.text = "JLv." + data.MasterLevel;

        //ここからボーナスの設定開始

        //次以降の処理で使用するので、名前、数値、パネルタイプを指定したclassを作成し入れるリスト
        var bonusList = new System.Collections.Generic.List<tmp_class>();

        //次の指定はがなかった場合１列だけ表示，あったら２列表示。

        //rating, masterBonus1種+ジョブイメージタイプ複数 物攻魔攻物防魔防 : +marginal数値。

        //０：物攻
        LogHelper.Log( "taro_log @@@@@ 物攻 : " + data.MasterBonus11 );
        LogHelper.Log( "taro_log @@@@@ 魔攻 : " + data.MasterBonus12 );
        LogHelper.Log( "taro_log @@@@@ 物防 : " + data.MasterBonus13 );
        LogHelper.Log( "taro_log @@@@@ 魔防 : " + data.MasterBonus14 );

        // Stats are checked in a fixed order: physical attack, magic attack, physical defence,
        // magic defence. Only values above 0 get an entry, so the list keeps that order with the
        // gaps removed.
        if (data.MasterBonus11 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 0;    //物攻
            // The display text comes from JobAvatarData.CalcBonusRatingStr with false as its
            // second argument.
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus11, false);
            bonus.attack_defence = 1;//トグル色は攻撃
            bonusList.Add(bonus);
        }
        if (data.MasterBonus12 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 1;     //魔攻
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus12, false);
            bonus.attack_defence = 1;//トグル色は攻撃
            bonusList.Add(bonus);
        }
        if (data.MasterBonus13 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 2;   //物防
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus13, false);
            bonus.attack_defence = 0;//トグル色は防御
            bonusList.Add(bonus);
        }
        if (data.MasterBonus14 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 3;    //魔防
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus14, false);
            bonus.attack_defence = 0;//トグル色は防御
            bonusList.Add(bonus);
        }

        //１列か２列か
        if (bonusList.Count == 1)
        {
            // A single bonus uses layout 0: name picks the stat icon index and attack_defence
            // picks the panel colour index. With no positive bonus, neither branch runs and the
            // bonus toggles and labels keep their previous state.
            ToggleBonus.indexValue = 0;
            toggle00.indexValue = bonusList[0].name;
            label00.text = bonusList[0].num;
            if (toggle00panel != null) { toggle00panel.indexValue = bonusList[0].attack_defence; }
        }
        else if (bonusList.Count >= 2)
        {
            // Two or more bonuses use layout 1: the upper row takes the second entry and the lower
            // row the first, and entries after the second are not shown. For example,
            // MasterBonus11 of 0, 12 of 5 and 13 of 3 give [magic attack, physical defence], so
            // physical defence goes on top.
            ToggleBonus.indexValue = 1;

            toggle10.indexValue = bonusList[1].name;
            label10.text = bonusList[1].num;
            if (toggle10panel != null) { toggle10panel.indexValue = bonusList[1].attack_defence; }

            toggle11.indexValue = bonusList[0].name;
            label11.text = bonusList[0].num;
            if (toggle11panel != null) { toggle11panel.indexValue = bonusList[0].attack_defence; }
        }

        //ジョブボーナスに
        ToggleGroup.indexValue = (int)UIPartsJobList.ABILITY_TOGGLE_INDEX.LOCK;
        // ToggleGroup gets UIPartsJobList's LOCK value as its index, and the ability frame is
        // hidden because these rows carry no ability.
        ObjAbilityOnly.SetActive(false);
    }
    #endregion

    #region  エクストラボーナス用

    /// <summary>
    /// Follows the same steps as InitializeMaster, but reads MasterBonus21 to 24, shows MaxLevel
    /// and sets the background toggle to true.
    /// </summary>
    public void InitializeExtra(int JobId)
    {
        //マスターから必要なデータを取得
        JobData data = masterDataManager.Instance.GetJobData(JobId);

        ToggleBg.booleanValue = true;
        labelTitle.text = "エクストラボーナス";
        labelLv.text = "JLv." + data.MaxLevel;

        //ここからボーナスの設定開始

        //次以降の処理で使用するので、名前、数値、パネルタイプを指定したclassを作成し入れるリスト
        var bonusList = new System.Collections.Generic.List<tmp_class>();

        //次の指定はがなかった場合１列だけ表示，あったら２列表示。

        //rating, masterBonus1種+ジョブイメージタイプ複数 物攻魔攻物防魔防 : +marginal数値。

        //０：物攻

        if (data.MasterBonus21 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 0;    //物攻
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus21, false);
            bonus.attack_defence = 1;//トグル色は攻撃
            bonusList.Add(bonus);
        }
        if (data.MasterBonus22 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 1;     //魔攻
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus22, false);
            bonus.attack_defence = 1;//トグル色は攻撃
            bonusList.Add(bonus);
        }
        if (data.MasterBonus23 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 2;   //物防
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus23, false);
            bonus.attack_defence = 0;//トグル色は防御
            bonusList.Add(bonus);
        }
        if (data.MasterBonus24 > 0)
        {
            tmp_class bonus = new tmp_class();
            bonus.name = 3;    //魔防
            bonus.num = JobAvatarData.CalcBonusRatingStr(data.MasterBonus24, false);
            bonus.attack_defence = 0;//トグル色は防御
            bonusList.Add(bonus);
        }

        //１列か２列か
        if (bonusList.Count == 1)
        {
            ToggleBonus.indexValue = 0;
            toggle00.indexValue = bonusList[0].name;
            label00.text = bonusList[0].num;
            if (toggle00panel != null) { toggle00panel.indexValue = bonusList[0].attack_defence; }
        }
        else if (bonusList.Count >= 2)
        {
            // Same two-row layout as the master variant: second entry on top, first entry below.
            ToggleBonus.indexValue = 1;

            toggle10.indexValue = bonusList[1].name;
            label10.text = bonusList[1].num;
            if (toggle10panel != null) { toggle10panel.indexValue = bonusList[1].attack_defence; }

            toggle11.indexValue = bonusList[0].name;
            label11.text = bonusList[0].num;
            if (toggle11panel != null) { toggle11panel.indexValue = bonusList[0].attack_defence; }
        }
        //ジョブボーナスに
        ToggleGroup.indexValue = (int)UIPartsJobList.ABILITY_TOGGLE_INDEX.LOCK;
        ObjAbilityOnly.SetActive(false);
    }

    #endregion


    /// <summary>
    /// ボタン
    /// </summary>
    private void OnClick_Detail()
    {
        //獲得アビリティ一覧を一度アクティブに
        UIDialogStatusAbilityDetail dialog =
            RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail");
        // Needs a prior InitializeAbility call with a positive id, because m_AbilityData is only
        // assigned there.
        dialog.SetAbilityId(m_Index, false, m_AbilityData.AbilityType, m_AbilityId);
    }

    //------------------------------------------------------------------------------------------

    //ボーナス表示用のデータ
    private class tmp_class
    {
        /// <summary>
        /// name is the stat icon index from 0 to 3, num is the display text, and attack_defence is
        /// the panel colour index, with 1 for attack and 0 for defence.
        /// </summary>
        public int name;
        public string num;
        public int attack_defence;
    }
}
