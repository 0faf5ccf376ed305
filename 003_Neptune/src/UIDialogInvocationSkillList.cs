/*
 * Lists the skills of a deck's cards and marks those that fire together. SetData makes one part
 * for each card that has a card, a skill level and a skill, and sorts the parts by skill ID. It
 * moves skill IDs held by more than one card to the front and adds the parts to the grid. A last
 * pass finds runs of the same skill ID and gives each run cyan names, "simultaneous" text and one
 * frame stretched over the run.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDialogInvocationSkillList : UIDialog
{   
    /// <summary>
    /// Template for each skill row; it is copied once per qualifying card.
    /// </summary>
    public GameObject m_ObjPartsSkill;
    /// <summary>
    /// Template for the frame that spans a run of identical skills.
    /// </summary>
    public GameObject m_ObjPartsSkillFrame;
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_ObjTitleAttack;
    public GameObject m_ObjTitleDefence;

    /// <summary>
    /// Rebuilt on each SetData call and replaced by the reordered list.
    /// </summary>
    private List<UIPartsSkillList> m_PartsList;

    [SerializeField] private UILabel labelNoSkill;

    /// <summary>
    /// メンバ設定
    /// </summary>
    /// <param name="deck"></param>
    /// <param name="isAttack"></param>
    public void SetData(uUserCardDeck deck, bool isAttack)
    {

        // パーツのリスト
        if (m_PartsList == null)
        {
            m_PartsList = new List<UIPartsSkillList>();
        }
        m_PartsList.Clear();

        // The title object for attack or defence is shown to match isAttack.
        m_ObjTitleAttack.SetActive( isAttack );
        m_ObjTitleDefence.SetActive( !isAttack );

        int cnt = 0;
        // Cards are skipped when null, when the card ID or skill level is 0 or less, or when the
        // master data gives no positive skill ID.
        foreach (uUserCard userCard in deck.cards)
        {
            if (userCard == null) continue;
            //未設定スキルは何もしない
            if (userCard.cardId <= 0) continue;

            if (userCard.cardSkillLevel <= 0) continue;

            // 武器マスタから武器情報を取得
            CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
            if (cardData.CardSkillId <= 0) continue;

            // スキルデータを取得
            CardSkillData cardSkillData = masterDataManager.Instance.GetCardSkillData(cardData.CardSkillId);

            // パーツを生成
            GameObject pObj = (GameObject)Instantiate(m_ObjPartsSkill);
            UIPartsSkillList partsSkill = pObj.GetComponent<UIPartsSkillList>();
            partsSkill.gameObject.SetActive(true);

            // 情報をセット
            partsSkill.m_LabelSkillLv.text = "SLv." + userCard.cardSkillLevel.ToString();
            partsSkill.m_LabelSkillName.text = cardSkillData.CardSkillName.ToString();
            // The effect value is divided by 100 before it is shown.
            partsSkill.m_LabelSkillPower.text = ( masterDataManager.Instance.GetCardSkillEffectValue( userCard.cardSkillLevel, userCard.cardSkillId ) / 100 ).ToString();
            partsSkill.m_LabelWeaponName.text = cardData.Name.ToString();
            // This ID is the key for sorting and for grouping simultaneous skills below.
            partsSkill.m_SortSkillId = cardData.CardSkillId;


            RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( cardData.CardId, partsSkill.m_WeaponIcon , delegate(Texture2D x) { partsSkill.m_WeaponIcon.mainTexture = x; } ,true );

            m_PartsList.Add(partsSkill);
            cnt += 1;
        }

        // 0件の場合
        if (cnt == 0)
        {
            labelNoSkill.gameObject.SetActive( true );
        }
        else
        {
            labelNoSkill.gameObject.SetActive( false );
        }

        // サーバーから返却されない順番が異なるためソートをかける
        m_PartsList.Sort((UIPartsSkillList x, UIPartsSkillList y) =>
        {
            if (x.m_SortSkillId > y.m_SortSkillId)
            {
                return 1;
            }
            else if (x.m_SortSkillId < y.m_SortSkillId)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });

        // 同時発動の並び替え実施
        List<UIPartsSkillList> lists        = new List<UIPartsSkillList>();     // ソートして追加していく用のリスト
        // Example: sorted IDs [3,5,5,7,7,9] give sortSkillId [5,7], and the two passes below build
        // [5,5,7,7,3,9]. The repeated IDs come first and each group keeps its sorted order.
        List<int>              sortSkillId  = new List<int>();                    // 同時発動判定用のスキルIDリスト 

        // 2番目のスキルが絶対発動のスキルの場合
        // 絶対発動と発動確率のスキルが発動IDが揃っている場合
        // スキルIDを発動判定用のリストに全員放り込む
        for( int i=0;i<m_PartsList.Count;i++ )
        {
            // 次が存在し次がソートIDが同じ場合（同じスキルが２枚以上ある場合
            if( (i+1 < m_PartsList.Count )
             && ( m_PartsList[i].m_SortSkillId == m_PartsList[i+1].m_SortSkillId ) 
             && !sortSkillId.Contains( m_PartsList[i].m_SortSkillId ) )
            {
                // スキルIDをリストに保存
                sortSkillId.Add( m_PartsList[i].m_SortSkillId );
            }
        }
        // 同じリストに入っている場合並び変更を行う
        for( int i=0;i<m_PartsList.Count;i++ )
        {
            if( sortSkillId.Contains( m_PartsList[i].m_SortSkillId ) )
            {
                lists.Add( m_PartsList[i] );
            }
        }
        for( int i=0;i<m_PartsList.Count;i++ )
        {
            if( !sortSkillId.Contains( m_PartsList[i].m_SortSkillId ) )
            {
                lists.Add( m_PartsList[i] );
            }
        }


        m_PartsList.Clear();
        m_PartsList = lists;

        // 一番上の罫線を消去
        if (m_PartsList.Count > 0)
        {
            // Hides the separator line on the top row.
            m_PartsList[0].spriteLine.gameObject.SetActive(false);
        }

        // 生成したオブジェクトをスクロールビューにセット
        for (int i = 0; i < m_PartsList.Count; i++)
        {
            // Parts enter the grid in the final order, at unit scale.
            m_Grid.AddChild(m_PartsList[i].transform);
            m_PartsList[i].transform.localScale = Vector3.one;
         }


        //* 並び替え終わり

        // 同時発動枠の作成
        int cnt2 = 0;       // 同時発動の数
        // Starts at -1, and qualifying skill IDs are all positive, so the first part never counts
        // as a repeat.
        int m_pId = -1;     // 前のスキルID
        // Holds the current run of equal IDs, up to but not including the part being checked.
        List<UIPartsSkillList> m_PartsSimulta = new List<UIPartsSkillList>();    // 同時発動用のパーツ
        m_PartsSimulta.Clear();

        // Trace for [5,5,7,7,3,9]. At index 2 a run of two 5s ends, so both are marked and a frame
        // of 2 rows goes under the first 5. At index 4 the two 7s are handled the same way. The 3
        // and the 9 are never repeated, so they keep the default colour.
        for( int i = 0 ; i < m_PartsList.Count ; i++ )
        {
            // 初期設定
            m_PartsList[i].m_SimultaneouslyText.SetActive( false );
            m_PartsList[i].m_LabelSkillName.color = new Color( 1.0f, 0.8f, 0.0f );

            // 前のスキルIDと、次のスキルIDが一致するか？
            if (m_pId == m_PartsList[i].m_SortSkillId)
            {
                // 前のスキルIDと一致する場合はカウント数を増やす設定
                cnt2++;

                // 一番最後にたどり着いた場合、同時発動コマを作ったり増やしたりする設定
                if( i == m_PartsList.Count - 1 )
                {
                    // The last part hasn't been added to the run yet, so the frame uses Count + 1.
                    // Example: [5,5] ends here with a run of one and a frame of 2.
                    for( int j=0;j<m_PartsSimulta.Count;j++ )
                    {
                        // 最初の１回だけ行うラインを表示
                        if( j == 0 )
                        {
                            // カウント数 ＋ 末尾のスキル数（＋１）のフレームを生成
                            SimultaneouslyFrame( m_PartsSimulta.Count + 1, m_PartsSimulta[j].transform );
                        }

                        // 前のスキル一つ一つに対して「同時発動」を表示する設定
                        m_PartsSimulta[j].m_SimultaneouslyText.SetActive( true );
                        m_PartsSimulta[j].m_LabelSkillName.color = new Color( 0f, 1f, 1f ); // 色は水色
                    }
                    m_PartsSimulta.Clear();

                    // 末尾のスキルに対して「同時発動」フレームを表示する設定
                    m_PartsList[i].m_SimultaneouslyText.SetActive( true );
                    m_PartsList[i].m_LabelSkillName.color = new Color( 0f, 1f, 1f );    // 色は水色
                }
            }
            else
            {
                // 前のスキルID出ない場合の処理

                // カウント数が2以上な場合の処理
                if (cnt2 > 0) // cnt2にはこの時点で同じスキルIDの数が入ってます。
                {
                   // The run is complete and already holds every repeated part, so the frame spans
                   // exactly Count rows.
                   for( int j=0;j<m_PartsSimulta.Count;j++ )
                    {
                        // 最初の一回だけ
                        if( j == 0 )
                        {
                            // カウント数 ＋ 末尾のスキルの数のフレームを生成
                            SimultaneouslyFrame( m_PartsSimulta.Count, m_PartsSimulta[j].transform );
                        }

                        // 前のスキル一つ一つに対して「同時発動」を表示する設定
                        m_PartsSimulta[j].m_SimultaneouslyText.SetActive( true );
                        m_PartsSimulta[j].m_LabelSkillName.color = new Color( 0f, 1f, 1f ); // 色は水色
                    }
                    m_PartsSimulta.Clear();
                }
                // カウント数が存在しない場合はリストに前のスキルの含まれる情報を消去する
                else
                {
                    for( int j=0;j<m_PartsSimulta.Count;j++  )
                    {
                        m_PartsSimulta[j].m_SimultaneouslyText.SetActive( false );
                        m_PartsSimulta[j].m_LabelSkillName.color = new Color( 1f, 0.8f, 0f ); // 色は初期色
                    }
                    m_PartsSimulta.Clear();
                }

                cnt2 = 0;
            }

            // 次のループ用の前回情報としてスキルのIDを格納
            m_pId = m_PartsList[i].m_SortSkillId;

            // 必ず設定する処理：リストに次のスキル情報を格納
            m_PartsSimulta.Add( m_PartsList[i] );

        }
        // Scrolls back to the top once every part is in place.
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// 同時発動フレームを設定
    /// </summary>
    /// <param name="cnt">カウント数 + 末尾のスキル数</param>
    /// <param name="t">スクロールビュー下にセットする transform</param>
    void SimultaneouslyFrame( int cnt, Transform t )
    {
        // The frame is parented to the first part of the run, and every child sprite's height is
        // multiplied by cnt. A 40-pixel sprite with cnt 3 becomes 120.
        GameObject pObj = (GameObject)Instantiate( m_ObjPartsSkillFrame );
        pObj.SetActive( true );
        pObj.transform.parent = t;
        pObj.transform.localPosition = Vector3.zero;
        pObj.transform.localScale = Vector3.one;
        UISprite[] spriteFrame = pObj.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < spriteFrame.Length;i++ )
        {
            spriteFrame[i].gameObject.SetActive( true );
            spriteFrame[i].height = spriteFrame[i].height * cnt;
        }
    }


    /// <summary>
    /// Opens the help page for skills in a web-view dialog.
    /// </summary>
    public void OnClick_Hint()
    {
        // WEBページを表示する
        UIDialogWebView.ShowDialog(
            "ヘルプ"
            , "help/HelpView/?helpId=12&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
        );
         
    }

}
