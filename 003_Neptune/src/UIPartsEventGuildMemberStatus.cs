/*
 * Fills one guild member's row in the event progress list. Init stores the member's progress,
 * shows the name and picks the event display with a toggle index. It then calls the handler for
 * the quest type, which sets the title, derives playState from the progress data and writes the
 * progress labels. After that, Init uses playState for the played toggle and the grayscale avatar,
 * loads the avatar icon asynchronously and starts the layout coroutine. Clicking the row opens the
 * member's profile dialog, and a flag blocks repeat opens until the dialog calls back.
 */
using UnityEngine;

/// <summary>
/// イベントのスコア表示パーツ（フルムーン／ロドりのおつかい／メタルラッシュのスコア表示）
/// </summary>
public class UIPartsEventGuildMemberStatus : MonoBehaviour {
    /// <summary>
    /// プレイ状態
    /// </summary>
    enum EventPlayState {
        /// <summary>
        /// Extra means the member is on the loop's first quest, Normal means any other quest or any
        /// metal-rush entry, and NotPlay means no progress data; Extra is also the default value of
        /// the playState field.
        /// </summary>
        Extra,      //	上位周
        Normal,     //	前周
        NotPlay,    //	未プレイ
    };

	/// <summary>
	/// メンバーの名前
	/// </summary>
    [SerializeField]
    UILabel memberNameLabel;

	/// <summary>
	/// イベントのタイプ：フルムーン／ロドりのおつかい／メタルラッシュ=>進捗区分と連動
	/// </summary>
    [SerializeField]
    UICompositeToggle eventTypeToggle;

	/// <summary>
	/// イベント名
	/// </summary>
    [SerializeField]
    UICompositeToggle eventTitleLabelToggle;

	/// <summary>
	/// イベント参加状況
	/// </summary>
    [SerializeField]
    UICompositeToggle eventPlayStateToggle;

    //	フルムーン
    [Header("フルムーン")]

	//	進捗状態
    [SerializeField]
    UICompositeToggle fullMoonStageStateToggle;
    [SerializeField]
    UILabel fullMoonProgressLabel;

    //	ロドリ
    [Header("ロドリ")]

	//	進捗状態
    [SerializeField]
    UICompositeToggle rodoriStageStateToggle;
    [SerializeField]
    UILabel rodoriProgressLabel;

	//	ロドリ獲得ポイント
    [SerializeField]
    UILabel rodoriDoorPointLabel;

    //	メタルラッシュ
    [Header("メタルラッシュ")]

	//	メタルラッシュのポイント
    [SerializeField]
    UILabel metalPointRanlingLabel;

	//	メタルラッシュの討伐数
    [SerializeField]
    UILabel metalKingCrushedCountLabel;

	/// <summary>
	/// アバター画像
	/// </summary>
    [SerializeField]
    UITexture memberAvaterTexture;

	/// <summary>
	/// オートレイアウトの制御オブジェクト
	/// </summary>
    [SerializeField]
    GameObject layoutOrderObject;

	/// <summary>
	/// ラインのオブジェクト
	/// </summary>
    [SerializeField]
    public GameObject goLine;

	/// <summary>
	/// プレイ状態 Extra:上位周 Normal:前周 NotPlay:未プレイ
	/// </summary>
    EventPlayState playState;

	/// <summary>
	/// フルムーンの最終クエストID
	/// </summary>
    int lastQuestId = 0;

	/// <summary>
	/// フルムーンの追加クエストID
	/// </summary>
    int extraQuestId = 0;

	/// <summary>
	/// 進捗のステート
	/// </summary>
    uEventGuildMemberProgress progressData;

    /// <summary>
    /// Set when the profile dialog is requested and cleared in its callback, so clicks in between
    /// are ignored.
    /// </summary>
    bool isClick = false;

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init(BattleManager.QUEST_TYPE qType, uEventGuildMemberProgress progress) {
        // A null progress leaves every label and the avatar as they were in the prefab.
        if ( progress == null) {
            return;

        }

		//	進捗情報
        progressData = progress;

        memberNameLabel.text = progress.nickname;

        // Indices 0, 1 and 2 select the full-moon, errand and metal-rush display; any other quest
        // type runs no handler, so playState keeps its default, Extra, and the row counts as
        // played.
        switch ( qType) {
        case BattleManager.QUEST_TYPE.FULLMOON:
            eventTypeToggle.SetIndexValue( 0);
            SetProgressData_FullMoon();
            break;
        case BattleManager.QUEST_TYPE.ERRAND:
            eventTypeToggle.SetIndexValue( 1);
            SetProgressData_Rodori();
            break;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
            eventTypeToggle.SetIndexValue( 2);
            SetProgressData_MetalRush();
            break;
        default:
            break;
        }

        eventPlayStateToggle.SetBooleanValue( playState != EventPlayState.NotPlay);

        //	アバター
        RsAssetManager assetManager = RsSingleton<RsAssetManager>.Instance;
        // The icon is assigned in a callback that may run after Init returns; the grayscale shader
        // below is set at once, whenever the icon arrives.
        assetManager.LoadAvatarIconAsync( progress.jobAvatarId, (Texture2D icon) =>
        {
            memberAvaterTexture.mainTexture = icon;
        });

        if ( playState == EventPlayState.NotPlay) {
            memberAvaterTexture.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
        }

        // Runs after every label and toggle for this row has been set.
        UILayoutOrder.StartAdjustLayoutCoroutine(layoutOrderObject);

    }

	/// <summary>
	/// 進捗情報のセット処理
	/// </summary>
    void SetProgressData_FullMoon() {
        UISupporter.SetToggleLabel( eventTitleLabelToggle, "フルムーンパーティ");

		//	最終クエストIDのセット
        lastQuestId = UIFullMoon.NormalLastQuestId;
		//	追加クエストの初回クエストIDのセット
		if ( masterDataManager.Instance.FullMoonLoopFirstQuestData != null) {
			extraQuestId = masterDataManager.Instance.FullMoonLoopFirstQuestData.firstQuestId;
		}

		//	進捗情報の確認
        if ( progressData.questProgressState != null) {
            // This is the same rule the dialog uses for grouping, so a row marked Extra is also
            // one sorted into the upper group; extraQuestId stays 0 if the loop data is null.
            if ( progressData.questProgressState.nowQuestID == extraQuestId) {
                playState = EventPlayState.Extra;
            } else {
                playState = EventPlayState.Normal;
            }
        } else {
            playState = EventPlayState.NotPlay;
        }

        if ( playState != EventPlayState.NotPlay) {
			//	ステージの進捗状態
			fullMoonStageStateToggle.SetBooleanValue( playState == EventPlayState.Extra);

			//	進捗状態のステージ表示
			if ( playState == EventPlayState.Extra) {
				fullMoonProgressLabel.text = string.Format( "{0}周", progressData.questProgressState.loopNum);
			} else if( playState == EventPlayState.Normal) {
				// Only the last three digits of each ID are used as the floor. Example:
				// lastQuestId 1015 and nowQuestID 1007 give 15 and 7, and 15 - (15 - 7) = 7, shown
				// as "7階".
				int liabilities = lastQuestId % 1000 ;
				int current = progressData.questProgressState.nowQuestID % 1000 ;
				fullMoonProgressLabel.text = string.Format( "{0}階", liabilities - (liabilities - current) );
			}
        }
    }

    /// <summary>
    /// Follows the full-moon handler but uses the errand master data, and also shows the event
    /// point.
    /// </summary>
    void SetProgressData_Rodori() {
        UISupporter.SetToggleLabel( eventTitleLabelToggle, "ロドリのおつかい");

		if ( masterDataManager.Instance.ErrandRodoriLastQuestId != null) {
			lastQuestId = masterDataManager.Instance.ErrandRodoriLastQuestId.normalQuestId;
		}

		if ( masterDataManager.Instance.ErrandRodoriLoopFirstQuestId != null) {
			extraQuestId = masterDataManager.Instance.ErrandRodoriLoopFirstQuestId.firstQuestId;
		}

        if ( progressData.questProgressState != null) {
            if ( progressData.questProgressState.nowQuestID == extraQuestId) {
                playState = EventPlayState.Extra;
            } else {
                playState = EventPlayState.Normal;
            }
        } else {
            playState = EventPlayState.NotPlay;
        }


        if ( playState != EventPlayState.NotPlay) {

			rodoriStageStateToggle.SetBooleanValue( playState == EventPlayState.Extra);

			var displayPoint = progressData.questProgressState.eventPoint;
			// Points are capped at 10000 for display; "#,0" adds group separators, so 12345 shows
			// as "10,000" and 1234 as "1,234".
			if (displayPoint >= 10000) {
				displayPoint = 10000;
			}
			rodoriDoorPointLabel.text = string.Format("{0:#,0}", displayPoint);

			if ( playState == EventPlayState.Extra) {
				// The loop count uses the same separator format, so 1200 shows as "1,200周".
				rodoriProgressLabel.text = string.Format("{0:#,0}", progressData.questProgressState.loopNum) + "周";
			} else if( playState == EventPlayState.Normal) {
				int liabilities = lastQuestId % 1000 ;
				int current = progressData.questProgressState.nowQuestID % 1000 ;
				rodoriProgressLabel.text = string.Format( "{0}階", liabilities - (liabilities - current) );
			}
        }
    }

    void SetProgressData_MetalRush() {
        UISupporter.SetToggleLabel( eventTitleLabelToggle, "メタルラッシュ");

		//	プレイの有無
        if ( progressData.metalProgressState != null) {
            playState = EventPlayState.Normal;
        } else {
            playState = EventPlayState.NotPlay;
        }

        if ( playState != EventPlayState.NotPlay) {
			//	ランキングは0以下なら存在しないと判定
            if ( progressData.metalProgressState.ranking <= 0) {
                metalPointRanlingLabel.text = "-位";
            } else {
                metalPointRanlingLabel.text = string.Format( "{0:#,0}", progressData.metalProgressState.ranking) + "位";
            }
            metalKingCrushedCountLabel.text = string.Format( "{0}体", progressData.metalProgressState.kingEggCount);
        }
    }

    //	プロフィールの表示
    void OnClick_ShowMemberProfile() {

        // Nothing opens until Init has stored progress data.
        if ( progressData == null) {
            return;
        }
        if ( isClick) {
            return;
        }

        isClick = true;
        // isChangeStatus is cleared before the dialog is requested and again in its callback, and
        // TargetUserId is set to this member before the request.
        masterDataManager.profileWork.isChangeStatus = false;

        masterDataManager.profileWork.TargetUserId = this.progressData.userId;
        UIDialogCommonProfile dialog = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile"
        , false, (int select) =>
        {
          if ( masterDataManager.profileWork.isChangeStatus) {
            masterDataManager.profileWork.isChangeStatus = false;
          }
          // Clearing the flag lets the row be clicked again.
          this.isClick = false;

        }, null);

    }
}
